/*
 * A persistent singleton loading screen that shows a localized fixed tip and a word-wrapped random
 * tip over a black backdrop while cycling a row of spinner sprites. ShowAfterMissionTip picks the
 * fixed tip from an after-mission table, using per-row cooldowns and game conditions, and then
 * calls StartLoading. Update keeps the sprites moving. Once the level manager reports loading done
 * and the minimum wait has passed, Update fades the backdrop out and calls LoadingFinished.
 * LoadingFinished hides the screen and opens any pending intermission page flagged by static
 * fields in ResultPageUI and UnlockListPageScript, clearing those flags as it goes.
 */
using UnityEngine;

public class LoadingUIScript : MonoBehaviour
{
    public static LoadingUIScript mInstance = null;
    public UILabel Fixed_Tip = null;
    public UILabel Random_Tip = null;
    public UISprite BlackBack = null;
    public UISprite[] LoadingSprites = null;
    public GameObject EffectObject = null;

    private bool mIsLoading = false;
    private float mStartLoadingTime = 0.0f;
    /// <summary>
    /// The screen stays up at least this many seconds after StartLoading, even if the level
    /// finished loading sooner.
    /// </summary>
    private float mLeastWaitingTime = 2.0f;
    /// <summary>
    /// Alpha falls by deltaTime divided by this value each frame, so a full fade from 1 takes about
    /// 0.2 seconds.
    /// </summary>
    private float mFadeOutTime = 0.2f;

    /// <summary>
    /// Offset into UIConstant.LOADING_SPRITE_NAMES, bumped on every tick so the sprite row appears
    /// to move.
    /// </summary>
    private int mFirstLoadingSpriteIndex = 0;
    private float mLoadingSpriteUpdateTime = 0.0f;
    private float mLoadingSpriteUpdateInterval = 0.07f;

    /// <summary>
    /// Parallel arrays with one entry per row of the after-mission tip sheet.
    /// </summary>
    private string[] mAfterMissionConditions = null;
    private string[] mAfterMissionTips = null;
    private int[] mAfterMissionCoolDowns = null;
    /// <summary>
    /// Filled from the same column as the cooldowns, so every tip starts out eligible.
    /// </summary>
    private int[] mAfterMissionTipCounts = null;
    void Awake()
    {
        mInstance = this;
        mIsLoading = false;
        // The screen stays hidden until StartLoading and survives scene loads.
        gameObject.SetActive(false);
        DontDestroyOnLoad(gameObject);

        // Anything wider than 4:3 gets a wider fixed-tip label. For example, 1920x1080 gives 1.78
        // and a width of 1850, while 1024x768 is not greater than the threshold and gets 802.
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        if (aspectRatio > 1.3333334f)
            Fixed_Tip.width = Screen.width - 70;
        else
            Fixed_Tip.width = Screen.width - 222;

        InitAfterMissionTips();
    }

    /// <summary>
    /// This is a plain method, not Object.Destroy; OnDestroy calls it to clear the static instance.
    /// </summary>
    void Destroy()
    {
        mInstance = null;
    }

    void OnDestroy()
    {
        Destroy();
    }

    public void StartLoading(string fixedTip, string randomTip)
    {
        EffectObject.SetActive(true);
        Fixed_Tip.text = LocalizationManager.GetInstance().GetString(fixedTip);
        // The random tip is pre-wrapped against an estimated line width of 762.
        Random_Tip.text = GetWrapString(LocalizationManager.GetInstance().GetString(randomTip), 762, Random_Tip);
        mIsLoading = true;
        mStartLoadingTime = Time.time;
        BlackBack.alpha = 1.0f;

        mFirstLoadingSpriteIndex = 0;
        // The first frame is drawn immediately, and the index is then left at 1 for Update.
        SetLoadingSprites(mFirstLoadingSpriteIndex++);

        // The cursor stays hidden while loading and is shown again in LoadingFinished.
        VirtualCursorScript._HideCursor();
        gameObject.SetActive(true);
    }

