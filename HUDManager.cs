/*
 * Extends the battle HUD with a pause menu, debug toggle buttons and co-op partner HP panels.
 * Awake re-registers the shared instance, hides every partner panel, dims restart in multiplayer,
 * and wires each button to one click handler and the menu entries to a press handler. OnInit loads
 * the HUD type. Then it either starts a first-mission or boss tutorial with time frozen and the
 * mission details phase open, or hides the virtual cursor. Each UI tick runs the base update, then
 * keeps calling InitPartner until one partner slot is filled; after that UpdatePartnerHp runs
 * instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HUDManager : HUDBase
{
    /// <summary>
    /// Redeclares the base key with the same value, so the bundle lookup reads the same entry.
    /// </summary>
    public const string BUNDLE_KEY_HUD_TYPE = "HUDType";
	
	public GameObject m_PauseCollision;
	public GameObject m_PauseMenu;
    public GameObject m_PauseButton;
	public GameObject m_ResumeButton;
	public UIWidgetSet m_ResumeButton2;
	public UIWidgetSet m_RestartButton;
	public UIWidgetSet m_OptionButton;
	public UIWidgetSet m_QuitButton;
    public UISprite m_ResumeHighlight;
    public UISprite m_RestartHighlight;
    public UISprite m_OptionHighlight;
    public UISprite m_QuitHighlight;
    public MissionDetailsHUD m_MissionDetails;
    public UIDialogBubble m_FightDialog;
    public UILabel m_RestartLabel;
	
    public GameObject[] PartnerHPObjs;
    public UILabel[] PartnerNames;
    public UITexture[] PartnerPortraits;
    public UISprite[] PartnerFrames;
    public UISprite[] PartnerHPs;
    public UISprite[] PartnerHPBackgrounds;
	
    /// <summary>
    /// Set once InitPartner fills any slot; it switches OnUIUpdate from setup to per-tick HP
    /// updates.
    /// </summary>
    private bool mIsPartnerInited = false;

    /// <summary>
    /// Reports whether the quit button was used; Awake clears it and only the quit branch of
    /// OnClickButton sets it.
    /// </summary>
    public bool IsSelfExit
    {
        get { return mIsSelfExit; }
    }

	private bool mIsSelfExit = false;

    public GameObject m_InvincibleButton;
    public GameObject m_SpawnEnemyButton;
    public GameObject m_LittleHuoBanButton;
	
	private void Awake()
	{
        instance = this;
		CloseAll();
        mType = HUDType.None;
        player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        // All partner panels start hidden; only slots with a matching remote player are turned on
        // later.
        foreach (GameObject o in PartnerHPObjs)
        {
            o.SetActive(false);
        }

        InitPartner();
        // In multiplayer, restart is faded and its collider disabled so it cannot be clicked.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            m_RestartButton.SetAlpha(0.1f);
            m_RestartLabel.alpha = 0.2f;
            m_RestartButton.collider.enabled = false;
        }

        // One click handler serves every button and picks a branch by comparing the sender. The
        // four pause-menu entries also get a press handler for highlight feedback.
        UIEventListener.Get(m_PauseButton).onClick += OnClickButton;
        UIEventListener.Get(m_ResumeButton).onClick += OnClickButton;
        UIEventListener.Get(m_ResumeButton2.gameObject).onClick += OnClickButton;
        UIEventListener.Get(m_ResumeButton2.gameObject).onPress += OnPressButton;
        UIEventListener.Get(m_RestartButton.gameObject).onClick += OnClickButton;
        UIEventListener.Get(m_RestartButton.gameObject).onPress += OnPressButton;
        UIEventListener.Get(m_OptionButton.gameObject).onClick += OnClickButton;
        UIEventListener.Get(m_OptionButton.gameObject).onPress += OnPressButton;
        UIEventListener.Get(m_QuitButton.gameObject).onClick += OnClickButton;
        UIEventListener.Get(m_QuitButton.gameObject).onPress += OnPressButton;
        UIEventListener.Get(m_InvincibleButton).onClick += OnClickButton;
        UIEventListener.Get(m_SpawnEnemyButton).onClick += OnClickButton;
        UIEventListener.Get(m_LittleHuoBanButton).onClick += OnClickButton;
        mIsSelfExit = false;
	}
    protected override void OnInit(GameUIBundle bundle)
    {
        base.OnInit(bundle);
        if (bundle != null)
        {
            object hudTypeObj = bundle.Get(BUNDLE_KEY_HUD_TYPE);
            if (hudTypeObj != null)
            {
                LoadHUD((HUDType)hudTypeObj);
            }
        }
        // Tutorials fire only in single-player on stage 0 when the tutorial is unwatched, not
        // skipped, and a stored PlayerPrefs flag reads zero. Sub-stage 1 gets the first-mission
        // guide and the final boss sub-stage gets the boss guide.
        byte curStageIndex = GameApp.GetInstance().GetUserState().GetSelectedStageIndex();
        byte curSubStageIndex = GameApp.GetInstance().GetUserState().GetSelectedSubStageIndex();
        // activate guide if in first mission
        if (curStageIndex == 0 && curSubStageIndex == 1
            && !TutorialManager.GetInstance().GetTutorialWatched(TutorialTriggerType.FIRST_MISSION) && GameApp.GetInstance().GetGameMode().IsSingle()
            && !GameApp.GetInstance().GetUserState().GetSkipTutorial() && PlayerPrefs.GetInt("��ֹ�̳�") == 0)
        {
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.FIRST_MISSION);
            // Time is frozen and the mission details phase opened so the guide plays over a
            // stopped game; in the non-tutorial branch only the cursor is hidden.
            Time.timeScale = 0;
            GameApp.GetInstance().GetUIStateManager().FrGoToPhase(GamePhaseType.MissionDetails, false, true);
        }
        // activate boss guide if is boss
        else if (curStageIndex == 0 && curSubStageIndex == Global.BOSS_FINAL_SUB_STAGE_ID
                 &&!TutorialManager.GetInstance().GetTutorialWatched(TutorialTriggerType.BOSS_INSTRUCTION)&& GameApp.GetInstance().GetGameMode().IsSingle()
            && !GameApp.GetInstance().GetUserState().GetSkipTutorial()&& PlayerPrefs.GetInt("��ֹ�̳�") == 0)
        {
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.BOSS_INSTRUCTION);
            Time.timeScale = 0;
            GameApp.GetInstance().GetUIStateManager().FrGoToPhase(GamePhaseType.MissionDetails,false,true);
        }
        else
        {
            VirtualCursorScript._HideCursor();
        }
    }

    public void LoadHUD(HUDType type)
    {
        mType = type;
        switch (type)
        {
            case HUDType.Battle:
                LoadSubUI(new BattleSubHUD());
                break;
        }
    }
    private void OnDestroy()
    {
        instance = null;

    }

    public void Invalidate()
    {
        CloseAll();
        mType = HUDType.None;
    }

    protected override void OnShow()
    {
        hudState = HUDState.Show;
    }
    protected override void OnHide()
    {
        hudState = HUDState.Hide;
    }

    public HUDType GetRunningHUDType()
    {
        return mType;
    }

    public override void OnPause()
    {
        // Hides the radar, shows the pause menu with its collision blocker and brings the cursor
        // back; OnResume undoes each of these steps.
        UIRadar.mInstance.gameObject.SetActive(false);
        m_PauseCollision.SetActive(true);
		m_PauseMenu.SetActive(true);
        VirtualCursorScript._ShowCursor();
    }

    public override void OnResume()
    {
        UIRadar.mInstance.gameObject.SetActive(true);
        m_PauseCollision.SetActive(false);
		m_PauseMenu.SetActive(false);
        VirtualCursorScript._HideCursor();
    }

    public void Hide()
    {
        m_SkillHUDManager.Hide();
        m_JoystickManager.Hide();
        m_Weapon.Hide();
        m_Aim.Hide();
        // Besides hiding the controls, this shows the cursor; Show hides it again.
        VirtualCursorScript._ShowCursor();
    }

    public void Show()
    {
        m_SkillHUDManager.Show();
        m_JoystickManager.Show();
        m_Weapon.Show();
        m_Aim.Show();
        VirtualCursorScript._HideCursor();
    }

    public void HideWhenWaitingRebirth()
    {
        m_SkillHUDManager.Hide();
        m_JoystickManager.Hide();
        m_Weapon.Hide();
        m_Aim.Hide();
    }

    public bool InGameFinishState()
    {
        return player.State == Player.WIN_STATE || player.State == Player.LOSE_STATE;
    }

    public bool InWaitRebirthState()
    {
        return player.State == Player.DEAD_STATE || player.State == Player.WAIT_REBIRTH_STATE
            || player.State == Player.WAIT_VS_REBIRTH_STATE;
    }
	
	private void OnClickButton(GameObject go)
	{
        if (go == m_PauseButton)
        {
            // Pausing is ignored with no world or player, or while the player is dead, waiting to
            // respawn, or has won or lost.
            if (GameApp.GetInstance().GetGameWorld() == null || GameApp.GetInstance().GetGameWorld().GetLocalPlayer() == null
                || GameApp.GetInstance().GetGameWorld().GetLocalPlayer().State == Player.DEAD_STATE
                || GameApp.GetInstance().GetGameWorld().GetLocalPlayer().State == Player.WAIT_REBIRTH_STATE
                || GameApp.GetInstance().GetGameWorld().GetLocalPlayer().State == Player.WIN_STATE
                || GameApp.GetInstance().GetGameWorld().GetLocalPlayer().State == Player.LOSE_STATE)
                return;
            // Only single-player stops time; in multiplayer the match keeps running behind the
            // menu.
            if (GameApp.GetInstance().GetGameMode().IsSingle())
            {
                Time.timeScale = 0;
            }
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
            OnPause();
            GameApp.GetInstance().GetUIStateManager().FrGoToPhase(GamePhaseType.MissionDetails, false, true);
        }
        else if (go == m_ResumeButton || go == m_ResumeButton2.gameObject)
        {
            // Resume restores time in single-player, closes the menu and returns to the Battle
            // phase.
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
            if (GameApp.GetInstance().GetGameMode().IsSingle())
            {
                Time.timeScale = 1;
            }
            OnResume();
            GameApp.GetInstance().GetUIStateManager().FrGoToPhase(GamePhaseType.Battle, true);
        }
        else if (go == m_RestartButton.gameObject)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            if (GameApp.GetInstance().GetGameMode().IsSingle())
            {
                Time.timeScale = 1;
            }
            UserState userState = GameApp.GetInstance().GetUserState();
            // Restarting from the final boss sub-stage moves the selection back to the earlier
            // boss sub-stage in PRE_BOSS mode, so that level is the one reloaded.
            if (userState.GetSelectedSubStageIndex() == Global.BOSS_FINAL_SUB_STAGE_ID)
            {
                userState.SetSelectedSubStageIndex((byte)Global.BOSS_SUB_STAGE_ID);
                GameApp.GetInstance().GetGameMode().ModePlay = Mode.PRE_BOSS;
            }
            // Counts another play of the stage and stores the record before the level reloads.
            userState.AnalysisManager.GetCurrentPVEStageInfo().playTime++;
            userState.AnalysisManager.SetCurrentPlayRecord();
            // The level name is looked up after the sub-stage may have been changed above.
            string levelName = GameApp.GetInstance().GetUserState().GetLevelConfig(userState.GetSelectedStageIndex(), userState.GetSelectedSubStageIndex()).levelName;
            MissionSelectUIScript.ShowLoadingPage(userState.GetSelectedDifficultMode(),
                 userState.GetSelectedStageIndex(), userState.GetSelectedSubStageIndex());
            GameWorld.LoadLevel(levelName, ELevelType.GAME);
        }
        else if (go == m_OptionButton.gameObject)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            // A new options screen is spawned from Resources at a high offset and marked as not in
            // the main menu.
            GameObject optionUIPrefab = Resources.Load("UI/Menu/OptionUI/Prefab/OptionUI") as GameObject;
            GameObject optionUIObject = (GameObject)(UnityEngine.Object.Instantiate(optionUIPrefab, new Vector3(0, 1500, 0), Quaternion.identity));
            optionUIObject.GetComponent<OptionUIScript>().SetIsInMainMenu(false);
        }
        else if (go == m_QuitButton.gameObject)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            if (GameApp.GetInstance().GetGameMode().IsSingle())
            {
                Time.timeScale = 1;
            }
            // Quit fails the mission and, in multiplayer, leaves the room and resets the lobby's
            // master flag and room id to -1. It then resumes, switches to the Battle phase and
            // sets mIsSelfExit.
            Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (player != null)
                player.OnMissionFail();
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                LeaveRoomRequest request = new LeaveRoomRequest();
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                Lobby.GetInstance().IsMasterPlayer = false;
                Lobby.GetInstance().SetCurrentRoomID(-1);
            }
            OnResume();
            GameApp.GetInstance().GetUIStateManager().FrGoToPhase(GamePhaseType.Battle);
            mIsSelfExit = true;
        }
        else if (go == m_InvincibleButton)
        {
            Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (player != null)
            {
                player.ToggleInvincible();
            }

            // The sprite reflects the player's state after the toggle rather than the click
            // itself, so it shows btn1_n when there is no player.
            if (player != null && player.IsInvincible())
            {
                m_InvincibleButton.GetComponentInChildren<UISprite>().spriteName = "btn1_d";
            }
            else
            {
                m_InvincibleButton.GetComponentInChildren<UISprite>().spriteName = "btn1_n";
            }
        }
        else if (go == m_SpawnEnemyButton)
        {
            GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
            if (gameWorld != null)
            {
                gameWorld.ToggleSpawnEnemySwitch();
                // The sprite mirrors CanSpawnEnemy after the toggle; nothing changes when there is
                // no world.
                if (gameWorld.CanSpawnEnemy())
                {
                    m_SpawnEnemyButton.GetComponentInChildren<UISprite>().spriteName = "btn1_d";
                }
                else
                {
                    m_SpawnEnemyButton.GetComponentInChildren<UISprite>().spriteName = "btn1_n";
                }
            }
        }
        else if (go == m_LittleHuoBanButton)
        {
            // Spawns at most one robot: from the first friend the dictionary yields, or a default
            // robot when there are no friends.
            Dictionary<int, OnlineFriend> friendDictionary = GameApp.GetInstance().GetUserState().GetFriendDictionary();
            Debug.Log("friendDictionary.Count = " + friendDictionary.Count);
            if (friendDictionary.Count > 0)
            {
                foreach (OnlineFriend friend in friendDictionary.Values)
                {
                    GameApp.GetInstance().GetGameWorld().CreateRobot(friend);
                    break;
                }
                return;
            }
            else
                GameApp.GetInstance().GetGameWorld().CreateRobot();
        }
	}
	
	private void OnPressButton(GameObject go, bool isPressed)
	{
        // A pressed entry goes fully opaque and shows its highlight; on release it drops to half
        // alpha and hides the highlight.
        if (go == m_ResumeButton2.gameObject)
        {
            if (isPressed)
            {
                m_ResumeButton2.SetAlpha(1.0f);
            }
            else
            {
                m_ResumeButton2.SetAlpha(0.5f);
            }
            m_ResumeHighlight.gameObject.SetActive(isPressed);
        }
        else if (go == m_RestartButton.gameObject)
        {
            if (isPressed)
            {
                m_RestartButton.SetAlpha(1.0f);
            }
            else
            {
                m_RestartButton.SetAlpha(0.5f);
            }
            m_RestartHighlight.gameObject.SetActive(isPressed);
        }
        else if (go == m_OptionButton.gameObject)
        {
            if (isPressed)
            {
                m_OptionButton.SetAlpha(1.0f);
            }
            else
            {
                m_OptionButton.SetAlpha(0.5f);
            }
            m_OptionHighlight.gameObject.SetActive(isPressed);
        }
        else if (go == m_QuitButton.gameObject)
        {
            if (isPressed)
            {
                m_QuitButton.SetAlpha(1.0f);
            }
            else
            {
                m_QuitButton.SetAlpha(0.5f);
            }
            m_QuitHighlight.gameObject.SetActive(isPressed);
        }
	}
	
    protected override void OnUIUpdate()
    {
        // The base update runs first, so the player's HP, control visibility and vehicle widgets
        // refresh before the partner panels.
        base.OnUIUpdate();
        if (!mIsPartnerInited)
        {
            InitPartner();
        }
        else
        {
            UpdatePartnerHp();
        }
    }

    private void InitPartner()
    {
        // Partners appear only in co-op mode; slot i shows remote player i, and players beyond the
        // panel count are skipped.
        if (GameApp.GetInstance().GetGameMode().IsCoopMode())
        {                
            List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
            if (remotePlayers.Count > 0)
            {
                for (int i = 0; i < remotePlayers.Count; ++i )
                {
                    if (i < PartnerHPObjs.Length && remotePlayers[i] != null)
                    {
                        PartnerHPObjs[i].SetActive(true);
                        PartnerNames[i].text = remotePlayers[i].Name;
                        GameWorld.RefreshHeadFrame(PartnerFrames[i], 
                            remotePlayers[i].GetUserState().GetCurrentTilteFrameID(), 
                            (int)remotePlayers[i].GetUserState().GetOnlinePlayer().GetPrestige());
                        // Set per filled slot, so one non-null partner is enough to stop further
                        // setup attempts.
                        mIsPartnerInited = true;
                    }
                }
            }
        }
    }

    private void UpdatePartnerHp()
    {
        if (GameApp.GetInstance().GetGameMode().IsCoopMode())
        {
            List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
            for (int i=0; i<PartnerHPObjs.Length; ++i)
            {
                if (i < remotePlayers.Count && remotePlayers[i] != null)
                {
                    if (!remotePlayers[i].HasLeavedGame())
                    {
                        // Name and frame are refreshed only when the slot was hidden or its
                        // player's name changed, so a slot taken over by another player updates
                        // itself.
                        if (!PartnerHPObjs[i].activeSelf
                            || PartnerNames[i].text != remotePlayers[i].Name)
                        {
                            PartnerHPObjs[i].SetActive(true);
                            PartnerNames[i].text = remotePlayers[i].Name;
                            GameWorld.RefreshHeadFrame(PartnerFrames[i],
                                remotePlayers[i].GetUserState().GetCurrentTilteFrameID(),
                                (int)remotePlayers[i].GetUserState().GetOnlinePlayer().GetPrestige());
                        }
                        // Example: 300 of 1000 HP gives 0.3, which keeps the normal sprites; only
                        // values strictly below 0.3 switch to the low-HP set.
                        float hpPercent = (float)remotePlayers[i].Hp / (float)remotePlayers[i].MaxHp;
                        PartnerHPs[i].fillAmount = hpPercent;
                        //change to red color if HP lower than 30%
                        if (hpPercent < 0.3f)
                        {
                            PartnerHPs[i].spriteName = "small_full1";
                            PartnerHPBackgrounds[i].spriteName = "small_empty1";
                        }
                        else
                        {
                            PartnerHPs[i].spriteName = "small_full";
                            PartnerHPBackgrounds[i].spriteName = "small_empty";
                        }

                        // The portrait is refreshed on every tick for each partner still in the
                        // game.
                        SocialManager.UpdateHead(remotePlayers[i].SocialPlayer, PartnerPortraits[i]);
                    }
                    else
                    {
                        // Partners who left, and slots with no matching remote player, are hidden.
                        PartnerHPObjs[i].SetActive(false);
                    }                   
                }
                else
                {
                    PartnerHPObjs[i].SetActive(false);
                }
            }
        }
    }    
}
