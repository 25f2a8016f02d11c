/*
 * Drives one map page of the mission selector. Init loads the map's mini-map image and builds a
 * row of level buttons. Those buttons call back into ResetMissionInfos to fill the star count,
 * title, story, objectives, rewards, status badge and endless-mode hints for the selected level.
 * DragStart, Dragging and DragStop let a caller position this panel through its TweenTransform,
 * while its own drag and press input is forwarded to the shared mission-select instance.
 * Selection, difficulty and the OK label live on that shared instance, so it must exist before
 * Init or any click.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MapPanelScript : MonoBehaviour, UIMsgListener
{
    public GameObject m_LevelButtonsObj;
    public GameObject m_LevelButtonsTemplate;
    public UISprite StatusSprite;
    public UILabel m_TitleLabel;
    public UILabel m_StoryLabel;
    public MissionIntroScript Objectives;
    public TweenAlpha m_PanelTweenAlpha;
    public TweenAlpha m_MapSpriteTweenAlpha;

    /// <summary>
    /// Hidden in Awake and again for the panel with no playable levels.
    /// </summary>
    public DifficultySelectScript DifficultySelection;

    public int m_MapID { get; set; }
    public GameObject SummonPartnerPage;
    public GameObject OfflinePartnerButton;
    public UISprite OfflinePartnerHighlight;
    public GameObject OnlineLobbyButton;
    public UISprite OnlineLobbyHighlight;

    public GameObject BestRecordInfo;
    public UILabel BestRecordValue;

    public GameObject MapStarsObj;
    public UILabel StarCount;

    public GameObject LevelTotalRewardObj;
    public UILabel LevelRewardLabel;

    public UIGrid GoldHintObject;
    public GameObject GoldHintTemplate;

    public UIGrid MaterialHintObject;
    public GameObject MaterialHintTemplate;

    [HideInInspector]
    public UIPanel m_Panel;

    [HideInInspector]
    public UITexture m_MapSprite;
    

    /// <summary>
    /// Indexed by level id, since Init creates button i for level i; SelectLevelButton and
    /// OnButtonClick rely on that.
    /// </summary>
    [HideInInspector]
    public List<LevelButtonScript> m_LevelButtons = new List<LevelButtonScript>();


    /// <summary>
    /// Cached in Awake. The drag methods write its from and to ends and sample it.
    /// </summary>
    private TweenTransform m_TweenTransform;


    private float m_ControlFactor;
    /// <summary>
    /// Current instantiated mini-map, freed before a new one replaces it in Init.
    /// </summary>
    private GameObject m_MapImage;

    void Awake()
    {
        m_TweenTransform = GetComponent<TweenTransform>();
        m_Panel = GetComponent<UIPanel>();

        DifficultySelection.gameObject.SetActive(false);


        // Both buttons share one click handler and one press handler, which tell them apart by
        // comparing the sender.
        UIEventListener.Get(OfflinePartnerButton).onClick += OnButtonClick;
        UIEventListener.Get(OnlineLobbyButton).onClick += OnButtonClick;

        UIEventListener.Get(OfflinePartnerButton).onPress += OnButtonPressed;
        UIEventListener.Get(OnlineLobbyButton).onPress += OnButtonPressed;

        // Highlights, the partner page and the record row start hidden; ResetMissionInfos later
        // decides which to show.
        OnlineLobbyHighlight.gameObject.SetActive(false);
        OfflinePartnerHighlight.gameObject.SetActive(false);

        SummonPartnerPage.gameObject.SetActive(false);

        BestRecordInfo.SetActive(false);
    }

    void OnDrag(Vector2 delta)
    {
        MissionSelectUIScript.m_Instance.Dragging(delta.x);
    }

    /// <summary>
    /// Disables the tween and samples it once at initFactor, so the panel jumps to that point
    /// between from and to without animating.
    /// </summary>
    public void DragStart(Transform from, Transform to, float initFactor)
    {
        m_TweenTransform.from = from; 
        m_TweenTransform.to = to;
        m_TweenTransform.enabled = false;
        m_TweenTransform.Sample(initFactor, false);
    }

    /// <summary>
    /// Resets the tween and plays it forward or backward between the given ends to finish the move.
    /// </summary>
    public void DragStop(Transform from, Transform to, bool forward)
    {
        m_TweenTransform.from = from;
        m_TweenTransform.to = to;
        m_TweenTransform.Reset();
        m_TweenTransform.Play(forward);
    }

    /// <summary>
    /// Samples without finishing, so it can be called repeatedly during a drag.
    /// </summary>
    public void Dragging(float factor)
    {
        m_TweenTransform.Sample(factor,false);
    }

    /// <summary>
    /// Press down begins a drag on the shared instance, and release ends it.
    /// </summary>
    private  void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            MissionSelectUIScript.m_Instance.DragStart();
        }
        else
        {
            MissionSelectUIScript.m_Instance.DragStop();
        }
    }

    public void Init(int mapID)
    {
        m_MapID = mapID;

        // Level 1's config supplies the map image name for the whole panel.
        LevelConfig levelConfig = GameApp.GetInstance().GetUserState().GetLevelConfig(m_MapID, 1);


        if(m_MapImage != null)
        {
            MemoryManager.FreeNGUI(m_MapImage);
        }

        // Fallback prefab name, used when no mini-map exists under the configured name.
        string mapName = "map11";

        GameObject mapPrefab = Resources.Load("UI/Common/MiniMaps/" + levelConfig.mapName) as GameObject;
        if(null == mapPrefab)
        {
            mapPrefab = Resources.Load("UI/Common/MiniMaps/" + mapName) as GameObject;
        }
        m_MapImage = GameObject.Instantiate(mapPrefab) as GameObject;
        m_MapImage.SetActive(true);
        // Parented under the fading map sprite at half scale, so the image fades with that tween.
        m_MapImage.transform.parent = m_MapSpriteTweenAlpha.transform;
        m_MapImage.transform.localPosition = Vector3.zero;
        m_MapImage.transform.localRotation = Quaternion.identity;
        m_MapImage.transform.localScale = Vector3.one * 0.5f;

        m_MapSprite = m_MapImage.GetComponent<UITexture>();

        // The panel whose id equals TOTAL_ACTIVATED_STAGE gets only a "Coming Soon..." title and
        // no buttons.
        if (mapID != Global.TOTAL_ACTIVATED_STAGE)
        {
            foreach (LevelButtonScript s in m_LevelButtons)
            {
                // Old buttons are destroyed immediately rather than at frame end, so the grid
                // reposition below sees only the new ones.
                GameObject.DestroyImmediate(s.gameObject);
            }
            m_LevelButtons.Clear();
            // Buttons are made for ids 0 up to BOSS_FINAL_SUB_STAGE_ID minus one. Each Init may
            // select itself if it matches the stored selection.
            for (int i = 0; i < Global.BOSS_FINAL_SUB_STAGE_ID; i++)
            {
                GameObject levelButtonObj = GameObject.Instantiate(m_LevelButtonsTemplate) as GameObject;
                levelButtonObj.transform.parent = m_LevelButtonsObj.transform;
                levelButtonObj.transform.localPosition = Vector3.zero;
                levelButtonObj.transform.localRotation = Quaternion.identity;
                levelButtonObj.transform.localScale = Vector3.one;

                LevelButtonScript levelButtonScript = levelButtonObj.GetComponent<LevelButtonScript>();
                levelButtonScript.Init(m_MapID, i, this);

                m_LevelButtons.Add(levelButtonScript);
            }

            // Lays the buttons out once all of them are parented.
            m_LevelButtonsObj.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            m_TitleLabel.text = "Coming Soon...";
            DifficultySelection.gameObject.SetActive(false);
        }
    }

    public void CancelLevelButtons()
    {
        foreach (LevelButtonScript s in m_LevelButtons)
        {
            s.Cancel();
        }
    }

    public void SelectLevelButton()
    {
        // Skips a stored level id beyond the buttons built for this map. Otherwise the click runs
        // through the button's normal two-step logic.
        if (MissionSelectUIScript.m_Instance.m_SeletecedLevelID < m_LevelButtons.Count)
        {
            m_LevelButtons[MissionSelectUIScript.m_Instance.m_SeletecedLevelID].OnClick();
        }
    }

    public TweenTransform GetTweenTransform()
    {
        return m_TweenTransform;
    }

    public void SetTweenAlphaAtStart(float delay)
    {
        // Both fades get the same delay, so the panel and the map image appear together.
        m_PanelTweenAlpha.delay = delay;
        m_MapSpriteTweenAlpha.delay = delay;
        m_PanelTweenAlpha.enabled = true;
        m_MapSpriteTweenAlpha.enabled = true;
    }

    public void SetAlphas(float alpha)
    {
        m_Panel.alpha = alpha;
        // The map image fades under its own UIPanel, so both panels are set to the same alpha.
        m_MapSpriteTweenAlpha.GetComponent<UIPanel>().alpha = alpha;
    }

    /// <summary>
    /// Refreshes the details area for one level. Survival and boss levels, whether passed in or
    /// stored as selected, get the partner page, best record and the second solo label. Other
    /// levels get objectives, the all-star reward and the first solo label. The status badge and
    /// the endless gold and material hints then follow the unlock progress of the current
    /// difficulty.
    /// </summary>
    public void ResetMissionInfos(int stageID, int subStageID)
    {
        #region 设置星星数目
        // Stars count completed missions over levels 1 up to BOSS_SUB_STAGE_ID minus one, each
        // with MISSION_SIZE missions, so level 0 and the boss level are excluded. For example,
        // with 3 missions per level, 4 fully completed levels give 12 stars.
        int starCount = 0;
        for(int i = 1; i < Global.BOSS_SUB_STAGE_ID; ++i)
        {
            Mission[] missions = new Mission[Global.MISSION_SIZE];
            for (int j = 0; j < Global.MISSION_SIZE; ++j)
            {
                missions[j] = MissionManager.GetInstance().GetMission((byte)stageID, (byte)i, j, MissionSelectUIScript.m_Instance.m_difficultMode);
                if (missions[j].IsComplete())
                {
                    ++starCount;
                }
            }
        } // end of 设置星星数目
        #endregion

        StarCount.text = starCount.ToString();


        // The stored selection is checked too, so a boss or survival selection keeps this layout
        // even when another sub stage id is passed.
        if(subStageID == Global.SURVIVAL_SUB_STAGE_ID || subStageID == Global.BOSS_SUB_STAGE_ID || MissionSelectUIScript.m_Instance.m_SeletecedLevelID == Global.SURVIVAL_SUB_STAGE_ID || MissionSelectUIScript.m_Instance.m_SeletecedLevelID == Global.BOSS_SUB_STAGE_ID)
        {
            if(Objectives.gameObject.activeSelf)
            {
                Objectives.gameObject.SetActive(false);
            }

            if(!SummonPartnerPage.activeSelf)
            {
                SummonPartnerPage.SetActive(true);
            }

            if(LevelTotalRewardObj.activeSelf)
            {
                LevelTotalRewardObj.SetActive(false);
            }

            #region 设置当前最高记录
            // The record row shows only for the survival level. The kill count comes from the
            // normal or heroic table, indexed by stage.
            BestRecordInfo.SetActive(subStageID == Global.SURVIVAL_SUB_STAGE_ID);
			if((int)MissionSelectUIScript.m_Instance.m_difficultMode == 0)
			{
                BestRecordValue.text = GameApp.GetInstance().GetUserState().Achievement.GetInfiniteKills()[stageID].ToString();
			}
			else if(MissionSelectUIScript.m_Instance.m_difficultMode == EDifficultMode.HEROIC)
			{
                BestRecordValue.text = GameApp.GetInstance().GetUserState().Achievement.GetHeroInfiniteKills()[stageID].ToString();
			}
            #endregion
            
            if (stageID < Global.TOTAL_STAGE && subStageID < Global.TOTAL_SUB_STAGE)
            {
                LevelConfig levelConfig = GameApp.GetInstance().GetUserState().GetLevelConfig(stageID, subStageID);

                if (levelConfig != null)
                {
                    string loc_id = levelConfig.locId;
                    m_StoryLabel.text = LocalizationManager.GetInstance().GetString(loc_id);
                }
            }

            string subStageStr = subStageID.ToString();
            if(subStageID == Global.SURVIVAL_SUB_STAGE_ID)
            {
                subStageStr = LocalizationManager.GetInstance().GetString("LOC_MISSION_STAGE_EXPLORE");
            }
            else if(subStageID == Global.BOSS_SUB_STAGE_ID)
            {
                subStageStr = LocalizationManager.GetInstance().GetString("LOC_MISSION_STAGE_BOSS");
            }

            // Stages are shown 1-based: map id 0 with the boss level reads as stage 1 followed by
            // the localized boss word.
            m_TitleLabel.text = LocalizationManager.GetInstance().GetString("LOC_MISSION_STAGE") + " " 
                + (MissionSelectUIScript.m_Instance.m_SeletecedMapID + 1).ToString() 
                + " - " 
                + subStageStr;

            // The OK label is shared; this branch uses the second solo label, and the other branch
            // uses the first.
            MissionSelectUIScript.m_Instance.m_OKLabel.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_SOLO_2");
        }
        else
        {
            if(SummonPartnerPage.activeSelf)
            {
                SummonPartnerPage.SetActive(false);
            }

            if(BestRecordInfo.activeSelf)
            {
                BestRecordInfo.SetActive(false);
            }

            if(!Objectives.gameObject.activeSelf)
            {
                Objectives.gameObject.SetActive(true);
            }

            Objectives.SetMissionDescription();
           
            #region 星级
            // all star reward
            int allStarReward = Objectives.GetAllStarReward();
            // The reward row is hidden when the objectives report no all-star reward.
            if (allStarReward > 0)
            {
                if(!LevelTotalRewardObj.activeSelf)
                {
                    LevelTotalRewardObj.SetActive(true);
                }
                LevelRewardLabel.text = allStarReward.ToString();
            }
            else
            {
                LevelTotalRewardObj.SetActive(false);
            }
            #endregion

            if (stageID < Global.TOTAL_STAGE && subStageID < Global.TOTAL_SUB_STAGE)
            {
                LevelConfig levelConfig = GameApp.GetInstance().GetUserState().GetLevelConfig(stageID, subStageID);

                if (levelConfig != null)
                {
                    string loc_id = levelConfig.locId;
                    m_StoryLabel.text = LocalizationManager.GetInstance().GetString(loc_id);
                }
            }

            MissionSelectUIScript.m_Instance.m_OKLabel.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_SOLO_1");
        }

		// Heroic progress replaces normal progress for the badge; any other difficulty uses normal
		// progress.
		MissionState missionState = GameApp.GetInstance().GetUserState().GetNormalMissionState();
		if(MissionSelectUIScript.m_Instance.m_difficultMode == EDifficultMode.HEROIC)
		{
			missionState = GameApp.GetInstance().GetUserState().GetHeroicMissionState();
		}

        // Ordinary and boss levels get a badge and no hints; the survival level gets hints and no
        // badge.
        if (subStageID != Global.SURVIVAL_SUB_STAGE_ID)
        {
            #region 隐藏Gold hebi 金币
            StatusSprite.gameObject.SetActive(true);

            // Earlier stages, or earlier levels of the unlocked stage, show "clear". The exact
            // unlocked level shows "new", and anything past it shows "clear1". For example, with
            // unlocked 1-3, level 1-2 is clear, 1-3 is new and 1-4 is clear1.
            if (stageID < missionState.GetUnlockedStageId())
            {
                StatusSprite.spriteName = "clear";
            }
            else if (stageID == missionState.GetUnlockedStageId())
            {
                if (subStageID < missionState.GetUnlockedSubStageId())
                {
                    StatusSprite.spriteName = "clear";
                }
                else if (subStageID == missionState.GetUnlockedSubStageId())
                {
                    StatusSprite.spriteName = "new";
                }
                else
                {
                    StatusSprite.spriteName = "clear1";
                }
            }
            else
            {
                StatusSprite.spriteName = "clear1";
            }

            ClearGoldHint();

            #endregion

            #region 隐藏材料
            ClearMaterialHint();

            #endregion
        }
        else
        {
            #region 显示无尽模式的金币
            StatusSprite.gameObject.SetActive(false);

            // clear gold hint
            ClearGoldHint();

            // 无尽模式显示金色
            ShowGoldHint(stageID);

            #endregion

            #region 显示无尽模式的材料
            // clear
            ClearMaterialHint();
            // show material hint
            ShowMaterialHint(stageID, subStageID);

            #endregion
        }
    }



    /// <summary>
    /// Applies a difficulty to every map panel on the shared instance, not only this one, and
    /// resets the selection to level 1. Highlights are cleared before each button's Init, so the
    /// level-1 button can select itself again. The details are then rebuilt for level 1.
    /// </summary>
    public void ChangeDifficulty(EDifficultMode diffMode)
    {
        MissionSelectUIScript.m_Instance.m_difficultMode = diffMode;
        MissionSelectUIScript.m_Instance.m_SeletecedLevelID = 1;

        // modify level button content
        foreach (MapPanelScript mapPanel in MissionSelectUIScript.m_Instance.m_MapPanels)
        {
            if (mapPanel.m_MapID != Global.TOTAL_ACTIVATED_STAGE)
            {
                mapPanel.CancelLevelButtons();
                foreach (LevelButtonScript levelButton in mapPanel.m_LevelButtons)
                {
                    levelButton.Init(mapPanel.m_MapID, levelButton.m_LevelID, mapPanel);
                }

                mapPanel.ResetMissionInfos(mapPanel.m_MapID, 1);
            }
        }
    }

    void OnButtonClick(GameObject go)
    {
        if(go == OfflinePartnerButton)
        {
            // Indexes buttons by the stored level id, which requires that id to lie within this
            // map's buttons.
            if (m_LevelButtons[MissionSelectUIScript.m_Instance.m_SeletecedLevelID].IsLocked())
            {
                MissionSelectUIScript.m_Instance.LockMsg();
            }
            else if (GameApp.GetInstance().GetUserState().HasLoginOnline())
            {
                GameObject friendUIPrefab = Resources.Load("UI/Menu/FriendUI/Prefab/FriendUI") as GameObject;
                GameObject friendUIObj = GameObject.Instantiate(friendUIPrefab) as GameObject;
                // The friend UI is created off-screen at y -1000 and set up for offline summoning.
                friendUIObj.transform.localPosition = new Vector3(0, -1000, 0);
                FriendUI friendUI = friendUIObj.GetComponent<FriendUI>();
                friendUI.SetForOfflineSummon();
            }
            else
            {
                // Without an online login, a two-button message tagged with event id 23 is shown;
                // OnMsgButtonClick handles the answer.
                UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_2"), (byte)UIMsg.UIMsgType.TYPE_BUTTON_2, (byte)23);
            }
        }
        else if(go == OnlineLobbyButton)
        {

        }
    }

    void OnButtonPressed(GameObject go, bool isPressed)
    {
        if (go == OfflinePartnerButton)
        {
            // Each highlight follows its button's press state and stays lit only while held.
            OfflinePartnerHighlight.gameObject.SetActive(isPressed);
        }
        else if (go == OnlineLobbyButton)
        {
            OnlineLobbyHighlight.gameObject.SetActive(isPressed);
        }
        
    }

    // return to main manu
    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        // Handles only the message tagged 23 by OnButtonClick. The first button closes it, sets
        // the register flag on the login page and loads the main menu; any other button just
        // closes it.
        if (whichMsg.EventId == 23)
        {

            if (buttonId == UIMsg.UIMsgButton.BUTTON_1)
            {
                // set flag
                UIMsgBox.instance.CloseMessage();
                LoginPageScript.mTurnToRegister = true;
                GameWorld.LoadLevel("MainMenu", ELevelType.MENU);
            }
            else
            {
                UIMsgBox.instance.CloseMessage();
            }
        }
    }

    #region Showing Gold Hint

    private void ClearGoldHint()
    {
        // The count is read once, and the child at index 0 is destroyed each time.
        // DestroyImmediate detaches it at once, so the next child moves into that slot.
        int childCount = ( GoldHintObject.transform.childCount);
        for(int i = 0; i < childCount; ++i)
        {
            GameObject.DestroyImmediate(GoldHintObject.transform.GetChild(0).gameObject);
        }

        GoldHintObject.gameObject.SetActive(false);
    }

    private void ShowGoldHint(int stageID)
    {
        GoldHintObject.gameObject.SetActive(true);
        // One coin per two stages, rounded down, plus one: stage 0 or 1 shows 1 coin, and stage 4
        // shows 3. Heroic uses its own formula, which adds IRREGULAR_STAGE_ID.
        int goldCount = stageID / 2 + 1;
		if(MissionSelectUIScript.m_Instance.m_difficultMode == EDifficultMode.HEROIC)
		{
			goldCount = (stageID + 1 + Global.IRREGULAR_STAGE_ID + 1 + 2) / 2;
		}
        for(int i = 0; i < goldCount; ++i)
        {
            GameObject levelButtonObj = GameObject.Instantiate(GoldHintTemplate) as GameObject;
            levelButtonObj.transform.parent = GoldHintObject.transform;
            levelButtonObj.transform.localPosition = Vector3.zero;
            levelButtonObj.transform.localRotation = Quaternion.identity;
            levelButtonObj.transform.localScale = Vector3.one;
        }

        GoldHintObject.Reposition();
    }

    #endregion

    #region Showing Material Hint

    private void ClearMaterialHint()
    {
        // Uses the same immediate-destroy loop as ClearGoldHint, and is skipped when no material
        // grid is assigned.
        if(MaterialHintObject != null)
        {
            int childCount = (MaterialHintObject.transform.childCount);
            for (int i = 0; i < childCount; ++i)
            {
                GameObject.DestroyImmediate(MaterialHintObject.transform.GetChild(0).gameObject);
            }

            MaterialHintObject.gameObject.SetActive(false);
        }
    }

    private void ShowMaterialHint(int stageID, int subStageID)
    {
        if(MaterialHintObject != null)
        {
            MaterialHintObject.gameObject.SetActive(true);

            EDifficultMode diffMode = MissionSelectUIScript.m_Instance.m_difficultMode;

            // The drop table is queried with a 1-based stage number but the raw sub stage id.
            List<short> materialDrops = SwVoidDataManager.GetMaterialDrops(diffMode, stageID + 1, subStageID);
            foreach(short materialId in materialDrops)
            {
                Debug.Log("material id : " + materialId);
                GameObject materialInfoObj = GameObject.Instantiate(MaterialHintTemplate) as GameObject;
                materialInfoObj.transform.parent = MaterialHintObject.transform;
                materialInfoObj.transform.localPosition = Vector3.zero;
                materialInfoObj.transform.localRotation = Quaternion.identity;
                // Each entry is shown at 0.8 scale with its detail panel hidden, and its rarity
                // frame and icon are taken from the material id.
                materialInfoObj.transform.localScale = Vector3.one * 0.8f;

                SwVoidMaterialInfo info = materialInfoObj.GetComponent<SwVoidMaterialInfo>();
                info.info.gameObject.SetActive(false);
                info.materialId = materialId;
                info.Rarity.spriteName = SwVoidDataManager.GetMaterialRarityName(materialId);
                info.Icon.spriteName = SwVoidDataManager.GetMaterialIconName(materialId);
            }

            MaterialHintObject.Reposition();
        }
    }
   
    #endregion

}