    public void LoadingFinished()
    {
        Fixed_Tip.text = string.Empty;
        Random_Tip.text = string.Empty;
        mIsLoading = false;
        VirtualCursorScript._ShowCursor();
        gameObject.SetActive(false);
        // Routing happens only when an intermission instance exists; otherwise the navigation
        // flags stay set.
        if(InterMissionScript.GetInstance() != null)
        {
            // Package flags win over the shop flags and also clear them. Rookie calls
            // ShowPackagePush(false), and expert calls it with true.
            if(ResultPageUI.IsGoToRookiePackage || ResultPageUI.IsGoToExpertPackage)
            {
                if(ResultPageUI.IsGoToRookiePackage)
                    InterMissionScript.GetInstance().ShowPackagePush(false);
                else
                    InterMissionScript.GetInstance().ShowPackagePush(true);
                ResultPageUI.IsGoToShop = false;
                ResultPageUI.IsGoToIap = false;
                ResultPageUI.IsGoToRookiePackage = false;
                ResultPageUI.IsGoToExpertPackage = false;
            }
            else if(UnlockListPageScript.IsGoToCustomize || ResultPageUI.IsGoToShop)
            {
                InterMissionScript.GetInstance().ChangePage(InterMissionPageType.Shop);
                UnlockListPageScript.IsGoToCustomize = false;
                ResultPageUI.IsGoToShop = false;
                // The IAP flag is only acted on inside the shop branch. The suit-package flag is
                // set after the Nothing page opens and before the Package page opens.
                if(ResultPageUI.IsGoToIap)
                {
                    ResultPageUI.IsGoToIap = false;
                    if(IapScript.mInstance != null)
                    {
                        IapScript.mInstance.OpenPage(IapScript.IapType.Nothing);
                        IapScript.mInstance.IsGotoEquipmentSuitPackage = true;
                        IapScript.mInstance.OpenPage(IapScript.IapType.Package);
                    }
                }
            }
            else if(ResultPageUI.IsGoToTrialWeaponBuy)
            {
                InterMissionScript.GetInstance().ShowTrialWeaponBuy();
                ResultPageUI.IsGoToTrialWeaponBuy = false;
            }
        }
    }

    void Update()
    {
        // This runs every frame while the object is active and shifts the sprite row once per 0.07
        // seconds.
        if (Time.time - mLoadingSpriteUpdateTime >= mLoadingSpriteUpdateInterval)
            SetLoadingSprites(mFirstLoadingSpriteIndex++);

        // The fade begins only when all three hold: loading was started, the level manager is
        // done, and the minimum wait has elapsed.
        if (mIsLoading && GameApp.GetInstance().GetLevelManager().IsLoadingFinished() &&
            (Time.time - mStartLoadingTime >= mLeastWaitingTime))
        {
            if(EffectObject.activeSelf)
                EffectObject.SetActive(false);
            // For example, at 60 fps the alpha drops by about 0.083 per frame and reaches zero
            // after about 12 frames.
            BlackBack.alpha -= RealTime.deltaTime / mFadeOutTime;
            if(BlackBack.alpha <= 0.0f)
                LoadingFinished();
        }
    }

    void SetLoadingSprites(int firstIndex)
    {
        int index = 0;
        for (int i = 0; i < LoadingSprites.Length; ++i)
        {
            // Sprite i shows name firstIndex+i, wrapped around the name list. With 3 sprites, 8
            // names and firstIndex 7, the sprites show names 7, 0 and 1.
            index = (firstIndex + i) % UIConstant.LOADING_SPRITE_NAMES.Length;
            // A "loading_null" entry hides its sprite, leaving a gap in the row.
            if (UIConstant.LOADING_SPRITE_NAMES[index].Equals("loading_null"))
            {
                LoadingSprites[i].gameObject.SetActive(false);
            }
            else
            {
                LoadingSprites[i].gameObject.SetActive(true);
                LoadingSprites[i].spriteName = UIConstant.LOADING_SPRITE_NAMES[index];
                LoadingSprites[i].MakePixelPerfect();
            }
        }

        // This timestamp throttles the next shift in Update.
        mLoadingSpriteUpdateTime = Time.time;
    }

