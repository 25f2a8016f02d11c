/*
 * One selectable level on a map panel. It derives a normal, boss, endless or locked state from its
 * level number and the user's unlock progress, and it reacts to taps in two steps. A first tap
 * selects and highlights it, then asks the parent panel to clear the others and refresh the
 * mission details. A second tap on the already highlighted button starts the level flow through
 * the shared mission-select instance. Init must run before any click, because it supplies the
 * parent panel.
 */
using UnityEngine;

public class LevelButtonScript : MonoBehaviour 
{
    public UISprite Background;
    public UISprite Highlight;
    public UILabel Number;
    public GameObject BossMark;
    public int m_MapID { get; set; }
    public int m_LevelID { get; set; }

    private LevelButtonStatus m_Status;
    private MapPanelScript m_ParentMapPanel;
    private bool mIsHighLight = false;

    /// <summary>
    /// Also used to refresh an existing button after a difficulty change. If this is the stored
    /// selected level, it selects itself through OnClick. The highlight flag is then cleared, so
    /// the next tap selects again, and only a following tap confirms.
    /// </summary>
    public void Init(int mapID, int levelID, MapPanelScript mapPanel)
    {
        m_MapID = mapID;
        m_LevelID = levelID;
        m_ParentMapPanel = mapPanel;

        Number.text = m_LevelID.ToString();
        CheckStatus();

        if (m_MapID == MissionSelectUIScript.m_Instance.m_SeletecedMapID && m_LevelID == MissionSelectUIScript.m_Instance.m_SeletecedLevelID)
        {
            OnClick();
        }

        mIsHighLight = false;
    }

    /// <summary>
    /// Resets to the normal background first, so a repeated call can turn a previously locked
    /// button back. The number is re-shown only in the unlocked branch below.
    /// </summary>
    public void CheckStatus()
    {
        m_Status = LevelButtonStatus.Normal;

        Background.spriteName = "level_n";

        if (m_LevelID == Global.SURVIVAL_SUB_STAGE_ID)
        {
            m_Status = LevelButtonStatus.Infinity;
            Number.gameObject.SetActive(false);
            Background.spriteName = "any";
        }
        else if (m_LevelID == Global.BOSS_SUB_STAGE_ID)
        {
            m_Status = LevelButtonStatus.Boss;
        }

        if (m_Status == LevelButtonStatus.Boss)
        {
            BossMark.SetActive(true);
        }
        else
        {
            BossMark.SetActive(false);
        }

        // Lock checks run only for ids inside the stage tables. A level is locked when the chosen
        // difficulty is beyond the unlocked one, when the map is past the unlocked stage, or when
        // it is the unlocked stage and the level is past the unlocked sub stage. For example, with
        // unlocked stage 2 and sub stage 3, map 2 level 4 is locked, and map 1 level 9 is not.
        if (m_MapID < Global.TOTAL_STAGE && m_LevelID < Global.TOTAL_SUB_STAGE)
        {
            UserState user = GameApp.GetInstance().GetUserState();

            bool isLocked = false;

            if (MissionSelectUIScript.m_Instance.m_difficultMode > user.GetUnlockedDifficultMode())
            {
                isLocked = true;
            }
            else if (m_MapID > user.GetUnlockedStageId(MissionSelectUIScript.m_Instance.m_difficultMode))
            {
                isLocked = true;
            }
            else if (m_MapID == user.GetUnlockedStageId(MissionSelectUIScript.m_Instance.m_difficultMode)
                    &&
                    m_LevelID > user.GetUnlockedSubStageId(MissionSelectUIScript.m_Instance.m_difficultMode))
            {
                isLocked = true;
            }

            if (isLocked)
            {
                m_Status = LevelButtonStatus.Locked;
                Number.gameObject.SetActive(false);
                Background.spriteName = "level_lock";
            }
            else
            {
                if (m_Status != LevelButtonStatus.Infinity)
                {
                    Number.gameObject.SetActive(true);
                }
            }
        }
    }

    public void OnClick()
    {
        // if not the same map , return
        if (m_MapID != MissionSelectUIScript.m_Instance.m_SeletecedMapID)
        {
            return;
        }

        // if already click
        if (m_MapID == MissionSelectUIScript.m_Instance.m_SeletecedMapID
            &&
            m_LevelID == MissionSelectUIScript.m_Instance.m_SeletecedLevelID
            &&
            mIsHighLight)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

            if (m_Status != LevelButtonStatus.Locked)
            {
				GameApp.GetInstance().GetUserState().GenerateTrialWeaponID(MissionSelectUIScript.m_Instance.m_difficultMode,
																				m_MapID,
																				m_LevelID);
		
		        // A trial weapon offer takes priority over an item offer. Only when neither
		        // applies does the mission start through OKClicked. Each of these branches returns
		        // without reselecting.
		        if (GameApp.GetInstance().GetUserState().GetTrialWeaponID() > 0)
		        {
		        	MissionSelectUIScript.m_Instance.PushTrialWeapon();
		        }
		        else if(GameApp.GetInstance().GetUserState().IsThereNullItem() == true
		            && GameApp.GetInstance().GetUserState().CanPushItem() == true)
		        {
		        	MissionSelectUIScript.m_Instance.PushItem();
		        }
				else
				{
	                MissionSelectUIScript.m_Instance.OKClicked();
				}
                return;
            }
            else
            {
                // A locked level shows the lock message and then falls through to the select path
                // below, which plays the cancel sound.
                MissionSelectUIScript.m_Instance.LockMsg();
            }
        }


        if (m_Status != LevelButtonStatus.Locked)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
        }
        else
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
        }
        MissionSelectUIScript.m_Instance.m_SeletecedLevelID = m_LevelID;
        // Other buttons are cleared before this one sets its own highlight, so one button on the
        // panel stays highlighted.
        m_ParentMapPanel.CancelLevelButtons();
        mIsHighLight = true;
        Highlight.gameObject.SetActive(true);

        switch (m_Status)
        {
            case LevelButtonStatus.Normal:
            case LevelButtonStatus.Locked:
            case LevelButtonStatus.Boss:
			case LevelButtonStatus.Infinity:
                MissionSelectUIScript.m_Instance.m_SeletecedLevelID = m_LevelID;
                // The boss mark sits lower while selected, and Cancel moves it back to its resting
                // height.
                BossMark.transform.localPosition = new Vector3(0, -30, 0);

                break;
        }

        m_ParentMapPanel.ResetMissionInfos(m_MapID, m_LevelID);
    }

    public void Cancel()
    {
        BossMark.transform.localPosition = new Vector3(0, -22, 0);
        Highlight.gameObject.SetActive(false);
        mIsHighLight = false;
    }

    public bool IsLocked()
    {
        return m_Status == LevelButtonStatus.Locked;
    }

    public enum LevelButtonStatus
    {
        Normal = 0,
        Locked,
        Boss,
        Infinity,
    }
}
