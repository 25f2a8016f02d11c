/*
 * Runs the end-of-mission result screen. It picks a campaign or boss/survival layout, animates the
 * reward tallies step by step and credits gold and mithril. On Continue it records progress,
 * advances unlocks and loads the next menu scene. Awake gathers player and user state and starts
 * the void-material fetch, the first OnUpdate call builds the page, and later calls advance either
 * the timed campaign states 21 to 27 or SwitchState's reward states 0 to 11. Page gold collects in
 * mCurrentMoney and is credited once by SetTotalReward, while main-mission gold and mithril wait
 * in UserState until Exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResultPageUI : MonoBehaviour, UIMsgListener
{
    /// <summary>
    /// Reward-sequence states stepped by SwitchState in non-campaign modes. mState starts at 0 and
    /// walks these values until it reaches 11, where OnUpdate stops switching.
    /// </summary>
    private const int RESULT_STATE_INIT = 0;
    private const int RESULT_STATE_NORMAL_MAIN = 1;
    private const int RESULT_STATE_NORMAL_SUB2 = 2;
    private const int RESULT_STATE_NORMAL_SUB3 = 3;
    private const int RESULT_STATE_NORMAL_SUB4 = 4;
    private const int RESULT_STATE_NORMAL_SUB5 = 5;
    private const int RESULT_STATE_BOSS = 6;
    private const int RESULT_STATE_ELIMINATE = 7;
    private const int RESULT_STATE_PICKUP_COMBO = 8;
    private const int RESULT_STATE_EQUIP = 9;
    private const int RESULT_STATE_FRIEND = 10;
    private const int RESULT_STATE_FINAL = 11;
    /// <summary>
    /// Campaign-only states run by OnUpdate's per-frame machine. Their values are 21 to 27, so they
    /// never collide with the 0 to 11 sequence, which lets OnClickButton test mState against both
    /// RESULT_STATE_FINAL and MISSION_STATE_7. The value 27 is also the event id of the store
    /// prompt shown after repeated losses.
    /// </summary>
    private const int MISSION_STATE_1 = 0x15;
    private const int MISSION_STATE_2 = 0x16;
    private const int MISSION_STATE_3 = 0x17;
    private const int MISSION_STATE_4 = 0x18;
    private const int MISSION_STATE_5 = 0x19;
    private const int MISSION_STATE_6 = 0x1a;
    private const int MISSION_STATE_7 = 0x1b;
    /// <summary>
    /// Current step of whichever sequence is running. It holds -1 until Awake sets it to 0.
    /// </summary>
    private int mState = -1;
    public static ResultPageUI mInstance;
    public GameObject NormalResultPage;
    public GameObject BossResultPage;
    public UnlockListPageScript UnlockPage;
    public UIMoneyStatus MoneyStatus;
    public UILabel TotalRewardMoney;
    public UILabel TotalRewardMoneyEffect;
    public GameObject CoopMithrilRewardObj;
    public UILabel CoopRewardMithril;
    public UILabel CoopRewardMithrilEffect;
    public GameObject ButtonsObj;
    public GameObject ContinueButton;
    public GameObject TryAgainButton;
    public GameObject BackButton;
    public TweenTransform PickupComboRewardObj;
    public TweenTransform KillRewardObj;
    public TweenTransform BossRewardObj;
    public TweenTransform EquipRewardObj;
    public TweenTransform FriendRewardObj;
    public UILabel PickupComboReward;
    public UILabel KillReward;
    public UILabel BossReward;
    public UILabel EquipReward;
    public UILabel FriendReward;
    public Transform[] RewardInitPosition;
    public Transform[] RewardFinalPosition;
    public GameObject VoidRewardObj;
    public UIGrid VoidRewards;
    public GameObject VoidRewardTemplate;
    public UILabel VoidGetString;
    public GameObject FBButton;
    public GameObject TTButton;
    public GameObject GoldMithrilStatus;
    /// <summary>
    /// Seconds between automatic SwitchState steps in non-campaign modes. OnUpdate switches once
    /// mStateStayedTime exceeds this, so each reward slides in about 0.6 s after the previous one.
    /// </summary>
    private float mSwitchStateTime = 0.6f;
    /// <summary>
    /// Seconds spent in the current step. Every state transition resets it to 0, so the next step's
    /// timing starts fresh.
    /// </summary>
    private float mStateStayedTime;
    /// <summary>
    /// Entry flags for the campaign states. The first call in a state does its one-time setup and
    /// sets the flag, and only later calls add time toward the exit threshold.
    /// </summary>
    private bool mMissionStateInit_Entered;
    private bool mMissionState1_Entered;
    private bool mMissionState2_Entered;
    private bool mMissionState3_Entered;
    private bool mMissionState4_Entered;
    private bool mMissionState5_Entered;
    private bool mMissionState6_Entered;
    private bool mMissionState7_Entered;
    /// <summary>
    /// Dwell time of each campaign state in seconds. For example, state 21 moves to 22 after 0.8 s,
    /// and state 24 moves on after 1 s.
    /// </summary>
    private float m_MissionStateTime_Init = 0.4f;
    private float m_MissionStateTime_1 = 0.8f;
    private float m_MissionStateTime_2 = 0.8f;
    private float m_MissionStateTime_3 = 1.5f;
    private float m_MissionStateTime_4 = 1f;
    private float m_MissionStateTime_5 = 0.8f;
    private float m_MissionStateTime_6 = 1.2f;
    /// <summary>
    /// These flags are shared by the init branch and the state-21 branch. The eliminate,
    /// pickup-combo and equip rewards (states 7, 8 and 9) are therefore each shown at most once, at
    /// multiples of 0.07 s: 0.07, 0.14 and 0.21 s.
    /// </summary>
    private bool mMissionState1_reward1_Entered;
    private bool mMissionState1_reward2_Entered;
    private bool mMissionState1_reward3_Entered;
    private float m_MissionStateTime_1_reward = 0.07f;
    /// <summary>
    /// Milestones inside a state. State 23 swaps first-time stars to the lit sprite after 1 s of
    /// its 1.5 s, state 25 opens the chest after 0.6 s of its 0.8 s, and state 26 shows the total
    /// label after 0.9 s of its 1.2 s.
    /// </summary>
    private bool mMissionState3_ScaleWatingComplete;
    private float m_MissionStateTime_3_WaitingScale = 1f;
    private bool mMissionState5_ScaleWatingComplete;
    private float m_MissionStateTime_5_WaitingScale = 0.6f;
    private bool mMissionState6_IsFlashOver;
    private float m_MissionStateTime_6_FlashOverTime = 0.9f;
    public MissionResultUI[] m_MissionResults;
    public GameObject MissionSummaryObj;
    public UISprite TreasureIcon;
    public UISprite TreasureEffect;
    public GameObject MissionStarsObj;
    public UISprite[] MissionStars;
    public UISprite[] MissionStarEffects;
    /// <summary>
    /// Stars counted so far. SetMissionDescription counts missions whose star was already earned
    /// before this run, and CheckMissionStarComplete adds the first-time ones. Reaching 5 opens the
    /// chest.
    /// </summary>
    public int mStarCount { get; set; }
    public bool[] mStartStates { get; set; }
    public GameObject MithrilRewardObj;
    public UILabel MithirlRewardAmount;
    public GameObject MithrilRewardTitles;
    public GameObject MithrilRewardAlreadyGetTitles;
    public GameObject BossInfoObject;
    public UISprite BossIcon;
    public UILabel BossName;
    /// <summary>
    /// Static flags belong to the type, not the page, so they keep their values across scene loads
    /// while the app runs. This class only sets them; OnClickButton reads the two package flags.
    /// </summary>
    [HideInInspector]
    public static bool IsGoToShop;
    public static bool IsGoToIap;
    public static bool IsGoToRookiePackage;
    public static bool IsGoToExpertPackage;
    public static bool IsGoToTrialWeaponBuy;
    /// <summary>
    /// Card prefab cloned once per shown kill entry in InitBossResultPage. Each clone needs
    /// TweenTransform and EnemyKillInfoScript components.
    /// </summary>
    public GameObject EnemyKillInfoTemplate;
    public Transform[] KillInfoPositions;
    public Transform KillInfoInitPosition;
    /// <summary>
    /// Separate clocks for the reward pops in the init state and in state 21. They are kept apart
    /// from mStateStayedTime so the 0.07 s cadence is not reset by a state's own timer.
    /// </summary>
    private float m_StateStayedInInit_Time;
    private float m_StateStayedIn1_Time;
    /// <summary>
    /// The first flag is set in state 23 when any mission was completed for the first time, which
    /// routes to the star effects in state 24. The second is set when the star count reaches 5,
    /// which routes to the chest in state 25.
    /// </summary>
    private bool m_HaveFirstCompleteMission;
    private bool m_FirstTimeChestOpen;
    /// <summary>
    /// Loss counter that lives for the app's lifetime. Because it starts at 2, the first qualifying
    /// loss after launch reaches 3 and shows the store prompt. It then resets to 0, so every third
    /// qualifying loss prompts again.
    /// </summary>
    private static int mMissionFailTimeDuringAppRun = 2;
    private LocalPlayer mPlayer;
    private UserState mUserState;
    /// <summary>
    /// Missions of the current stage, with index 0 as the main mission. SetMissionDescription fills
    /// it up to Global.MISSION_SIZE entries.
    /// </summary>
    private Mission[] mMissionArray;
    /// <summary>
    /// Gold earned on this page. It is kept only in the string form produced by
    /// AntiCracking.CryptBufferStr with the given key and is turned back into an int on every read.
    /// UpdateTotalMoneyRewardEffect adds to it, and SetTotalReward credits it to the user.
    /// </summary>
    private string _mCurrentMoney;
    private int mCurrentMoney
    {
        get
        {
            var temp = AntiCracking.DecryptBufferStr(_mCurrentMoney, "MONEY_CRYPT_KEY");
            return temp;
        }
        set
        {
            _mCurrentMoney = AntiCracking.CryptBufferStr(value, "MONEY_CRYPT_KEY");
        }
    }
    private int mNewMoney;
    private bool mHasLevelUp;
    /// <summary>
    /// Progress of the void-material reward fetch. While it is WAITING, OnUpdate polls
    /// InitSwVoidRewardInfo on each call until the state becomes GOT or NO_CONNECT.
    /// </summary>
    private SwVoidDataManager.ESwVoidGetRewardState mNeedWaitSwVoidDrop;
    private bool mIsInited;
    /// <summary>
    /// Next free slot in RewardInitPosition and RewardFinalPosition. ShowReward uses it for the
    /// tween endpoints and then increments it, so rewards stack in the order they are shown.
    /// </summary>
    private int mRewardShowIndex;
    /// <summary>
    /// Paces the waiting-dots animation in InitSwVoidRewardInfo. The dot count advances only when
    /// this timer reports Ready.
    /// </summary>
    private Timer addCountTimer = new Timer(1,true);
    /// <summary>
    /// Limits the rating prompt to one showing per page, so a later Exit call on the same page goes
    /// past it.
    /// </summary>
    private bool rateShowed;
    private int voidGetStringWaitingCount;
    /// <summary>
    /// Analytics record for the current PVE stage. Gold, mithril, play counts and pass counts are
    /// added to it as rewards are credited.
    /// </summary>
    private PVEStageAnalysisInfo stageInfo;
    /// <summary>
    /// Runs before the first OnUpdate. It registers the singleton and hides both layouts and the
    /// unlock page until InitResultPage picks one. It also zeroes the main-mission gold and mithril
    /// that the campaign sequence fills and Exit credits.
    /// </summary>
    private void Awake()
    {
        ResultPageUI.mInstance = this;
        this.mIsInited=false;
        this.mState = 0;
        this.NormalResultPage.SetActive(false);
        this.BossResultPage.SetActive(false);
        UnlockPage.gameObject.SetActive(false);
        // One slot per mission result widget, so mission i pairs with m_MissionResults[i]
        // everywhere below.
        mMissionArray = new Mission[m_MissionResults.Length];
        mPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        mUserState = GameApp.GetInstance().GetUserState();
        // Exit credits whatever these hold in single play, so they start at zero for this page.
        mUserState.MainMissionRewardGold = 0;
        mUserState.MainMissionRewardMithril = 0;
        // Hides the in-game HUD and radar while the result page is up.
        if (HUDBase.instance != null && HUDBase.instance is HUDManager)
        {
            (HUDBase.instance as HUDManager).gameObject.SetActive(false);
        }
        if (UIRadar.mInstance != null)
        {
            UIRadar.mInstance.gameObject.SetActive(false);
        }
        // Non-coop runs request the void reward here, while coop copies the state already obtained
        // by the coop result page. NO_CONNECT shows the failure text. WAITING shows an empty label
        // that InitSwVoidRewardInfo later fills with dots.
        if (!GameApp.GetInstance().GetGameMode().IsCoopMode())
        {
            mNeedWaitSwVoidDrop = SwVoidDataManager.TryGetRewardFromOnline();
            switch (mNeedWaitSwVoidDrop)
            {
                case SwVoidDataManager.ESwVoidGetRewardState.FIRST_BOSS:
                    this.VoidGetString.gameObject.SetActive(false);
                    break;
                case SwVoidDataManager.ESwVoidGetRewardState.GOT:
                    this.VoidGetString.gameObject.SetActive(false);
                    break;
                case SwVoidDataManager.ESwVoidGetRewardState.NO_CONNECT:
                    this.VoidGetString.gameObject.SetActive(true);
                    this.VoidGetString.text = LocalizationManager.GetInstance().GetString("LOC_VOID_GET_FAIL");
                    break;
                case SwVoidDataManager.ESwVoidGetRewardState.NO_REWARD:
                    this.VoidGetString.gameObject.SetActive(false);
                    break;
                case SwVoidDataManager.ESwVoidGetRewardState.WAITING:
                    this.VoidGetString.gameObject.SetActive(true);
                    this.VoidGetString.text = string.Empty;
                    break;
            }
        }
        else if (CoopResultPageUI.mInstance != null)
        {
            //判断虚空料理是否获得
            mNeedWaitSwVoidDrop = CoopResultPageUI.mInstance.GetNeedWaitSwVoidDrop();
        }
        // Try Again is hidden in multiplayer and after a win. Back, which returns to the coop
        // result page, and the coop mithril reward are shown only in multiplayer.
        bool isCoop = GameApp.GetInstance().GetGameMode().IsMultiPlayer();
        if (isCoop || GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUIWin)
        {
            TryAgainButton.gameObject.SetActive(false);
        }
        BackButton.gameObject.SetActive(isCoop);
        CoopMithrilRewardObj.SetActive(isCoop);
        UIEventListener.Get(this.FBButton).onClick += this.OnClickButton;
        UIEventListener.Get(this.TTButton).onClick += this.OnClickButton;
        stageInfo = mUserState.AnalysisManager.GetCurrentPVEStageInfo();

        #region disable facebook
        // The Facebook share button stays only on builds where AndroidConstant.isFacebook is true.
        if (!AndroidConstant.isFacebook())
        {
            this.FBButton.SetActive(false);
        }
        #endregion
        // The Twitter button is always hidden here, though OnClickButton still handles it.
        this.TTButton.SetActive(false);
    }

    /// <summary>
    /// Clears the singleton so static access does not reach a destroyed page.
    /// </summary>
    private void OnDestroy()
    {
        ResultPageUI.mInstance = null;
    }

    private void Start()
    {
    }

    /// <summary>
    /// One-time setup called by the first OnUpdate. Buttons are left unclickable (colliders off)
    /// until UnlockButtons runs. Campaign mode hides the totals, buttons and money status so the
    /// timed states can reveal them one by one, while boss and survival modes show them at once.
    /// BOSS_FINAL passes false so the boss portrait can be filled; Survival, Boss and PRE_BOSS pass
    /// true and hide it.
    /// </summary>
    private void InitResultPage()
    {
        this.mIsInited = true;
        this.mRewardShowIndex = 0;
        this.InitCommon();
        this.ContinueButton.collider.enabled = false;
        this.TryAgainButton.collider.enabled = false;
        this.BackButton.collider.enabled = false;
        Mode modePlay = GameApp.GetInstance().GetGameMode().ModePlay;
        if (modePlay == Mode.CamPain)
        {
            this.VoidRewardObj.SetActive(false);
            this.GoldMithrilStatus.SetActive(false);
            this.TotalRewardMoney.gameObject.SetActive(false);
            this.TotalRewardMoneyEffect.gameObject.SetActive(false);
            this.ButtonsObj.SetActive(false);
            this.MoneyStatus.gameObject.SetActive(false);
            this.InitNormalResultPage();
        }
        else if (modePlay == Mode.BOSS_FINAL)
        {
            this.VoidRewardObj.SetActive(true);
            this.GoldMithrilStatus.SetActive(true);
            this.TotalRewardMoney.gameObject.SetActive(true);
            this.TotalRewardMoneyEffect.gameObject.SetActive(true);
            this.ButtonsObj.SetActive(true);
            this.MoneyStatus.gameObject.SetActive(true);
            this.InitBossResultPage(false);
        }
        else if (modePlay == Mode.Survival || modePlay == Mode.Boss || modePlay == Mode.PRE_BOSS)
        {
            this.VoidRewardObj.SetActive(true);
            this.GoldMithrilStatus.SetActive(true);
            this.TotalRewardMoney.gameObject.SetActive(true);
            this.TotalRewardMoneyEffect.gameObject.SetActive(true);
            this.ButtonsObj.SetActive(true);
            this.MoneyStatus.gameObject.SetActive(true);
            this.InitBossResultPage(true);
        }
        // Multiplayer shows the boss mithril in the coop reward label and copies it into its
        // effect label.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            this.CoopRewardMithril.text = this.mPlayer.GetBossMithril().ToString();
            this.CoopRewardMithrilEffect.text = this.CoopRewardMithril.text;
        }
        // The trial-weapon check runs once here, only for single play.
        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            this.CheckTrialWeaponPush();
        }
        VirtualCursorScript._ShowCursor();
    }

    /// <summary>
    /// Polled while the fetch is WAITING. A successful response has its duplicate material types
    /// tallied, one icon built per distinct type, and the state set to GOT so polling stops. A
    /// failed response switches to NO_CONNECT and shows the failure text. With no response yet, it
    /// animates 0 to 6 dots.
    /// </summary>
    public void InitSwVoidRewardInfo()
    {
        SwVoidGetRewardResponseData swVoidGetRewardResponseData = GameApp.GetInstance().GetGameWorld().VoidRewardData;
        if (swVoidGetRewardResponseData != null)
        {
            if (swVoidGetRewardResponseData.result == SwErrorCode.SUCCESS)
            {
                // Counts each material type. For example, types [3, 3, 5] give {3: 2, 5: 1}, so
                // two icons are made, labelled 2 and 1.
                Dictionary<short, int> allowLevel = new Dictionary<short, int>();
                if (swVoidGetRewardResponseData.materialTypeArray.Length != 0)
                {
                    short[] materialTypeArray = swVoidGetRewardResponseData.materialTypeArray;
                    for (int i = 0; i < materialTypeArray.Length; i++)
                    {
                        short key = materialTypeArray[i];
                        if (allowLevel.ContainsKey(key))
                        {
                            allowLevel[key] = allowLevel[key] + 1;
                        }
                        else
                        {
                            allowLevel.Add(key, 1);
                        }
                    }
                }
                Dictionary<short, int>.KeyCollection.Enumerator enumerator = allowLevel.Keys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    short current = enumerator.Current;
                    GameObject gameObject = UnityEngine.Object.Instantiate(this.VoidRewardTemplate) as GameObject;
                    // The clone is parented under the grid with a reset local transform, and
                    // Reposition after the loop arranges all the new icons.
                    gameObject.transform.parent = this.VoidRewards.transform;
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localRotation = Quaternion.identity;
                    gameObject.transform.localScale = Vector3.one;
                    SwVoidMaterialInfo materialInfo = gameObject.GetComponent<SwVoidMaterialInfo>();
                    materialInfo.info.text = allowLevel[current].ToString();
                    materialInfo.Icon.spriteName = SwVoidDataManager.GetMaterialIconName(current);
                    materialInfo.Rarity.spriteName = SwVoidDataManager.GetMaterialRarityName(current);
                }
                this.VoidRewards.Reposition();
                mNeedWaitSwVoidDrop = SwVoidDataManager.ESwVoidGetRewardState.GOT;
                return;
            }
            this.mNeedWaitSwVoidDrop = SwVoidDataManager.ESwVoidGetRewardState.NO_CONNECT;
            this.VoidGetString.text = LocalizationManager.GetInstance().GetString("LOC_VOID_GET_FAIL");
            this.VoidGetString.gameObject.SetActive(true);
        }
        else
        {
            this.VoidGetString.gameObject.SetActive(true);
            // The dot counter steps 0, 1, ... 6 on each ready tick, then wraps to 0 on the next,
            // giving a looping indicator that includes a blank frame.
            if (addCountTimer.Ready())
            {
                addCountTimer.Do();
                if (voidGetStringWaitingCount >= 6)
                {
                    voidGetStringWaitingCount = 0;
                }
                else
                {
                    voidGetStringWaitingCount++;
                }
            }
            string waitingDots = string.Empty;
            for (int j = 0; j < voidGetStringWaitingCount; j++)
            {
                waitingDots += ".";
            }
            this.VoidGetString.text = waitingDots;
        }
    }

    /// <summary>
    /// Shared setup for every layout. Continue, Try Again and Back get their click handlers here;
    /// because InitResultPage runs once, each is attached once. The kill labels are prefilled and
    /// the money status refreshed before any reward is shown.
    /// </summary>
    public void InitCommon()
    {
        this.mStateStayedTime = 0f;
        this.MoneyStatus.Refresh();
        this.MoneyStatus.SetUpdate(false);
        this.SetKillRewards();
        UIEventListener.Get(this.ContinueButton).onClick += new UIEventListener.VoidDelegate(this.OnClickButton);
        UIEventListener.Get(this.TryAgainButton).onClick += new UIEventListener.VoidDelegate(this.OnClickButton);
        UIEventListener.Get(this.BackButton).onClick += new UIEventListener.VoidDelegate(this.OnClickButton);
        this.mHasLevelUp = false;
        // If the void response arrived before the page was built, its icons are made right away.
        SwVoidGetRewardResponseData swVoidGetRewardResponseData = GameApp.GetInstance().GetGameWorld().VoidRewardData;
        if (swVoidGetRewardResponseData != null)
        {
            this.InitSwVoidRewardInfo();
        }
    }

    /// <summary>
    /// Campaign layout. The star tally is reset before SetMissionDescription counts stars into it,
    /// so reversing these steps would lose the count.
    /// </summary>
    public void InitNormalResultPage()
    {
        this.NormalResultPage.SetActive(true);
        this.MithrilRewardTitles.SetActive(true);
        this.MithrilRewardAlreadyGetTitles.SetActive(false);
        this.mStarCount = 0;
        this.mStartStates = new bool[this.m_MissionResults.Length];
        for (int i = 0; i < this.mStartStates.Length; i++)
        {
            this.mStartStates[i] = false;
        }
        this.SetMissionDescription();
    }

    /// <summary>
    /// Boss and survival layout. It fills the optional boss portrait, lays out kill cards, fills
    /// the missions, then shows the page and runs the tutorial and package checks.
    /// </summary>
    public void InitBossResultPage(bool isSurvival)
    {
        if (isSurvival)
        {
            this.BossInfoObject.SetActive(false);
        }
        else
        {
            if (GameApp.GetInstance().GetGameWorld().State != GameState.GameOverUIWin)
            {
                this.BossInfoObject.SetActive(false);
            }
            else
            {
                // The portrait is filled only after a win where stage mission 0 is a boss mission.
                // It uses the first boss's row in the enemy table: column 17 for the sprite and
                // column 18 for the localization key of the name.
                Mission currentStageMission = MissionManager.GetInstance().GetCurrentStageMission(0);
                if (currentStageMission != null && currentStageMission.Type == MissionType.BOSS)
                {
                    GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.ENEMY_OVERALL);
                    EnemyType enemyType = (currentStageMission as MissionBoss).GetBossList()[0].EnemyType;
                    this.BossIcon.spriteName = gameDataTable.GetString((int)enemyType, 17);
                    this.BossIcon.MakePixelPerfect();
                    this.BossName.text = LocalizationManager.GetInstance().GetString(gameDataTable.GetString((int)enemyType, 18));
                }
            }
        }
        // Kill entries are taken from the end of the sorted list, one per KillInfoPositions slot.
        // Boss types are skipped but still use up their index. With three positions and a boss
        // second from the end, only two cards appear, at slots 0 and 2.
        List<KillEnemyInfo> sortList = this.mPlayer.PVEStatistics.GetSortList();
        for (int i = 0; i < sortList.Count; i++)
        {
            if (i >= this.KillInfoPositions.Length)
            {
                break;
            }
            KillEnemyInfo killEnemyInfo = sortList[sortList.Count - 1 - i];
            if (!Enemy.IsBoss(killEnemyInfo.mEnemyType))
            {
                GameObject gameObject = UnityEngine.Object.Instantiate(this.EnemyKillInfoTemplate) as GameObject;
                gameObject.transform.parent = this.KillInfoInitPosition;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localRotation = Quaternion.identity;
                gameObject.transform.localScale = Vector3.one;
                TweenTransform tweenTransform = gameObject.GetComponent<TweenTransform>();
                tweenTransform.to = this.KillInfoPositions[i];
                // Staggers the slide-in; the card at slot 2 starts after 0.3 s.
                tweenTransform.delay = (float)i * 0.15f;
                EnemyKillInfoScript killInfoScript = gameObject.GetComponent<EnemyKillInfoScript>();
                killInfoScript.Init(killEnemyInfo);
            }
        }
        this.SetMissionDescription();
        this.BossResultPage.SetActive(true);
        // On a first-time win of stage index 0, SetTutorialWatched is called for FIRST_BOSS with
        // false.
        if (GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUIWin && GameApp.GetInstance().GetGameWorld().GetFirstComplete() && mUserState.GetSelectedStageIndex() == 0)
        {
            TutorialManager.GetInstance().SetTutorialWatched(TutorialTriggerType.FIRST_BOSS, false);
        }
        // When a lose-package push fires, Try Again is hidden. CheckLosePackagePush also
        // increments its push counter on every true result.
        if (CheckLosePackagePush())
        {
            TryAgainButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Prefills two reward labels with a plus sign. ShowReward later overwrites these texts with
    /// plain numbers as each reward is shown.
    /// </summary>
    public void SetKillRewards()
    {
        this.PickupComboReward.text = "+" + this.mPlayer.GetBonusCash().ToString();
        this.KillReward.text = "+" + this.mPlayer.GetPickupCash().ToString();
    }

    /// <summary>
    /// Final tally. The label shows page gold plus main-mission gold, but only page gold is
    /// credited here, to cash, achievements and analytics. Main-mission gold is credited in Exit
    /// for single play. For example, 300 page gold and 100 mission gold display 400 and credit 300
    /// now.
    /// </summary>
    public void SetTotalReward()
    {
        this.TotalRewardMoney.text = (mCurrentMoney + mUserState.MainMissionRewardGold).ToString();
        this.mUserState.AddCash(mCurrentMoney);
        this.mUserState.Achievement.AddTotalCash(mCurrentMoney);
        stageInfo.goldCollect += mCurrentMoney;
        this.MoneyStatus.Refresh();
    }

    /// <summary>
    /// Loads each stage mission and initializes its result widget. allStarsNew stays true only if
    /// every mission exists, is complete on a win, and was not completed for the first time this
    /// run. In that case the chest is shown already open, the mithril reward is hidden and the
    /// already-got titles appear.
    /// </summary>
    public void SetMissionDescription()
    {
        // Indices in this list mark missions completed for the first time this run. They are
        // passed to each widget as isGetReward.
        List<int> firstCompleteSubMissionIdList = MissionManager.GetInstance().GetFirstCompleteSubMissionIdList();
        bool allStarsNew = true;
        for (int i = 0; i < this.mMissionArray.Length; i++)
        {
            if (i >= Global.MISSION_SIZE)
            {
                break;
            }
            this.mMissionArray[i] = MissionManager.GetInstance().GetCurrentStageMission(i);
            if (this.mMissionArray[i] == null)
            {
                allStarsNew = false;
                UnityEngine.Debug.LogError("Mission is NULL, mission id = " + (i + 1));
            }
            else
            {
                bool isGetReward = false;
                if (i == 0)
                {
                    // The main mission's mithril reward is shown in the chest reward label.
                    this.MithirlRewardAmount.text = this.mMissionArray[0].GetRewardMithril().ToString();
                }
                if (firstCompleteSubMissionIdList.Contains(i))
                {
                    isGetReward = true;
                }
                this.m_MissionResults[i].Init(this.mMissionArray[i], isGetReward);
                // A star is lit and counted now when its mission was completed on a win and was
                // not first-time this run. First-time completions stay dark here so campaign state
                // 23 can light them.
                if (GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUIWin && this.mMissionArray[i].IsComplete() && !isGetReward)
                {
                    this.MissionStars[i].spriteName = "star_u";
                    this.mStarCount++;
                }
                else if (GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUIWin && this.mMissionArray[i].IsComplete() && isGetReward)
                {
                    allStarsNew = false;
                }
                else
                {
                    allStarsNew = false;
                }
            }
        }
        if (allStarsNew)
        {
            this.TreasureIcon.spriteName = "box_open";
            this.TreasureIcon.MakePixelPerfect();
            this.MithrilRewardObj.SetActive(false);
            this.MithrilRewardTitles.SetActive(false);
            this.MithrilRewardAlreadyGetTitles.SetActive(true);
        }
    }

    public void ReceiveSwVoidDropMessage()
    {
    }

    /// <summary>
    /// Per-call driver; its timers use Time.deltaTime, so it expects one call per frame. The first
    /// call builds the page. Campaign mode runs the timed machine below, while other modes step
    /// SwitchState every 0.6 s until RESULT_STATE_FINAL. Both paths poll the void reward while it
    /// is WAITING.
    /// </summary>
    public void OnUpdate()
    {
        if (!this.mIsInited)
        {
            this.InitResultPage();
        }
        if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.CamPain)
        {
            if (this.mNeedWaitSwVoidDrop == SwVoidDataManager.ESwVoidGetRewardState.WAITING)
            {
                this.InitSwVoidRewardInfo();
            }
            // Campaign flow: 0 reveals mission rewards, then goes to 21 if the main mission is
            // complete or straight to 26. State 21 shows the stars, 22 their backgrounds, 23 the
            // first-time stars, 24 the star effects, 25 the chest, 26 the gold status and total,
            // and 27 the buttons and final tally.
            int state = this.mState;
            switch (state)
            {
                // State 0 is handled under default because the case labels are 21 to 27. Any other
                // value falls through and does nothing.
                default:
                    if (state != RESULT_STATE_INIT)
                    {
                        break;
                    }
                    // Entry frame: the main-mission reward and sub-missions 1 to 4 are all
                    // revealed at once. A first-time main mission parks its gold in
                    // MainMissionRewardGold, and first-time sub-missions add theirs to the page.
                    if (!this.mMissionStateInit_Entered)
                    {
                        if (this.mMissionArray[0].IsComplete())
                        {
                            m_MissionResults[0].ShowReward();
                            if (m_MissionResults[0].IsFirstTimeCompleted())
                            {
                                mUserState.MainMissionRewardGold = mMissionArray[0].GetRewardCash();
                                UpdateTotalMoneyRewardEffect(0, 0);
                            }
                        }
                        this.CheckMissionState(1);
                        this.CheckMissionState(2);
                        this.CheckMissionState(3);
                        this.CheckMissionState(4);
                        mMissionStateInit_Entered = true;
                    }
                    else
                    {
                        // With the main mission failed, the eliminate, pickup-combo and equip
                        // rewards (7, 8 and 9) pop in at 0.07 s steps. The else-if chain shows at
                        // most one of them per frame.
                        if (!this.mMissionArray[0].IsComplete())
                        {
                            this.m_StateStayedInInit_Time += Time.deltaTime;
                            if (!this.mMissionState1_reward1_Entered && this.m_StateStayedInInit_Time >= this.m_MissionStateTime_1_reward * 1f)
                            {
                                this.ShowReward(7);
                                this.mMissionState1_reward1_Entered = true;
                            }
                            else if (!this.mMissionState1_reward2_Entered && this.m_StateStayedInInit_Time >= this.m_MissionStateTime_1_reward * 2f)
                            {
                                this.ShowReward(8);
                                this.mMissionState1_reward2_Entered = true;
                            }
                            else if (!this.mMissionState1_reward3_Entered && this.m_StateStayedInInit_Time >= this.m_MissionStateTime_1_reward * 3f)
                            {
                                this.ShowReward(9);
                                this.mMissionState1_reward3_Entered = true;
                            }
                        }
                        this.mStateStayedTime += Time.deltaTime;
                        // After 0.4 s, a complete main mission leads to the star sequence at 21.
                        // Otherwise the stars are skipped and the totals at 26 follow.
                        if (this.mStateStayedTime >= this.m_MissionStateTime_Init)
                        {
                            if (this.mMissionArray[0].IsComplete())
                            {
                                this.mState = MISSION_STATE_1;
                            }
                            else
                            {
                                this.mState = MISSION_STATE_6;
                            }
                            this.mStateStayedTime = 0f;
                        }
                    }
                    break;
                case MISSION_STATE_1:
                    if (!this.mMissionState1_Entered)
                    {
                        this.MissionStarsObj.SetActive(true);
                        this.mMissionState1_Entered = true;
                    }
                    else
                    {
                        // The same reward pops as in state 0, for the complete-main-mission path.
                        // They are checked from the latest threshold down, so a single long frame
                        // can show the equip reward before the others.
                        this.m_StateStayedIn1_Time += Time.deltaTime;
                        if (!this.mMissionState1_reward3_Entered && this.m_StateStayedIn1_Time >= this.m_MissionStateTime_1_reward * 3f)
                        {
                            this.ShowReward(9);
                            this.mMissionState1_reward3_Entered = true;
                        }
                        else if (!this.mMissionState1_reward2_Entered && this.m_StateStayedIn1_Time >= this.m_MissionStateTime_1_reward * 2f)
                        {
                            this.ShowReward(8);
                            this.mMissionState1_reward2_Entered = true;
                        }
                        else if (!this.mMissionState1_reward1_Entered && this.m_StateStayedIn1_Time >= this.m_MissionStateTime_1_reward * 1f)
                        {
                            this.ShowReward(7);
                            this.mMissionState1_reward1_Entered = true;
                        }
                        this.mStateStayedTime += Time.deltaTime;
                        if (this.mStateStayedTime >= this.m_MissionStateTime_1)
                        {
                            this.mState = MISSION_STATE_2;
                            this.mStateStayedTime = 0f;
                        }
                    }
                    break;
                case MISSION_STATE_2:
                    if (!this.mMissionState2_Entered)
                    {
                        // Shows every star background at once on entry.
                        MissionResultUI[] missionResults = this.m_MissionResults;
                        for (int i = 0; i < missionResults.Length; i++)
                        {
                            MissionResultUI missionResultUI = missionResults[i];
                            missionResultUI.StarBackgroundIcon.gameObject.SetActive(true);
                        }
                        this.mMissionState2_Entered = true;
                    }
                    else
                    {
                        this.mStateStayedTime += Time.deltaTime;
                        if (this.mStateStayedTime >= this.m_MissionStateTime_2)
                        {
                            this.mState = MISSION_STATE_3;
                            this.mStateStayedTime = 0f;
                        }
                    }
                    break;
                case MISSION_STATE_3:
                    if (!this.mMissionState3_Entered)
                    {
                        // Reveals the void reward panel and the foreground star of each first-time
                        // completion, and records whether any exist.
                        this.VoidRewardObj.SetActive(true);
                        MissionResultUI[] missionResults2 = this.m_MissionResults;
                        for (int j = 0; j < missionResults2.Length; j++)
                        {
                            MissionResultUI missionResultUI2 = missionResults2[j];
                            if (missionResultUI2.IsFirstTimeCompleted())
                            {
                                missionResultUI2.StarForewardIcon.gameObject.SetActive(true);
                                this.m_HaveFirstCompleteMission = true;
                            }
                        }
                        this.mMissionState3_Entered = true;
                    }
                    else
                    {
                        this.mStateStayedTime += Time.deltaTime;
                        // At 1 s the first-time star backgrounds switch to the lit sprite. At 1.5
                        // s the machine goes to 24 if any mission was first-time, or skips to 26.
                        if (!this.mMissionState3_ScaleWatingComplete && this.mStateStayedTime >= this.m_MissionStateTime_3_WaitingScale)
                        {
                            MissionResultUI[] missionResults3 = this.m_MissionResults;
                            for (int k = 0; k < missionResults3.Length; k++)
                            {
                                MissionResultUI missionResultUI3 = missionResults3[k];
                                if (missionResultUI3.IsFirstTimeCompleted())
                                {
                                    missionResultUI3.StarBackgroundIcon.spriteName = "star_u";
                                }
                            }
                            this.mMissionState3_ScaleWatingComplete = true;
                        }
                        else if (this.mStateStayedTime >= this.m_MissionStateTime_3)
                        {
                            if (this.m_HaveFirstCompleteMission)
                            {
                                this.mState = MISSION_STATE_4;
                            }
                            else
                            {
                                this.mState = MISSION_STATE_6;
                            }
                            this.mStateStayedTime = 0f;
                        }
                    }
                    break;
                case MISSION_STATE_4:
                    if (!this.mMissionState4_Entered)
                    {
                        // Each first-time mission plays its star effect and adds one to
                        // mStarCount. For example, 3 stars lit earlier plus 2 first-time ones make
                        // 5, which opens the chest.
                        for (int l = 0; l < this.m_MissionResults.Length; l++)
                        {
                            if (this.m_MissionResults[l].IsFirstTimeCompleted())
                            {
                                this.MissionStarEffects[l].gameObject.SetActive(true);
                                this.CheckMissionStarComplete();
                            }
                        }
                        this.mMissionState4_Entered = true;
                    }
                    else
                    {
                        this.mStateStayedTime += Time.deltaTime;
                        if (this.mStateStayedTime >= this.m_MissionStateTime_4)
                        {
                            // After 1 s, a full set of 5 stars goes to the chest at 25; otherwise
                            // it goes to 26.
                            if (this.m_FirstTimeChestOpen)
                            {
                                this.mState = MISSION_STATE_5;
                            }
                            else
                            {
                                this.mState = MISSION_STATE_6;
                            }
                            this.mStateStayedTime = 0f;
                        }
                    }
                    break;
                case MISSION_STATE_5:
                    if (!this.mMissionState5_Entered)
                    {
                        this.TreasureEffect.gameObject.SetActive(true);
                        this.mMissionState5_Entered = true;
                    }
                    else
                    {
                        this.mStateStayedTime += Time.deltaTime;
                        // At 0.6 s the chest shows open and the all-star achievement is added. The
                        // main mission's mithril is parked in MainMissionRewardMithril for Exit to
                        // credit.
                        if (!this.mMissionState5_ScaleWatingComplete && this.mStateStayedTime >= this.m_MissionStateTime_5_WaitingScale)
                        {
                            this.TreasureIcon.spriteName = "box_open";
                            this.TreasureIcon.MakePixelPerfect();
                            this.MithrilRewardTitles.SetActive(false);
                            this.MithrilRewardAlreadyGetTitles.SetActive(true);
                            this.mUserState.Achievement.AddAllStar();
                            this.mUserState.MainMissionRewardMithril = this.mMissionArray[0].GetRewardMithril();
                            this.mMissionState5_ScaleWatingComplete = true;
                        }
                        else if (this.mStateStayedTime >= this.m_MissionStateTime_5)
                        {
                            this.mState = MISSION_STATE_6;
                            this.mStateStayedTime = 0f;
                        }
                    }
                    break;
                case MISSION_STATE_6:
                    if (!this.mMissionState6_Entered)
                    {
                        this.GoldMithrilStatus.SetActive(true);
                        this.mMissionState6_Entered = true;
                    }
                    else
                    {
                        this.mStateStayedTime += Time.deltaTime;
                        // GoldMithrilStatus appears on entry, the total label at 0.9 s, and the
                        // state ends at 1.2 s.
                        if (!this.mMissionState6_IsFlashOver && this.mStateStayedTime >= this.m_MissionStateTime_6_FlashOverTime)
                        {
                            this.TotalRewardMoney.gameObject.SetActive(true);
                            this.mMissionState6_IsFlashOver = true;
                        }
                        else if (this.mStateStayedTime >= this.m_MissionStateTime_6)
                        {
                            this.mState = MISSION_STATE_7;
                            this.mStateStayedTime = 0f;
                        }
                    }
                    break;
                case MISSION_STATE_7:
                    if (!this.mMissionState7_Entered)
                    {
                        // Terminal campaign state, guarded by its entry flag. The buttons and
                        // money status appear and page gold is credited once. A won single-player
                        // run then loads the story dialog keyed as stage+1, a hyphen, then the
                        // sub-stage; stage index 1 with sub-stage 4 gives "2-4".
                        this.ButtonsObj.SetActive(true);
                        this.MoneyStatus.gameObject.SetActive(true);
                        this.SetTotalReward();
                        if (this.mPlayer.State == Player.WIN_STATE && GameApp.GetInstance().GetGameMode().IsSingle())
                        {
                            string key = (mUserState.GetSelectedStageIndex() + 1).ToString() + "-" + this.mUserState.GetSelectedSubStageIndex().ToString();
                            List<UIDialogData> storySequence = UserStateUI.GetInstance().StoryDialogManager.LoadDialog(key);
                            GameUIManager.GetInstance().LoadStoryDialog(storySequence);
                            AudioManager.GetInstance().PlaySound(AudioName.MENU_MISSION_DIALOGUE);
                        }
                        this.mMissionState7_Entered = true;
                        // A lose-package push here also hides Try Again.
                        if (this.CheckLosePackagePush())
                        {
                            TryAgainButton.gameObject.SetActive(false);
                        }
                    }
                    break;
            }
        }
        else
        {
            // Non-campaign modes take one automatic SwitchState step every 0.6 s until FINAL.
            // Continue can trigger extra steps sooner.
            this.mStateStayedTime += Time.deltaTime;
            if (this.mState != RESULT_STATE_FINAL && this.mStateStayedTime > this.mSwitchStateTime)
            {
                this.mStateStayedTime = 0f;
                this.SwitchState();
            }
            if (this.mNeedWaitSwVoidDrop == SwVoidDataManager.ESwVoidGetRewardState.WAITING)
            {
                this.InitSwVoidRewardInfo();
            }
        }
    }

    /// <summary>
    /// Advances the non-campaign reward sequence by one step and plays the tally sound. BOSS_FINAL
    /// goes 0, 6, 7, 8, 9, 11, while Survival, Boss and PRE_BOSS go 0, 7, 8, 9, 11. Each step
    /// slides one reward in through ShowReward and adds its gold. Moving from 9 to 11 credits the
    /// total and may open the story dialog.
    /// </summary>
    private void SwitchState()
    {
        AudioManager.GetInstance().PlaySound(AudioName.MENU_MISSION_END_SUM);
        switch (this.mState)
        {
            case RESULT_STATE_INIT:
                switch (GameApp.GetInstance().GetGameMode().ModePlay)
                {
                    case Mode.CamPain:
                        if (this.mMissionArray[0].IsComplete())
                        {
                            this.mState = RESULT_STATE_NORMAL_MAIN;
                            this.m_MissionResults[0].ShowReward();
                            if (this.m_MissionResults[0].IsFirstTimeCompleted())
                            {
                                mUserState.MainMissionRewardGold = mMissionArray[0].GetRewardCash();
                                UpdateTotalMoneyRewardEffect(0,0);
                            }
                        }
                        else
                        {
                            this.mState = RESULT_STATE_ELIMINATE;
                            this.ShowReward(this.mState);
                        }
                        break;
                    case Mode.Survival:
                    case Mode.Boss:
                    case Mode.PRE_BOSS:
                        this.mState = RESULT_STATE_ELIMINATE;
                        this.ShowReward(this.mState);
                        break;
                    case Mode.BOSS_FINAL:
                        this.mState = RESULT_STATE_BOSS;
                        this.ShowReward(this.mState);
                        break;
                }
                break;
            // Sub-mission states reveal one sub-mission each through CheckMissionState, which in
            // BOSS_FINAL mode also moves the state to the boss reward.
            case RESULT_STATE_NORMAL_MAIN:
                this.CheckMissionState(1);
                break;
            case RESULT_STATE_NORMAL_SUB2:
                this.CheckMissionState(2);
                break;
            case RESULT_STATE_NORMAL_SUB3:
                this.CheckMissionState(3);
                break;
            case RESULT_STATE_NORMAL_SUB4:
                this.CheckMissionState(4);
                break;
            case RESULT_STATE_NORMAL_SUB5:
                if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL)
                {
                    this.mState = RESULT_STATE_BOSS;
                    this.ShowReward(this.mState);
                }
                else
                {
                    this.mState = RESULT_STATE_ELIMINATE;
                    this.ShowReward(this.mState);
                }
                break;
            case RESULT_STATE_BOSS:
                this.mState = RESULT_STATE_ELIMINATE;
                this.ShowReward(this.mState);
                break;
            case RESULT_STATE_ELIMINATE:
                this.mState = RESULT_STATE_PICKUP_COMBO;
                this.ShowReward(this.mState);
                break;
            case RESULT_STATE_PICKUP_COMBO:
                this.mState = RESULT_STATE_EQUIP;
                this.ShowReward(this.mState);
                break;
            case RESULT_STATE_EQUIP:
                this.mState = RESULT_STATE_FINAL;
                this.SetTotalReward();
                // The story dialog is skipped when TutorialManager.Trigger returns true for
                // FIRST_BOSS.
                if (this.mPlayer.State == Player.WIN_STATE && GameApp.GetInstance().GetGameMode().IsSingle() && !TutorialManager.GetInstance().Trigger(TutorialTriggerType.FIRST_BOSS))
                {
                    int selectedStageIndex = this.mUserState.GetSelectedStageIndex();
                    string key = (selectedStageIndex + 1).ToString() + "-" + this.mUserState.GetSelectedSubStageIndex().ToString();
                    List<UIDialogData> storySequence = UserStateUI.GetInstance().StoryDialogManager.LoadDialog(key);
                    GameUIManager.GetInstance().LoadStoryDialog(storySequence);
                    AudioManager.GetInstance().PlaySound(AudioName.MENU_MISSION_DIALOGUE);
                }
                break;
            // Same exit as from EQUIP but without the tutorial check, and it also makes the
            // buttons clickable.
            case RESULT_STATE_FRIEND:
                this.mState = RESULT_STATE_FINAL;
                this.SetTotalReward();
                if (this.mPlayer.State == Player.WIN_STATE && GameApp.GetInstance().GetGameMode().IsSingle())
                {
                    string key = (this.mUserState.GetSelectedStageIndex() + 1).ToString() + "-" + this.mUserState.GetSelectedSubStageIndex().ToString();
                    List<UIDialogData> storySequence = UserStateUI.GetInstance().StoryDialogManager.LoadDialog(key);
                    GameUIManager.GetInstance().LoadStoryDialog(storySequence);
                    AudioManager.GetInstance().PlaySound(AudioName.MENU_MISSION_DIALOGUE);
                }
                this.UnlockButtons();
                break;
            case RESULT_STATE_FINAL:
                break;
        }
    }
    /// <summary>
    /// Reveals mission id's reward if that mission is complete and has a result widget. Its rewards
    /// go to the page only on a first-time completion. In BOSS_FINAL mode it also jumps to
    /// RESULT_STATE_BOSS, shows the boss reward, reveals the pickup-combo label and adds the bonus
    /// cash to the page total.
    /// </summary>
    private void CheckMissionState(int id)
    {
        if (id < this.mMissionArray.Length && this.mMissionArray[id].IsComplete() && id < this.m_MissionResults.Length)
        {
            this.m_MissionResults[id].ShowReward();
            if (this.m_MissionResults[id].IsFirstTimeCompleted())
            {
                this.UpdateTotalMoneyRewardEffect(this.mMissionArray[id].GetRewardCash(), this.mMissionArray[id].GetRewardMithril());
            }
        }
        if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL)
        {
            this.mState = RESULT_STATE_BOSS;
            this.ShowReward(this.mState);
            this.PickupComboReward.gameObject.SetActive(true);
            this.UpdateTotalMoneyRewardEffect(this.mPlayer.GetBonusCash(), 0);
        }
    }

    /// <summary>
    /// Always adds gold to the page total, and positive gold refreshes the total label and restarts
    /// its pulse. Mithril is credited straight to the user, unless the mission mithril limit is
    /// reached, and only when gold is zero or less. For example, (50, 5) adds 50 gold and no
    /// mithril, while (0, 5) adds 5 mithril.
    /// </summary>
    private void UpdateTotalMoneyRewardEffect(int gold, int mithril)
    {
        mCurrentMoney += gold;
        if (gold > 0)
        {
            // The label includes main-mission gold, matching the total SetTotalReward shows.
            this.TotalRewardMoney.text = (mCurrentMoney + mUserState.MainMissionRewardGold).ToString();
            this.TotalRewardMoneyEffect.text = this.TotalRewardMoney.text;
            // Calling Reset before PlayForward restarts the alpha and scale tweens from the start
            // even if an earlier pulse is still playing.
            this.TotalRewardMoneyEffect.GetComponent<TweenAlpha>().Reset();
            this.TotalRewardMoneyEffect.GetComponent<TweenAlpha>().PlayForward();
            this.TotalRewardMoneyEffect.GetComponent<TweenScale>().Reset();
            this.TotalRewardMoneyEffect.GetComponent<TweenScale>().PlayForward();
        }
        else if (mithril > 0)
        {
            if (!mUserState.AnalysisManager.IsMissionMithrilLimited())
            {
                this.mUserState.AddMithril(mithril);
                stageInfo.mithrilCollect += mithril;
            }
            this.MoneyStatus.Refresh();
        }
    }

    /// <summary>
    /// Leaves the page. It restores normal time scale, records statistics and stage progress,
    /// credits main-mission rewards, saves, and loads the next menu scene. It may instead stop
    /// early after opening the rating prompt.
    /// </summary>
    public void Exit()
    {
        Time.timeScale = 1f;
        Lobby.GetInstance().IsMasterPlayer = false;
        // The count of plays since the rating was ignored grows only while it is non-negative. At
        // 10 or more, the review box opens and Exit returns here. A later Exit call on the same
        // page goes past this check because rateShowed is set.
        if (mUserState.GetPlayTimesAfterIgnoreRating() >= 0)
        {
            mUserState.AddPlayTimesAfterIgnoreRating();
        }
        if (mUserState.GetPlayTimesAfterIgnoreRating() >= 10 && !rateShowed)
        {
            rateShowed = true;
            UIMsgBox.instance.ShowReview(this);
            return;
        }
        // Single-player win: records the play and pass, runs the achievement check for the
        // difficulty, then advances the selected sub-stage and the unlocks.
        if (GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUIWin)
        {
            if (GameApp.GetInstance().GetGameMode().IsSingle())
            {
                CheckWinPackagePush();
                UserState userState = GameApp.GetInstance().GetUserState();
                int stageIndex = userState.GetSelectedStageIndex();
                if (stageIndex < Global.TOTAL_STAGE)
                {
                    int subStageId = userState.GetSelectedSubStageIndex();
                    EDifficultMode selectedDifficultMode = userState.GetSelectedDifficultMode();
                    // The BOSS_FINAL sub-stage is recorded under the boss sub-stage id.
                    if (subStageId == Global.BOSS_FINAL_SUB_STAGE_ID)
                    {
                        this.mUserState.Achievement.AddMissionPlayed(selectedDifficultMode, stageIndex, Global.BOSS_SUB_STAGE_ID, true);
                    }
                    else
                    {
                        this.mUserState.Achievement.AddMissionPlayed(selectedDifficultMode, stageIndex, subStageId, true);
                    }
                    stageInfo.playTime++;
                    stageInfo.passTime++;
                    mUserState.AnalysisManager.SetCurrentPlayRecord();

                    if (selectedDifficultMode == EDifficultMode.NORMAL)
                    {
                        this.mUserState.Achievement.CheckAchievement_Mission(stageIndex);
                    }
                    else if (selectedDifficultMode == EDifficultMode.HEROIC)
                    {
                        this.mUserState.Achievement.CheckAchievement_HeroMission(stageIndex);
                    }
                    // Moves to the next sub-stage. When the incremented id equals TOTAL_SUB_STAGE,
                    // it moves to sub-stage 1 of the next activated stage, or to the boss
                    // sub-stage if this was the last activated stage. A sub-stage one below
                    // TOTAL_SUB_STAGE on stage 1 becomes stage 2, sub-stage 1.
                    bool stageCompleted = false;
                    subStageId++;
                    if (subStageId == Global.TOTAL_SUB_STAGE)
                    {
                        int nextStage = (stageIndex + 1) % Global.TOTAL_ACTIVATED_STAGE;
                        Debug.Log("nextStage = " + nextStage);
                        if (stageIndex + 1 < Global.TOTAL_ACTIVATED_STAGE)
                        {
                            stageIndex++;
                            subStageId = 1;
                        }
                        else
                        {
                            subStageId = Global.BOSS_SUB_STAGE_ID;
                        }
                        stageCompleted = true;
                    }
                    // Unlocks only move forward: a higher stage replaces both ids, and the same
                    // stage can only raise the sub-stage.
                    if (stageIndex > userState.GetUnlockedStageId())
                    {
                        userState.SetUnlockedStageId((byte)stageIndex);
                        userState.SetUnlockedSubStageId((byte)subStageId);
                    }
                    else if (stageIndex == userState.GetUnlockedStageId() && subStageId > userState.GetUnlockedSubStageId())
                    {
                        userState.SetUnlockedSubStageId((byte)subStageId);
                    }
                    // When stageIndex minus one equals IRREGULAR_STAGE_ID after a finished stage,
                    // NORMAL restarts at stage 0, sub-stage 1 on HEROIC, and HEROIC stays on its
                    // stage at sub-stage 1. The unlocked difficulty and position follow only while
                    // NORMAL is still the unlocked difficulty.
                    if (stageIndex - 1 == Global.IRREGULAR_STAGE_ID)
                    {
                        if (stageCompleted)
                        {
                            if (selectedDifficultMode == EDifficultMode.NORMAL)
                            {
                                stageIndex = 0;
                                subStageId = 1;
                                selectedDifficultMode = EDifficultMode.HEROIC;
                            }
                            else if (selectedDifficultMode == EDifficultMode.HEROIC)
                            {
                                subStageId = 1;
                                selectedDifficultMode = EDifficultMode.HEROIC;
                            }
                            userState.SetSelectedDifficultMode(selectedDifficultMode);
                            if (userState.GetUnlockedDifficultMode() == EDifficultMode.NORMAL)
                            {
                                userState.SetUnlockedDifficultMode(selectedDifficultMode);
                                userState.SetUnlockedStageId((byte)stageIndex);
                                userState.SetUnlockedSubStageId((byte)subStageId);
                            }
                        }
                    }
                    // Stage and sub-stage ids are stored as bytes, hence the casts.
                    userState.SetSelectedStageIndex((byte)stageIndex);
                    userState.SetSelectedSubStageIndex((byte)subStageId);
                    userState.UnlockEquipsByLevel();
                }
            }
            else
            {
                // Non-single wins reset the selection to stage 0 and the survival sub-stage.
                UserState userState = GameApp.GetInstance().GetUserState();
                userState.SetSelectedStageIndex(0);
                userState.SetSelectedSubStageIndex((byte)Global.SURVIVAL_SUB_STAGE_ID);
            }
            this.mUserState.Achievement.AddWeaponWinWith();
        }
        else if (GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUILose)
        {
            // Losses record a failed play. A BOSS_FINAL sub-stage is recorded as, and also stored
            // back as, the boss sub-stage.
            if (GameApp.GetInstance().GetGameMode().IsSingle())
            {
                UserState userState2 = GameApp.GetInstance().GetUserState();
                int subStageIndex = userState2.GetSelectedSubStageIndex();
                int stageIndex = userState2.GetSelectedStageIndex();
                EDifficultMode selectedDifficultMode2 = userState2.GetSelectedDifficultMode();
                if (subStageIndex == Global.BOSS_FINAL_SUB_STAGE_ID)
                {
                    subStageIndex = Global.BOSS_SUB_STAGE_ID;
                    userState2.SetSelectedSubStageIndex((byte)Global.BOSS_SUB_STAGE_ID);
                }
                this.mUserState.Achievement.AddMissionPlayed(selectedDifficultMode2, stageIndex, subStageIndex, false);
                stageInfo.playTime++;
                mUserState.AnalysisManager.SetCurrentPlayRecord();
            }
            else
            {
                UserState userState3 = GameApp.GetInstance().GetUserState();
                userState3.SetSelectedStageIndex(0);
                userState3.SetSelectedSubStageIndex((byte)Global.SURVIVAL_SUB_STAGE_ID);
            }
        }
        this.mUserState.Achievement.AddWeaponUsed();
        this.mUserState.Achievement.SetInfiniteKillRecord();
        // In single play, main-mission gold is always credited, and its mithril only while under
        // the mission mithril limit. Both are then zeroed so they are not paid again.
        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            this.mUserState.AddCash(this.mUserState.MainMissionRewardGold);
            this.mUserState.Achievement.AddTotalCash(this.mUserState.MainMissionRewardGold);
            stageInfo.goldCollect += this.mUserState.MainMissionRewardGold;
            this.mUserState.MainMissionRewardGold = 0;
            if (!mUserState.AnalysisManager.IsMissionMithrilLimited())
            {
                this.mUserState.AddMithril(this.mUserState.MainMissionRewardMithril);
                stageInfo.mithrilCollect += this.mUserState.MainMissionRewardMithril;
            }
            this.mUserState.MainMissionRewardMithril = 0;
        }
        // Progress is saved before any scene load below.
        GameApp.GetInstance().Save();
        // A win by a player who is not registered online and has not watched the register tutorial
        // goes to MainMenu. Otherwise single play shows the after-mission tip and loads
        // ShopAndCustomize2, and other modes load MultiMenu.
        if (GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUIWin && !GameApp.GetInstance().GetUserState().GetOnlineRegisted() && !TutorialManager.GetInstance().GetTutorialWatched(TutorialTriggerType.REGISTER_TUTORIAL))
        {
            GameWorld.LoadLevel("MainMenu", ELevelType.MENU);
            return;
        }
        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            LoadingUIScript.mInstance.ShowAfterMissionTip(GameApp.GetInstance().GetGameWorld().State, mMissionArray[0].Type, false, mHasLevelUp);
            GameWorld.LoadLevel("ShopAndCustomize2", ELevelType.MENU);
            return;
        }
        else
        {
            LoadingUIScript.mInstance.ShowAfterMissionTip(GameApp.GetInstance().GetGameWorld().State, mMissionArray[0].Type, false, mHasLevelUp);
            GameWorld.LoadLevel("MultiMenu", ELevelType.MENU);
        }
    }

    /// <summary>
    /// Every click plays the OK sound first.
    /// </summary>
    private void OnClickButton(GameObject go)
    {
        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
        if (go == this.ContinueButton)
        {
            // Continue at the end of either sequence. The unlock page comes first. After a
            // single-player loss outside Survival, not self-exited and with no package push set,
            // the static loss counter may open the store prompt (event 27) instead of exiting.
            if (this.mState == RESULT_STATE_FINAL || this.mState == MISSION_STATE_7)
            {
                if (!this.ShowUnlockPage())
                {
                    bool popIsGoToStore = false;
                    if (GameApp.GetInstance().GetGameMode().IsSingle() && GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUILose && GameApp.GetInstance().GetGameMode().ModePlay != Mode.Survival && HUDBase.instance != null && HUDBase.instance is HUDManager && !(HUDBase.instance as HUDManager).IsSelfExit && !IsGoToRookiePackage && !IsGoToExpertPackage)
                    {
                        mMissionFailTimeDuringAppRun++;
                        Debug.Log(mMissionFailTimeDuringAppRun);
                        if (mMissionFailTimeDuringAppRun >= 3)
                        {
                            popIsGoToStore = true;
                            mMissionFailTimeDuringAppRun = 0;
                        }
                    }
                    if (popIsGoToStore)
                    {
                        string content = string.Empty;
                        // Unity's integer Random.Range(0, 2) returns 0 or 1, so each text is
                        // picked with equal chance.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            content = LocalizationManager.GetInstance().GetString("LOC_FAIL_STORE_1");
                        }
                        else
                        {
                            content = LocalizationManager.GetInstance().GetString("LOC_FAIL_STORE_2");
                        }
                        UIMsgBox.instance.ShowMessage(this, content, 2, MISSION_STATE_7);
                    }
                    else
                    {
                        this.Exit();
                    }
                }
                return;
            }
            // Before the end, Continue skips ahead one reward step in non-campaign modes. In
            // campaign mode it does nothing until state 27.
            if (GameApp.GetInstance().GetGameMode().ModePlay != Mode.CamPain)
            {
                this.SwitchState();
            }
            return;
        }
        else
        {
            // Try Again records a failed play in single mode. A BOSS_FINAL retry is turned into
            // the boss sub-stage in PRE_BOSS mode. It then reloads the selected level behind the
            // loading page.
            if (go == this.TryAgainButton)
            {
                UserState userState = GameApp.GetInstance().GetUserState();
                if (GameApp.GetInstance().GetGameMode().IsSingle())
                {
                    int subStageIndex = userState.GetSelectedSubStageIndex();
                    int stageIndex = userState.GetSelectedStageIndex();
                    EDifficultMode selectedDifficultMode = userState.GetSelectedDifficultMode();
                    if (subStageIndex == Global.BOSS_FINAL_SUB_STAGE_ID)
                    {
                        subStageIndex = Global.BOSS_SUB_STAGE_ID;
                        userState.SetSelectedSubStageIndex((byte)Global.BOSS_SUB_STAGE_ID);
                        GameApp.GetInstance().GetGameMode().ModePlay = Mode.PRE_BOSS;
                    }
                    this.mUserState.Achievement.AddMissionPlayed(selectedDifficultMode, stageIndex, subStageIndex, false);
                    stageInfo.playTime++;
                    mUserState.AnalysisManager.SetCurrentPlayRecord();
                }
                this.mUserState.Achievement.AddWeaponUsed();
                string levelName = GameApp.GetInstance().GetUserState().GetLevelConfig(userState.GetSelectedStageIndex(), userState.GetSelectedSubStageIndex()).levelName;
                MissionSelectUIScript.ShowLoadingPage(userState.GetSelectedDifficultMode(), userState.GetSelectedStageIndex(), userState.GetSelectedSubStageIndex());
                GameWorld.LoadLevel(levelName, ELevelType.GAME);
                return;
            }
            // Back hides this page and shows the coop result page again if one exists.
            if (go == this.BackButton)
            {
                if (CoopResultPageUI.mInstance != null)
                {
                    CoopResultPageUI.mInstance.gameObject.SetActive(true);
                }
                base.gameObject.SetActive(false);
                return;
            }

            #region facebook
            // Requires an internet connection. It captures a screenshot, then either starts a
            // login with a pending PVE score post or posts right away when the session is valid.
            if (go == this.FBButton)
            {
                if (GameApp.GetInstance().IsConnectedToInternet())
                {
                    Application.CaptureScreenshot("tempscreens.png");
                    if (!FacebookTools.isSessionValid())
                    {
                        ApplicationPauseManager.mInstance.IsPostingToFacebook = true;
                        ApplicationPauseManager.mInstance.currentType = ApplicationPauseManager.EPostingType.PVE_SCORE;
                        FacebookTools.CallFBLogin();
                        return;
                    }
                    ApplicationPauseManager.mInstance.StartCoroutine(ApplicationPauseManager.mInstance.postToFacebook(ApplicationPauseManager.EPostingType.PVE_SCORE));
                    return;
                }
            }
            #endregion

            // Needs a connection; it captures a screenshot and starts the PVE score post
            // coroutine.
            if (go == this.TTButton)
            {
                if (GameApp.GetInstance().IsConnectedToInternet())
                {
                    Application.CaptureScreenshot("tempscreens.png");
                    ApplicationPauseManager.mInstance.StartCoroutine(ApplicationPauseManager.mInstance.postToTwitter(ApplicationPauseManager.EPostingType.PVE_SCORE));
                }
            }
            return;
        }
    }

    /// <summary>
    /// Adds one star. Once the count reaches 5, the chest flag is set and stays set; with counts 4
    /// then 5, the second call sets it.
    /// </summary>
    public void CheckMissionStarComplete()
    {
        this.mStarCount++;
        bool allStarsCollected = true;
        if (this.mStarCount < 5)
        {
            allStarsCollected = false;
        }
        if (allStarsCollected)
        {
            this.m_FirstTimeChestOpen = true;
        }
    }

    /// <summary>
    /// Slides one reward panel from the next init position to the matching final position and adds
    /// its gold to the page total. The boss reward also credits boss mithril directly. Once every
    /// slot is used, the call returns without doing anything, including adding gold.
    /// </summary>
    private void ShowReward(int state)
    {
        if (this.mRewardShowIndex < this.RewardInitPosition.Length)
        {
            TweenTransform tweenTransform = null;
            int cash = 0;
            int rewardState = state;
            switch (rewardState)
            {
                case RESULT_STATE_BOSS:
                    tweenTransform = this.BossRewardObj;
                    cash = this.mPlayer.GetBossCash();
                    UpdateTotalMoneyRewardEffect(cash, 0);
                    mUserState.AddMithril(this.mPlayer.GetBossMithril());
                    stageInfo.mithrilCollect += this.mPlayer.GetBossMithril();
                    this.BossReward.text = cash.ToString();
                    break;
                case RESULT_STATE_ELIMINATE:
                    tweenTransform = this.KillRewardObj;
                    cash = this.mPlayer.GetMonsterCash();
                    UpdateTotalMoneyRewardEffect(cash, 0);
                    this.KillReward.text = cash.ToString();
                    break;
                case RESULT_STATE_PICKUP_COMBO:
                    tweenTransform = this.PickupComboRewardObj;
                    cash = this.mPlayer.GetPickupCash() + this.mPlayer.GetBonusCash();
                    UpdateTotalMoneyRewardEffect(cash, 0);
                    this.PickupComboReward.text = cash.ToString();
                    break;
                case RESULT_STATE_EQUIP:
                    tweenTransform = this.EquipRewardObj;
                    // The equip bonus is the sum of the four cash sources times the MONEY_BOOTH
                    // skill value, truncated to int. For example, a sum of 380 with a skill value
                    // of 0.1 gives 38.
                    cash = (int)((float)(this.mPlayer.GetBossCash() + this.mPlayer.GetMonsterCash() + this.mPlayer.GetPickupCash() + this.mPlayer.GetBonusCash()) * this.mPlayer.GetSkills().GetSkill(SkillsType.MONEY_BOOTH));
                    UpdateTotalMoneyRewardEffect(cash, 0);
                    this.EquipReward.text = cash.ToString();
                    break;
                case RESULT_STATE_FRIEND:
                    tweenTransform = this.FriendRewardObj;
                    UpdateTotalMoneyRewardEffect(0, 0);
                    this.FriendReward.text = "0";
                    break;
            }
            // The endpoints are set before Reset, so the replay starts from this reward's own
            // slot.
            if (tweenTransform != null)
            {
                tweenTransform.from = this.RewardInitPosition[this.mRewardShowIndex];
                tweenTransform.to = this.RewardFinalPosition[this.mRewardShowIndex];
                tweenTransform.enabled = true;
                tweenTransform.Reset();
                tweenTransform.PlayForward();
            }
            this.mRewardShowIndex++;
        }
    }

    /// <summary>
    /// Fires on a single-player win at the unlock limit: selected difficulty equal to the unlocked
    /// one, same stage, and sub-stage at or past the unlocked one. On the BOSS_FINAL sub-stage it
    /// opens the unlock list and returns true, so Continue does not exit yet. It runs before Exit
    /// advances the unlocks, so it compares against the old values.
    /// </summary>
    public bool ShowUnlockPage()
    {
        if (GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUIWin && GameApp.GetInstance().GetGameMode().IsSingle())
        {
            UserState userState = GameApp.GetInstance().GetUserState();
            if (userState.GetSelectedDifficultMode() == userState.GetUnlockedDifficultMode() && userState.GetSelectedStageIndex() == userState.GetUnlockedStageId(userState.GetSelectedDifficultMode()) && userState.GetSelectedSubStageIndex() >= userState.GetUnlockedSubStageId(userState.GetSelectedDifficultMode()))
            {
                int stageIndex = userState.GetSelectedStageIndex();
                if (stageIndex < Global.TOTAL_STAGE)
                {
                    int subStageIndex = userState.GetSelectedSubStageIndex();
                    if (subStageIndex == Global.BOSS_FINAL_SUB_STAGE_ID)
                    {
                        EDifficultMode selectedDifficultMode = userState.GetSelectedDifficultMode();
                        this.UnlockPage.OpenByStageClear(selectedDifficultMode, (byte)stageIndex, (byte)subStageIndex);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Handles message-box replies, keyed by the event id the box was opened with.
    /// </summary>
    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        switch (whichMsg.EventId)
        {
            // Event 6: Ok opens the app page chosen by AndroidConstant.version and resets the
            // ignore-rating count with false. Cancel resets it with true, and Never resets it with
            // false. Each reply closes the box.
            case 6:
                {
                    UserState userState = GameApp.GetInstance().GetUserState();
                    switch (buttonId)
                    {
                        case UIMsg.UIMsgButton.Ok:
                            {
                                switch (AndroidConstant.version)
                                {
                                    case AndroidConstant.Version.GooglePlay:
                                        AndroidPluginScript.ShowAppUrl(0);
                                        break;
                                    case AndroidConstant.Version.Kindle:
                                        AndroidPluginScript.ShowAppUrl(1);
                                        break;
                                }
                                userState.ResetPlayTimesAfterIgnoreRating(false);
                                UIMsgBox.instance.CloseMessage();
                                break;
                            }
                        case UIMsg.UIMsgButton.Cancel:
                            {
                                userState.ResetPlayTimesAfterIgnoreRating(true);
                                UIMsgBox.instance.CloseMessage();
                                break;
                            }
                        case UIMsg.UIMsgButton.Never:
                            {
                                userState.ResetPlayTimesAfterIgnoreRating(false);
                                UIMsgBox.instance.CloseMessage();
                                break;
                            }
                    }
                    break;
                }
            // Event 27, the repeated-loss store prompt: Ok sets IsGoToShop, and either answer
            // closes the box and exits.
            case MISSION_STATE_7:
                if (buttonId == UIMsg.UIMsgButton.Ok)
                {
                    IsGoToShop = true;
                }
                UIMsgBox.instance.CloseMessage();
                Exit();
                break;
            // Event 43, the control tips from UnlockButtons, only closes the box.
            case 43:
                UIMsgBox.instance.CloseMessage();
                break;
        }
    }

    /// <summary>
    /// Called on single-player wins from Exit. On NORMAL difficulty at the package push sub-stage,
    /// early stages offer the rookie pack if not bought, or else the expert pack. Later stages up
    /// to EXPERT_PACKAGE_PUSH_STAGE offer the expert pack. Each offer happens once, recorded
    /// through SetIsWinRookiePush or SetIsWinExpertPush, and needs the best avatar index within the
    /// pack's limit.
    /// </summary>
    private void CheckWinPackagePush()
    {
        if (mUserState.GetSelectedDifficultMode() == EDifficultMode.NORMAL && mUserState.GetSelectedSubStageIndex() == Global.PACKAGE_PUSH_SUB_STAGE)
        {
            if (mUserState.GetSelectedStageIndex() <= Global.ROOKIE_PACKAGE_PUSH_STAGE)
            {
                if (!mUserState.GetRookiePackBought())
                {
                    if (!mUserState.GetIsWinRookiePush() && mUserState.GetBestAvatarIndex() <= Global.ROOKIE_PACKAGE_AVATAR_INDEX)
                    {
                        IsGoToRookiePackage = true;
                        mUserState.SetIsWinRookiePush(true);
                    }
                }
                else if (!mUserState.GetExpertPackBought() && !mUserState.GetIsWinExpertPush() && mUserState.GetBestAvatarIndex() <= Global.EXPERT_PACKAGE_AVATAR_INDEX)
                {
                    IsGoToExpertPackage = true;
                    mUserState.SetIsWinExpertPush(true);
                }
            }
            else if (mUserState.GetSelectedStageIndex() <= Global.EXPERT_PACKAGE_PUSH_STAGE)
            {
                if (!mUserState.GetIsWinExpertPush() && !mUserState.GetExpertPackBought() && mUserState.GetBestAvatarIndex() <= Global.EXPERT_PACKAGE_AVATAR_INDEX)
                {
                    IsGoToExpertPackage = true;
                    mUserState.SetIsWinExpertPush(true);
                }
            }
        }
    }

    /// <summary>
    /// The same offers for losses. They need an internet connection, single play outside Survival,
    /// NORMAL difficulty and HUDManager.IsSelfExit false. Instead of once, a pack may be offered
    /// until its lose-push counter reaches the Global limit. Every true result increments that
    /// counter, so each call can count.
    /// </summary>
    private bool CheckLosePackagePush()
    {
        if (!GameApp.GetInstance().IsConnectedToInternet())
        {
            return false;
        }
        bool result = false;
        if (GameApp.GetInstance().GetGameMode().IsSingle() && GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUILose && GameApp.GetInstance().GetGameMode().ModePlay != Mode.Survival && mUserState.GetSelectedDifficultMode() == EDifficultMode.NORMAL && HUDBase.instance != null && HUDBase.instance is HUDManager && !(HUDBase.instance as HUDManager).IsSelfExit)
        {
            if (mUserState.GetSelectedStageIndex() <= Global.ROOKIE_PACKAGE_PUSH_STAGE)
            {
                if (!mUserState.GetRookiePackBought())
                {
                    if (mUserState.GetLoseRookiePushTimes() < Global.ROOKIE_PACKAGE_LOSE_PUSH_TIMES && mUserState.GetBestAvatarIndex() <= Global.ROOKIE_PACKAGE_AVATAR_INDEX)
                    {
                        IsGoToRookiePackage = true;
                        result = true;
                        mUserState.SetLoseRookiePushTimes(mUserState.GetLoseRookiePushTimes() + 1);
                    }
                }
                else if (!mUserState.GetExpertPackBought() && mUserState.GetLoseExpertPushTimes() < Global.EXPERT_PACKAGE_LOSE_PUSH_TIMES && mUserState.GetBestAvatarIndex() <= Global.EXPERT_PACKAGE_AVATAR_INDEX)
                {
                    IsGoToExpertPackage = true;
                    result = true;
                    mUserState.SetLoseExpertPushTimes(mUserState.GetLoseExpertPushTimes() + 1);
                }
            }
            else if (mUserState.GetSelectedStageIndex() <= Global.EXPERT_PACKAGE_PUSH_STAGE)
            {
                if (mUserState.GetLoseExpertPushTimes() < Global.EXPERT_PACKAGE_LOSE_PUSH_TIMES && !mUserState.GetExpertPackBought() && mUserState.GetBestAvatarIndex() <= Global.EXPERT_PACKAGE_AVATAR_INDEX)
                {
                    IsGoToExpertPackage = true;
                    result = true;
                    mUserState.SetLoseExpertPushTimes(mUserState.GetLoseExpertPushTimes() + 1);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Sets IsGoToTrialWeaponBuy when both trial ids are positive and clears it otherwise. The ids
    /// are read before ClearTrialWeapon is called.
    /// </summary>
    public void CheckTrialWeaponPush()
    {
        if (mUserState.GetTrialWeaponID() > 0 && mUserState.GetTrialWeaponBuyID() > 0)
        {
            IsGoToTrialWeaponBuy = true;
        }
        else
        {
            IsGoToTrialWeaponBuy = false;
        }
        mUserState.ClearTrialWeapon();
    }

    /// <summary>
    /// Makes Continue, Try Again and Back clickable. On a NORMAL, stage-0, non-BOSS_FINAL
    /// single-player loss with IsSelfExit false, it shows one tip. The controls tip appears if the
    /// input controller asks for it. Otherwise a second tip appears when the current mission is not
    /// a killing mission and the player has kills.
    /// </summary>
    public void UnlockButtons()
    {
        ContinueButton.collider.enabled = true;
        TryAgainButton.collider.enabled = true;
        BackButton.collider.enabled = true;
        if (GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() == EDifficultMode.NORMAL
            && GameApp.GetInstance().GetUserState().GetSelectedStageIndex() == 0
            && GameApp.GetInstance().GetUserState().GetSelectedSubStageIndex() != Global.BOSS_FINAL_SUB_STAGE_ID
            && GameApp.GetInstance().GetGameMode().IsSingle()
            && GameApp.GetInstance().GetGameWorld().State == GameState.GameOverUILose
            && HUDBase.instance != null && HUDBase.instance is HUDManager && !(HUDBase.instance as HUDManager).IsSelfExit)
        {
            if (GameApp.GetInstance().GetGameWorld().GetLocalPlayer().inputController.NeedShowContorlTip())
            {
                UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("TIPS_UPDATE11_2"), 1, 43);
            }
            else if (!MissionManager.GetInstance().IsCurrentMissionKillingEnemy() && GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Kills != 0)
            {
                UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("TIPS_UPDATE11_1"), 1, 43);
            }
        }
    }
}