    public string GetRandomTip()
    {
        string tip = string.Empty;
        GameDataTable tipTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.TIP_LIST, DataSheetName.TIP_RANDOM);
        // The integer Range excludes its maximum, so the index lies between 0 and Count-1; column
        // 1 holds the tip key.
        int randomIndex = UnityEngine.Random.Range(0, tipTable.Count);
        tip = tipTable.GetString(randomIndex, 1);
        return tip;
    }

    private void InitAfterMissionTips()
    {
        GameDataTable tipTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.TIP_LIST, DataSheetName.TIP_AFTER);
        mAfterMissionConditions = new string[tipTable.Count];
        mAfterMissionTips = new string[tipTable.Count];
        mAfterMissionCoolDowns = new int[tipTable.Count];
        mAfterMissionTipCounts = new int[tipTable.Count];

        for(int i = 0; i < tipTable.Count; ++i)
        {
            mAfterMissionConditions[i] = tipTable.GetString(i, 0);
            mAfterMissionTips[i] = tipTable.GetString(i, 1);
            mAfterMissionCoolDowns[i] = tipTable.GetInt(i, 2);
            mAfterMissionTipCounts[i] = tipTable.GetInt(i, 2);
        }
    }

    /// <summary>
    /// Only the first row that has cooled down and passes every condition is shown. Every other
    /// row, including rows after the match, has its count incremented. Substring tests cover
    /// "Fail", "Boss", "Protect", "KillArea" and "TimerUp", while the Shop keys must match exactly.
    /// </summary>
    public void ShowAfterMissionTip(GameState gameState, MissionType missionType, bool isTimeUpFail, bool isLevelUp)
    {
        string tip = string.Empty;
        bool isFound = false;
        for(int i = 0; i < mAfterMissionConditions.Length; ++i)
        {
            bool show = false;
            bool check = true;
            if(mAfterMissionTipCounts[i] >= mAfterMissionCoolDowns[i] && !isFound)
            {
                if(mAfterMissionConditions[i].Contains("Fail") && gameState != GameState.GameOverUILose)
                    check = false;

                if(check)
                {
                    if(mAfterMissionConditions[i].Contains("Boss") && missionType != MissionType.BOSS && missionType != MissionType.PRE_BOSS)
                        check = false;
                    if(mAfterMissionConditions[i].Contains("Protect") && missionType != MissionType.PROTECTION && missionType != MissionType.PROTECTION_MOVE)
                        check = false;
                    if(mAfterMissionConditions[i].Contains("KillArea") && missionType != MissionType.KILL_ENEMIES_AREA)
                        check = false;
                }

                if(check)
                {
                    if(mAfterMissionConditions[i].Contains("TimerUp") && !isTimeUpFail)
                        check = false;
                    if(mAfterMissionConditions[i].Equals("Shop.Newgun") && GameApp.GetInstance().GetUserState().GetWeaponListForUnLock().Count <= 0)
                        check = false;
                    if(mAfterMissionConditions[i].Equals("Shop.NewgunUpgrade") && !GameApp.GetInstance().GetUserState().HaveWeaponToUpgrade())
                        check = false;
                    if(mAfterMissionConditions[i].Equals("Shop.NewMission"))
                    {
                        // NewMission is rejected while the unlocked difficulty mode is 0 or not
                        // all activated stages are unlocked.
                        if((int)GameApp.GetInstance().GetUserState().GetUnlockedDifficultMode() == 0 ||
                            GameApp.GetInstance().GetUserState().GetUnlockedStageId() < Global.TOTAL_ACTIVATED_STAGE)
                            check = false;
                    }
                    if(mAfterMissionConditions[i].Equals("Shop.NoNewMission"))
                    {
                        // NoNewMission is rejected only when HEROIC is unlocked and the last
                        // activated stage is reached.
                        if(GameApp.GetInstance().GetUserState().GetUnlockedDifficultMode() == EDifficultMode.HEROIC &&
                            GameApp.GetInstance().GetUserState().GetUnlockedStageId() == Global.TOTAL_ACTIVATED_STAGE)
                            check = false;
                    }
                }

                if(check)
                    show = true;
            }
            if(show)
            {
                tip = mAfterMissionTips[i];
                mAfterMissionTipCounts[i] = 0;
                isFound = true;
            }
            else
                ++mAfterMissionTipCounts[i];
        }

        // When no after-mission tip qualifies, the fixed label falls back to a random tip.
        if(!isFound)
        {
            tip = GetRandomTip();
        }

        // The random tip is rerolled until it differs from the fixed tip, so the two labels never
        // show the same key.
        string randomTip = GetRandomTip();
        while(randomTip.Equals(tip))
        {
            randomTip = GetRandomTip();
        }
        StartLoading(tip, randomTip);
    }

    public bool IsLoading()
    {
        return mIsLoading;
    }

    /// <summary>
    /// Each character's width is estimated as the full fontSize for Chinese, Korean and Japanese,
    /// and half of it otherwise. A newline is inserted once the running sum reaches the length. For
    /// example, at fontSize 24 in English each character counts 12, and the sum first reaches 762
    /// at index 63.
    /// </summary>
    string GetWrapString(string text, int length, UILabel label)
    {
        EUserLanguage lang = GameApp.GetInstance().GetUserState().GetUserLanguage();
        int width = 0;
        bool isAsiaLang = (lang == EUserLanguage.CHINESE_SIMPLIFIED ||
                           lang == EUserLanguage.CHINESE_TRADITIONAL ||
                           lang == EUserLanguage.KOREAN              ||
                           lang == EUserLanguage.JAPANESE             );
        if(isAsiaLang)
            width = label.fontSize;
        else
            width = label.fontSize / 2;

        int sum = 0;
        for(int i = 0; i < text.Length; i++)
        {
            sum += width;		
            if(sum >= length)
            {
                // For non-Asian text the break backs up to the nearest preceding space and the
                // newline goes in front of it. If no earlier space exists, the word is split.
                if(text[i] != ' ' && !isAsiaLang)
                {
                    while(text[i] != ' ' && text.Substring(0, i).Contains(" "))
                    {
                        i--;
                    }
                }
                text = text.Insert(i, "\n");
                // This skips past the inserted newline. The sum restarts at one width to count the
                // character the loop is about to step past.
                i += 1;
                sum = width;
            }
        }
        return text;
    }
}
