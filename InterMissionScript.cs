/*
 * Runs the between-missions menu scene: it shows the player's avatar holding its equipped weapon,
 * moves the camera and panels between the Shop, Mission and Custom pages, and starts tutorials,
 * menu music and the companion model. Awake builds the avatar on AvatarFrame through
 * CreateDefaultAvatar and ChangeAvatar, creates the customize panel, triggers one tutorial and
 * opens the Mission page. Each frame, Update picks one of three animation routines by weapon type.
 * These share idleAnimationName, lastMotionTime, mAnimTimeList and the show flags to cycle between
 * idle, show and fire clips. ChangePage runs the closing steps for the old page and then the
 * opening steps for the new one. OnDestroy clears the static instance and saves the customization.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 中間畫面UI控制類別
/// </summary>
public class InterMissionScript : MonoBehaviour, UIMsgListener
{   
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetInstance returns null before this scene's Awake
    /// and after the object is destroyed.
    /// </summary>
    static InterMissionScript mInstance;
    #region Interface
    public static InterMissionScript GetInstance()
    {
        return mInstance;
    }

    /// <summary>
    /// Page shown now. ChangePage compares the requested page with it, runs the closing branch for
    /// it, and assigns the new page only at the very end.
    /// </summary>
    public InterMissionPageType CurrentPage { get; set; }
    
    #endregion
    
    #region Unity Variables
    public Camera SceneCamera;                                  //場景攝影機

    public UICamera ShareUICamera;


    public Transform ShopCameraPosition;                        //商店點的攝影機位置
    public Transform MissionCameraPosition;                     //任務選擇點的攝影機位置
    public Transform CustomCameraPosition;                      //角色自訂化點的攝影機位置

    public GameObject AvatarPosition;                            //角色的座標 
    public GameObject ShopPosition;                             //商店UI的座標(會自己移動)
    public GameObject MissionPosition;                          //任務選擇UI的座標(會自己移動)

    public Transform ShopPositionInit;                          //商店UI開始位置
    public Transform MissionPositionInit;                       //任務選擇UI開始位置

    public Transform AvatarLookingMissionPosition;              //任務選擇點角色該有的面向角度
    public Transform AvatarLookingCustomPosition;               //角色自訂化點角色該有的面向角度
    public Transform AvatarLookingShopPosition;                 //商店點角色該有的面向角度
    public Transform AvatarShowBagPosition;                     //商店點角色打開道具的時候面相的角度
    /// <summary>
    /// Full tween time for camera moves to the Shop and Custom pages. Status panel and avatar frame
    /// tweens use half of it, and the Mission page reverses this (camera gets half, frame gets
    /// full). With 1.5 that is 1.5 s and 0.75 s.
    /// </summary>
    public float CameraRotateDuration = 1.5f;                   //鏡頭變化的時間

    public GameObject ShopButton;                               //商店按鈕
    public GameObject MissionButton;                            //任務選擇按鈕
    public GameObject CustomButton;                             //角色自訂化按鈕

    /// <summary>
    /// ChangePage swaps these sprites between the "_n" names when a page closes and the "_u" names
    /// when it opens.
    /// </summary>
    public UISprite ShopPageIcon;
    public UISprite ShopPageBackIcon;
    public UISprite MissionPageIcon;
    public UISprite MissionPageBackIcon;
    public UISprite CustomPageIcon;
    public UISprite CustomPageBackIcon;
    
    /// <summary>
    /// Parent of the built avatar model. Awake moves it to AvatarPosition, and page changes and
    /// ShowAvatarBag turn it with rotation tweens.
    /// </summary>
    public GameObject AvatarFrame;                               //主角目前所在的底座
    public CustomizePlayerStatus StatusObj;                     //角色狀態顯示
    /// <summary>
    /// The status panel tweens between this point and StatusPosition_Shop as the page switches
    /// between Custom and Shop.
    /// </summary>
    public Transform StatusPosition_Customize;                  //角色慾化點狀態顯示的位置

    public Transform StatusPosition_Shop;                       //商店點狀態顯示的位置

    public GameObject ExitButton;                               //退出按鈕
    /// <summary>
    /// Shown only on the Shop page, and only when the app status is ReadyForPurchase and ad
    /// initialization has finished.
    /// </summary>
    public GameObject FreeMithrilButton;                        //免費瑪哪按鈕

    /// <summary>
    /// ShopUI and MissionUI are instantiated the first time their page opens. CustomUI is
    /// instantiated in Awake, so ReturnCurrentEquip can read its target weapon before the Custom
    /// page is ever shown.
    /// </summary>
    protected ShopUIScript ShopUI;                              //商店UI控制類別
    protected MissionSelectUIScript MissionUI;                  //任務選擇UI控制類別
    protected CustomizeUIScript CustomUI;                       //角色自訂化UI控制類別

    

    #endregion

    #region Unity Methods

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        // Registered first so that objects created later in Awake can reach this script through
        // GetInstance.
        mInstance = this;
        // Loads the customization with arguments (true, 0); OnDestroy saves it with the same pair.
        GameApp.GetInstance().GetUserState().LoadCurrentCustomize(true, 0);

        // The menu forces single-player networking and this play mode before clearing the game
        // world.
        GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.Single;
        GameApp.GetInstance().GetGameMode().ModePlay = Mode.CamPain;
        GameApp.GetInstance().ClearGameWorld();

        // The frame is placed before the avatar is built, because ChangeAvatar parents the model
        // to the frame at local zero and SpawnSwVoidForUI reads the model's position.
        AvatarFrame.transform.position = AvatarPosition.transform.position;

        //重新產生角色
        CreateDefaultAvatar(false);

        //註冊UI
        if (CustomUI == null)
        {
            // Same prefab and spawn point (-5,-5,10) as the Custom branch of ChangePage, so that
            // branch only instantiates when this one has not.
            GameObject prefab = (GameObject)Resources.Load("UI/Menu/Bag/Prefab/CustomizeUI");
            GameObject tempObj = (GameObject)Instantiate(prefab, new Vector3(-5,-5,10), Quaternion.identity);
            CustomUI = tempObj.GetComponent<CustomizeUIScript>();
        }
        //開啟新手教學(商店部分)
        if (!TutorialManager.GetInstance().GetTutorialWatched(TutorialTriggerType.SHOP_TUTORIAL))
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.SHOP_TUTORIAL);
        else if (!TutorialManager.GetInstance().GetTutorialWatched(TutorialTriggerType.SUIT_SET_TUTORIAL))
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.SUIT_SET_TUTORIAL);
        else if (!TutorialManager.GetInstance().GetTutorialWatched(TutorialTriggerType.MISSION_TUTORIAL))
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.MISSION_TUTORIAL);
        else if (GameApp.GetInstance().GetUserState().GetSelectedStageIndex() == 0 &&
                GameApp.GetInstance().GetUserState().GetSelectedSubStageIndex() == Global.BOSS_SUB_STAGE_ID &&
                !TutorialManager.GetInstance().GetTutorialWatched(TutorialTriggerType.ENDLESS_TUTORIAL))
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.ENDLESS_TUTORIAL);
        else if (!TutorialManager.GetInstance().GetTutorialWatched(TutorialTriggerType.VOID_TUTORIAL))
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.VOID_TUTORIAL);
        else if (GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() == EDifficultMode.HEROIC)
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.HEROIC_MISSION);
        
        // The chain above triggers at most one tutorial per load: the first unwatched one among
        // shop, suit set and mission. Next is endless, but only when stage 0 with the boss
        // sub-stage is selected. Then void. The heroic tutorial is triggered on every load in
        // heroic difficulty once all earlier ones are watched, with no watched check of its own.
        CurrentPage = InterMissionPageType.PageCount;
        // CurrentPage was just set to PageCount, so this call skips the early return, runs no
        // page's closing branch, and opens the Mission page.
        ChangePage(InterMissionPageType.Mission);

        // All five buttons share one handler, which tells them apart by comparing the clicked
        // object by reference.
        UIEventListener.Get(ShopButton).onClick += OnClickButton;
        UIEventListener.Get(MissionButton).onClick += OnClickButton;
        UIEventListener.Get(CustomButton).onClick += OnClickButton;
        UIEventListener.Get(ExitButton).onClick += OnClickButton;
        UIEventListener.Get(FreeMithrilButton).onClick += OnClickButton;

        //创造并運行背景音樂
        GameObject menuMusicPrefab;
        // Looks up an existing music object by name first, so coming back to this scene does not
        // start a second track. A new one receives that name and is kept across scene loads.
        GameObject menuMusic = GameObject.Find(AudioName.MENU_MUSIC_NAME);
        if (menuMusic == null)
        {
            menuMusicPrefab = Resources.Load(AudioName.BGM_MENU_SINGLE) as GameObject;
            menuMusic = (GameObject)Instantiate(menuMusicPrefab, new Vector3(-0.5f, 1.0f, 0.0f), Quaternion.identity);//創建並實例化
            menuMusic.name = AudioName.MENU_MUSIC_NAME;
            DontDestroyOnLoad(menuMusic);
            menuMusic.AddComponent<MenuMusicScript>();//訪問并播放音樂
        }

        // Screens wider than 4:3 get a 60 degree field of view and others get 66. For example,
        // 1920x1080 gives 1.78, which is over 1.333, so 60. 1024x768 gives exactly 1.333, which is
        // not greater, so 66.
        float aspect = (float)Screen.width / (float)Screen.height;
        if (aspect > (4.0f / 3.0f))
            SceneCamera.fieldOfView = 60;
        else
            SceneCamera.fieldOfView = 66;


        // Must run after CreateDefaultAvatar, because the companion is spawned at mModel's
        // position.
        spawnMySwVoidInterMission();

        //處理套裝 同步目前身穿資料
        short[] myAvatar = GameApp.GetInstance().GetUserState().GetAvatar();
        // GetAvatar must return at most six entries, or this copy loop overruns the array. Slot 5
        // is then replaced with the gun id of the first battle weapon.
        short[] myNewAvatar = new short[6];
        for (int i = 0; i < myAvatar.Length; i++)
        {
            myNewAvatar[i] = myAvatar[i];
        }
        Weapon weapon = GameApp.GetInstance().GetUserState().GetBattleWeapons()[0];
        myNewAvatar[5] = (short)weapon.GetGunID();
        UserState userState = GameApp.GetInstance().GetUserState();
        userState.CheckPackagePushData();
        // Only slots 0 to 3 are written. The byte cast keeps the low eight bits, so an id of 300
        // would be stored as 44.
        userState.GetCurrentCustomize().mAvatarColorArray[0].mCurrentEquipID = (byte)myNewAvatar[0];
        userState.GetCurrentCustomize().mAvatarColorArray[1].mCurrentEquipID = (byte)myNewAvatar[1];
        userState.GetCurrentCustomize().mAvatarColorArray[2].mCurrentEquipID = (byte)myNewAvatar[2];
        userState.GetCurrentCustomize().mAvatarColorArray[3].mCurrentEquipID = (byte)myNewAvatar[3];
        UIAtlasManager.UpdateMatOutOfGame();//清dictionary
        userState.GetServerTime();
    }

    void Start()
    {
    }
    void OnDestroy()
    {
        // Runs when the scene is left (for example through the Exit button's level load). It
        // unloads the menu material, then saves the customization before the full GameApp save.
        mInstance = null;
        Resources.UnloadAsset(UIAtlasManager.Mat_OutOfGame);
        GameApp.GetInstance().GetUserState().SaveCurrentCustomize(true, 0);

        GameApp.GetInstance().Save();

    }

    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
        // Any weapon type other than BowSword and Sword, including a null weapon, goes to
        // UpdateAvatar.
        if(currentWeapon != null && currentWeapon.GetWeaponType() == WeaponType.BowSword){
            UpdateAvatarBowSword();
        }
        else if(currentWeapon != null && currentWeapon.GetWeaponType() == WeaponType.Sword){
            UpdateAvatarSword();
        }
        else{
            UpdateAvatar();
        }


        // The companion is ticked with the frame delta only while one is spawned.
        if (mSwVoid != null)
        {
            mSwVoid.Loop(Time.deltaTime);
        }
    }
    #endregion

    #region Update Avatar Methods
    /// <summary>
    /// 更新角色動態
    /// </summary>
    public void UpdateAvatar()
    {
        // Nothing is animated until ChangeAvatar has built a model.
        if (mModel == null)
            return;

        // mAnimTimeList holds the next fire time in the current clip at index 0 and the stop time
        // at index 1; a non-empty list needs both. Example: with [0.2, 1.0] and AttackFrequency
        // 0.3, fire plays at 0.2, 0.5 and 0.8. The next time would be 1.1, which exceeds 1.0, so
        // firing stops.
        if (mAnimTimeList.Count != 0 && 
            AnimationPlayed(idleAnimationName, mAnimTimeList[0]) &&
            (mAnimTimeList[0] <= mAnimTimeList[1]))
        {
            currentWeapon.CreateTrajectoryUI(mModel, mWeapon, mWeapon2);
            currentWeapon.PlayFireAnim();
            // 近戰武器的Rate of fire本來是0(無此限制),現在改成0.5
            if(currentWeapon.GetWeaponType() == WeaponType.Fist ||
               currentWeapon.GetWeaponType() == WeaponType.Myth370Fist ||
               currentWeapon.GetWeaponType() == WeaponType.QuadrupleFist ||
               currentWeapon.GetWeaponType() == WeaponType.RailGun){
                mAnimTimeList[0] += 0.5f;
            }
            else
                mAnimTimeList[0] += currentWeapon.AttackFrequency;
        }

        // Runs on every frame while the clip time is at or past index 1, putting the weapon back
        // to idle and stopping its UI sound.
        if (mAnimTimeList.Count != 0 &&
            AnimationPlayed(idleAnimationName, mAnimTimeList[1]))
        {
            currentWeapon.PlayIdleAnim();
            currentWeapon.StopSoundForUI(mModel);
        }

        // ChangeAvatar sets this flag. The first update after a rebuild reloads the idle time list
        // and cross-fades to the idle clip that ChangeAvatar selected.
        if (justCreateNewAvatar)
        {
            UpdateAnimation();
            justCreateNewAvatar = false;
        }

        // TwinRPG returns here and never enters the show or random clips below; it keeps only the
        // fire checks above and the clip ChangeAvatar started.
        if(currentWeapon != null && currentWeapon.GetWeaponType() == WeaponType.TwinRPG){
            return;
        }

        // With the weapon flag (set by ConfirmEquipAnimation(true)) the Show1 clip plays once. The
        // equip flag plays Show2 instead. Either waits until mWaitForShowWeaponTime has passed
        // since the last motion, and the flag is cleared when the clip starts.
        GameObject playerObj = mModel;
        //檢查有無裝備武器
        if (mReadyToShowWeapon)
        {
            //檢查是否閒置超過1秒
            if (Time.time - lastMotionTime > mWaitForShowWeaponTime)
            {
                //更換動作
                currentWeapon.PlayIdleAnim();
                idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Show1;
                lastMotionTime = Time.time;
                playerObj.animation[idleAnimationName].wrapMode = WrapMode.Once;
                mReadyToShowWeapon = false;
                // The show time list (type 1) is loaded only when the clip's state time is still
                // 0.
                if (playerObj.animation[idleAnimationName].time == 0)
                {
                    mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, 1);
                }
                playerObj.animation.CrossFade(idleAnimationName, 0.6f);
            }
        }
        else if(mReadyToShowEquip){
            if (Time.time - lastMotionTime > mWaitForShowWeaponTime)
            {
                //更換動作
                currentWeapon.PlayIdleAnim();
                idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Show2;
                lastMotionTime = Time.time;
                playerObj.animation[idleAnimationName].wrapMode = WrapMode.Once;
                mReadyToShowEquip = false;
                if (playerObj.animation[idleAnimationName].time == 0)
                {
                    // Type 2 matches the Show2 clip chosen just above.
                    mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, 2);
                }
                playerObj.animation.CrossFade(idleAnimationName, 0.6f);
            }

        }
        //檢查是否要播放其它閒置動作
        else if (Time.time - lastRandomAnimationTime > RandomAnimationTime &&
            Time.time - lastMotionTime > playerObj.animation[idleAnimationName].length &&
            CurrentPage != InterMissionPageType.Mission)
        {
            currentWeapon.PlayIdleAnim();
            
                string action = AnimationString.Show1;
                int actionType = 1;
                // Random.Range on ints returns 0 to 99, so 50 of the 100 values pick Show2 and the
                // rest keep Show1.
                if (Random.Range(0, 100) < 50)
                {
                    action = AnimationString.Show2;
                    actionType = 2;
                }

                idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + action;
                mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, actionType);
                playerObj.animation.CrossFade(idleAnimationName, 0.6f);
                lastRandomAnimationTime = Time.time;
                lastMotionTime = Time.time;
        }
        // Once the current clip's length has passed since the last motion, the avatar returns to
        // the idle clip and its type 0 time list. This check repeats every frame during idle,
        // because lastMotionTime is not updated here.
        if (Time.time - lastMotionTime > playerObj.animation[idleAnimationName].clip.length)
        {
            idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Idle;
            mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, 0);
            playerObj.animation.CrossFade(idleAnimationName, 0.2f);
        }
    }
    /// <summary>
    /// 更新角色動態
    /// </summary>
    public void UpdateAvatarSword()
    {
        if (mModel == null)
            return;

        // Same fire and stop checks as UpdateAvatar, but index 0 jumps by 10 s. That pushes it
        // past index 1 for any window shorter than 10 s, so fire plays once per clip. Example:
        // [0.3, 1.2] fires at 0.3, becomes 10.3, and stops.
        if (mAnimTimeList.Count != 0 &&
            AnimationPlayed(idleAnimationName, mAnimTimeList[0]) &&
            (mAnimTimeList[0] <= mAnimTimeList[1]))
        {
            currentWeapon.PlayFireAnim();
            mAnimTimeList[0] += 10.0f;
        }

        if (mAnimTimeList.Count != 0 &&
            AnimationPlayed(idleAnimationName, mAnimTimeList[1]))
        {
            currentWeapon.PlayIdleAnim();
            currentWeapon.StopSoundForUI(mModel);
        }

        if (justCreateNewAvatar)
        {
            UpdateAnimation();
            justCreateNewAvatar = false;
        }

        GameObject playerObj = mModel;
        //檢查有無裝備武器 or 武器有無更換
        if (mReadyToShowWeapon || mReadyToShowEquip)
        {
            //檢查是否閒置超過1秒
            if (Time.time - lastMotionTime > mWaitForShowWeaponTime)
            {
                //更換動作
                currentWeapon.PlayIdleAnim();
                idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Sword_Attack;
                lastMotionTime = Time.time;
                playerObj.animation[idleAnimationName].wrapMode = WrapMode.Once;
                mReadyToShowWeapon = false;
                mReadyToShowEquip = false;
                if (playerObj.animation[idleAnimationName].time == 0)
                {
                    mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, 1);
                }
                playerObj.animation.CrossFade(idleAnimationName, 0.6f);
            }
        }
        //檢查是否要播放其它閒置動作
        else if (Time.time - lastRandomAnimationTime > RandomAnimationTime &&
            Time.time - lastMotionTime > playerObj.animation[idleAnimationName].length &&
            CurrentPage != InterMissionPageType.Mission)
        {
            currentWeapon.PlayIdleAnim();

            string action = AnimationString.Sword_Attack;
            int actionType = 1;
            idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + action;
            mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, actionType);
            playerObj.animation.CrossFade(idleAnimationName, 0.6f);
            lastRandomAnimationTime = Time.time;
            lastMotionTime = Time.time;
        }
        if (Time.time - lastMotionTime > playerObj.animation[idleAnimationName].clip.length)
        {
            idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Idle;
            mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, 0);
            playerObj.animation.CrossFade(idleAnimationName, 0.2f);
        }
    }
    /// <summary>
    /// 更新角色動態
    /// </summary>
    public void UpdateAvatarBowSword()
    {
        if (mModel == null)
            return;

        // BowSword steps index 0 by AttackFrequency with no fixed melee step, and the stop check
        // below does not stop the UI sound.
        if (mAnimTimeList.Count != 0 &&
            AnimationPlayed(idleAnimationName, mAnimTimeList[0]) &&
            (mAnimTimeList[0] <= mAnimTimeList[1]))
        {
            currentWeapon.CreateTrajectoryUI(mModel, mWeapon, mWeapon2);
            currentWeapon.PlayFireAnim();
            mAnimTimeList[0] += currentWeapon.AttackFrequency;
        }

        if (mAnimTimeList.Count != 0 &&
            AnimationPlayed(idleAnimationName, mAnimTimeList[1]))
        {
            currentWeapon.PlayIdleAnim();
        }

        if (justCreateNewAvatar)
        {
            UpdateAnimation();
            justCreateNewAvatar = false;
        }

        // mBowSwordState runs through a cycle. 0 is freshly built; 1 is after Sword_Attack; 2 is
        // after Show1 with the helper animation shown and mWeapon hidden; 3 is after Sword_Attack
        // again; 4 is after the LaserBow Show2 clip with mWeapon2 hidden. From 4 (or 0) it goes
        // back to 1.
        GameObject playerObj = mModel;
        //檢查有無裝備武器 or 武器有無更換
        if (mReadyToShowWeapon || mReadyToShowEquip)
        {
            //檢查是否閒置超過1秒
            if (Time.time - lastMotionTime > mWaitForShowWeaponTime)
            {
                //更換動作
                idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Sword_Attack;
                // The flags start the cycle at state 1, with time list type 1 and a shorter 0.3 s
                // cross-fade.
                mBowSwordState = 1;
                lastMotionTime = Time.time;
                playerObj.animation[idleAnimationName].wrapMode = WrapMode.Once;
                mReadyToShowWeapon = false;
                mReadyToShowEquip = false;
                mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, 1);
                playerObj.animation.CrossFade(idleAnimationName, 0.3f);
            }
        }
        //檢查是否要播放其它閒置動作
        else {
            // The wait counts from lastMotionTime and is 4 s in states 1 and 3, and 8 s in states
            // 0, 2 and 4. Example: in state 1 a 2 s clip returns to idle after 2 s, and the next
            // step starts at 4 s.
            bool isReadyToPlayLaser = false;
            if(mBowSwordState == 1 || mBowSwordState == 3){
                isReadyToPlayLaser = Time.time - lastMotionTime > 4.0f;
            }
            else{
                isReadyToPlayLaser = Time.time - lastMotionTime > 8.0f;
            }
            // The current clip's full length must also have elapsed, so a step never cuts a show
            // clip short.
            if (isReadyToPlayLaser &&
            Time.time - lastMotionTime > playerObj.animation[idleAnimationName].clip.length)
            {
                // On the Mission page no clip or state changes, yet lastMotionTime still resets
                // below, so the wait starts over.
                if(CurrentPage != InterMissionPageType.Mission){
                    if(mBowSwordState == 1){//切換成射擊動畫
                        idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Show1;
                        mBowSwordState ++;
                        mBowSwordAnim.SetActive(true);
                        mBowSwordAnim.transform.localPosition = Vector3.zero;
                        mBowSwordAnim.animation.CrossFade(AnimationString.Show1, 0.0f);
                        mBowSwordAnim.animation[AnimationString.Show1].wrapMode = WrapMode.ClampForever;
                        mWeapon.SetActive(false);
                    }
                    else if(mBowSwordState == 2){//切換成雷射動畫
                        idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Sword_Attack;
                        mBowSwordState ++;
                    }
                    else if(mBowSwordState == 3){//切換成近身動畫
                        // This clip name uses the literal "_LaserBow_" part instead of the
                        // weapon's animation suffix.
                        idleAnimationName = AnimationString.Shop + "_LaserBow_" + AnimationString.Show2;
                        mBowSwordState = 4;
                        mBowSwordAnim.SetActive(true);
                        mBowSwordAnim.transform.localPosition = Vector3.zero;
                        mBowSwordAnim.animation.CrossFade(AnimationString.Show2, 0.0f);
                        mBowSwordAnim.animation[AnimationString.Show2].wrapMode = WrapMode.ClampForever;
                        mWeapon2.SetActive(false);
                    }
                    else if(mBowSwordState == 4 || mBowSwordState == 0){//切換成射擊動畫
                        idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Sword_Attack;
                        mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, 1);
                        mBowSwordState = 1;
                    }
                    playerObj.animation.CrossFade(idleAnimationName, 0.3f);
                }
                lastMotionTime = Time.time;
            }
        }

        // When a clip ends, states 2 and 4 also swap the visible weapon. State 2 switches to the
        // sword object with inner state ESword and calls UIShowTail; state 4 switches back to the
        // bow with EBow. Both then return to idle.
        if (Time.time - lastMotionTime > playerObj.animation[idleAnimationName].clip.length)
        {
            if(mBowSwordState == 2){
                BowSword weapon = currentWeapon as BowSword;
                weapon.SetInnerState(BowSword.EInnerState.ESword);
                    mWeapon.SetActive(false);
                    mBowSwordAnim.SetActive(false);
                    mWeapon2.SetActive(true);
                    weapon.UIShowTail();
            }
            else if(mBowSwordState == 4){
                BowSword weapon = currentWeapon as BowSword;
                weapon.SetInnerState(BowSword.EInnerState.EBow);
                    mWeapon2.SetActive(false);
                    mBowSwordAnim.SetActive(false);
                    mWeapon.SetActive(true);
            }
            idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Idle;
            mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, 0);
            playerObj.animation.CrossFade(idleAnimationName, 0.2f);
        }
    }

    /// <summary>
    /// 更新所顯示角色的動畫
    /// 用在換槍,裝備之後
    /// </summary>
    public void UpdateAnimation()
    {
        if (mModel == null)
            return;

        GameObject playerObj = mModel;

        // Reloads the idle (type 0) time list and cross-fades to whatever clip name is current;
        // ChangeAvatar leaves that name set to the idle clip.
        mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, 0);
        playerObj.animation.CrossFade(idleAnimationName, 0.2f);
    }

    /// <summary>
    /// 防止玩家亂更改武器
    /// </summary>
    /// <param name="isChangeWeapon"></param>
    public void ConfirmEquipAnimation(bool isChangeWeapon)
    {

        if (mModel == null)
            return;

        GameObject playerObj = mModel;
        // A BowSword starts its attack show at once: inner state EBow, bow object visible, suffix
        // + "_attack" clip, state 1. Other weapons only raise a flag, and their update routine
        // plays the show after about a second without motion.
        if(currentWeapon.GetWeaponType() == WeaponType.BowSword){
            BowSword weapon = currentWeapon as BowSword;
            weapon.SetInnerState(BowSword.EInnerState.EBow);
            mWeapon2.SetActive(false);
            mBowSwordAnim.SetActive(false);
            mWeapon.SetActive(true);
            idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_attack";
            mBowSwordState = 1;
            lastMotionTime = Time.time;
            mAnimTimeList = WeaponShowManager.GetInstance().GetTimeList(currentWeapon, 1);
            playerObj.animation.CrossFade(idleAnimationName, 0.3f);
        }
        else if(isChangeWeapon){
            mReadyToShowWeapon = true;
        }
        else{
            mReadyToShowEquip = true;
        }
    }
    /// <summary>
    /// 更換穿著物件
    /// </summary>
    /// <param name="avatar">角色穿著</param>
    public void ChangeAvatar(short[] avatar, bool isChangeWeapon)
    {
        // Weapon objects are reused only when the weapon is unchanged and one exists. They are
        // unparented first because destroying the model in ClearModels also destroys its children,
        // and their scale is reset to one.
        bool isCreateWeaponObj = isChangeWeapon || mWeapon == null;
        if (!isCreateWeaponObj)
        {
            if (mWeapon != null)
            {
                mWeapon.transform.parent = null;
                mWeapon.transform.localScale = Vector3.one;
            }
            if (mWeapon2 != null)
            {
                mWeapon2.transform.parent = null;
                mWeapon2.transform.localScale = Vector3.one;
            }
            if (mBowSwordAnim != null)
            {
                mBowSwordAnim.transform.parent = null;
                mBowSwordAnim.transform.localScale = Vector3.one;
            }
        }
        ClearModels();
        // Slot 4 selects the armor, and a FLY skill above zero sets enableFly. Slot 5 indexes the
        // user's weapon list to pick currentWeapon.
        Armor armor = GameApp.GetInstance().GetUserState().GetArmor(4, avatar[4]);

        enableFly = armor.GetSkill(SkillsType.FLY) > 0;

        currentWeapon = GameApp.GetInstance().GetUserState().GetWeapons()[avatar[5]];

        //更換角色
        GameObject playerObj = AvatarBuilder.GetInstance().CreateUIAvatar(avatar, true);

        // The same yaw is applied again as a local rotation once the model sits under AvatarFrame.
        playerObj.transform.rotation = Quaternion.Euler(m_Rotation);

        // A BowSword mounts its bow on the left-hand bone; its sword goes on the right-hand bone
        // further down.
        Transform weaponObj = playerObj.transform.Find(BoneName.Weapon);
        if(currentWeapon.GetWeaponType() == WeaponType.BowSword){
            weaponObj = playerObj.transform.Find(BoneName.WeaponL);
        }


        //更換武器
        if (isCreateWeaponObj)
        {
            // D2 pads the id to at least two digits, so weapon 7 loads prefix + "07" and weapon
            // 123 loads prefix + "123".
            string path = Global.WEAPON_PATH + "/"
            + Global.QUALITY_LEVEL_1 + "/"
            + Global.WEAPON_PREFIX + string.Format("{0:D2}", avatar[5]);
            Object prefab = Resources.Load(path);
            mWeapon = (GameObject)Object.Instantiate(prefab);
            mWeapon.AddComponent<MaterialChanger>();
            mWeapon.GetComponent<MaterialChanger>().SetMaterialInfo();
        }

        // Zero local position and rotation put the weapon exactly on the bone.
        mWeapon.transform.parent = weaponObj;

        mWeapon.transform.localPosition = Vector3.zero;
        mWeapon.transform.localRotation = Quaternion.identity;

        // Dual pistol types load the same prefab a second time for the left hand. When objects are
        // reused, the earlier mWeapon2 is re-mounted instead.
        if(currentWeapon.GetWeaponType() == WeaponType.DoublePistol ||
            currentWeapon.GetWeaponType() == WeaponType.ChargeDoublePistol){
            if (isCreateWeaponObj)
            {
                string path = Global.WEAPON_PATH + "/"
                + Global.QUALITY_LEVEL_1 + "/"
                + Global.WEAPON_PREFIX + string.Format("{0:D2}", avatar[5]);
                Object prefab = Resources.Load(path);
                mWeapon2 = (GameObject)Object.Instantiate(prefab);
                mWeapon2.AddComponent<MaterialChanger>();
                mWeapon2.GetComponent<MaterialChanger>().SetMaterialInfo();
            }
            Transform weaponObj2 = playerObj.transform.Find(BoneName.WeaponL);


            mWeapon2.transform.parent = weaponObj2;

            mWeapon2.transform.localPosition = Vector3.zero;
            mWeapon2.transform.localRotation = Quaternion.identity;

            currentWeapon.UIInit(mWeapon, mWeapon2);
        }
        else if(currentWeapon.GetWeaponType() == WeaponType.BowSword){
            // On first build a BowSword takes its helper animation object and its sword from Pool
            // and hides both. It starts the cycle at state 0 with inner state EBow and only the
            // bow visible.
            if (isCreateWeaponObj)
            {
                mBowSwordAnim = Pool.sAllocate("Character/TempWeapon/BowSwordAnim");
                mBowSwordAnim.SetActive(false);
                mWeapon2 = Pool.sAllocate(Global.WEAPON_PATH+"/"+Global.QUALITY_LEVEL_1+"/Sword");
                mWeapon2.SetActive(false);
                mBowSwordState = 0;
                BowSword weapon = currentWeapon as BowSword;
                weapon.SetInnerState(BowSword.EInnerState.EBow);
                mWeapon.SetActive(true);
                mWeapon2.SetActive(false);
                mBowSwordAnim.SetActive(false);
            }
            // The helper animation sits at the avatar root. The sword is mounted on the right-hand
            // bone and turned 270 degrees about X.
            mBowSwordAnim.transform.parent = playerObj.transform;
            mBowSwordAnim.transform.localPosition = Vector3.zero;

            Transform weaponObj2 = playerObj.transform.Find(BoneName.Weapon);

            mWeapon2.transform.parent = weaponObj2;

            mWeapon2.transform.localPosition = Vector3.zero;
            mWeapon2.transform.localRotation = Quaternion.Euler(270,0,0);

            currentWeapon.UIInit(mWeapon, mWeapon2);
        }
        else{
            // Single-weapon types receive null as the second object.
            currentWeapon.UIInit(mWeapon, null);
        }

        // Scale is set here and again after parenting, because assigning a Transform parent keeps
        // world scale, which would otherwise change the local scale under AvatarFrame.
        playerObj.transform.localScale = scale;

        SetGameObject(playerObj);

        // The idle clip loops and plays at once. justCreateNewAvatar makes the next Update load
        // its time list.
        idleAnimationName = AnimationString.Shop + "_" + currentWeapon.GetAnimationSuffix() + "_" + AnimationString.Idle;
        playerObj.animation[idleAnimationName].wrapMode = WrapMode.Loop;
        playerObj.animation.Play(idleAnimationName);
        SetModel(playerObj);
        // After SetModel stores the reference, parenting with zero local position and rotation
        // puts the model at the frame's origin, turned by m_Rotation.
        playerObj.transform.parent = AvatarFrame.transform;
        playerObj.transform.localPosition = Vector3.zero;
        playerObj.transform.localRotation = Quaternion.Euler(m_Rotation);
        playerObj.transform.localScale = scale;
        justCreateNewAvatar = true;
    }
    /// <summary>
    /// 清除穿著物件
    /// </summary>
    public void ClearModels()
    {
        // Does nothing on the first build, when no model exists. Otherwise it spawns a half-size
        // glow effect on the default layer at the old model's position, then destroys the model
        // with any children still attached.
        if (mModel != null)
        {
            //播放Effect
            GameObject go = EffectPool.GetInstance().GetEffectPool(EffectPoolType.SHOP_GLOW).CreateObject(mModel.transform.position, mModel.transform.forward, Quaternion.identity);
            go.transform.localScale = Vector3.one * 0.5f;
            NGUITools.SetLayer(go, PhysicsLayer.DEFAULT);

            Destroy(mModel);//先直接Destroy

            mModel = null;
        }
    }
    /// <summary>
    /// 設定顯示用玩家物件
    /// </summary>
    /// <param name="obj">玩家物件</param>
    public void SetModel(GameObject obj)
    {
        // Every update routine and AnimationPlayed read this reference.
        mModel = obj;
        mModel.transform.position = m_Pos;
    }
    /// <summary>
    /// 取得玩家模型
    /// </summary>
    /// <returns></returns>
    public GameObject GetModel()
    {
        return mModel;
    }

    #endregion

    #region Btn Methods
    public void AddMixingTransformAnimation(GameObject playerObj, string weaponSuffix)
    {
    }
    public void SetLowerBodyAnimation(GameObject playerObj, string weaponSuffix)
    {
        // The Animation indexer returns null for a clip the model lacks, so only clips that exist
        // are set to loop.
        if (playerObj.animation[AnimationString.Shop + "_" + weaponSuffix + "_" + AnimationString.Idle] != null)
        {
            playerObj.animation[AnimationString.Shop + "_" + weaponSuffix + "_" + AnimationString.Idle].wrapMode = WrapMode.Loop;
        }

    }
    /// <summary>
    /// Sets the idle clip to loop for each of these four suffixes that the model has.
    /// </summary>
    public void SetGameObject(GameObject playerObj)
    {
        SetLowerBodyAnimation(playerObj, "assault");
        SetLowerBodyAnimation(playerObj, "RPG");
        SetLowerBodyAnimation(playerObj, "shotgun");
        SetLowerBodyAnimation(playerObj, "fist");
    }
    /// <summary>
    /// 重新產生Avatar
    /// </summary>
    public void CreateDefaultAvatar(bool changeWeapon)
    {
        // Slot 5 uses the first battle weapon's gun id. Called from Awake with false, but mWeapon
        // is still null then, so ChangeAvatar creates the weapon objects anyway.
        short[] current_avatar = GameApp.GetInstance().GetUserState().GetAvatar();
        short[] new_avatar = new short[6];
        for (int i = 0; i < current_avatar.Length; i++)
        {
            new_avatar[i] = current_avatar[i];
        }
        Weapon weapon = GameApp.GetInstance().GetUserState().GetBattleWeapons()[0];
        new_avatar[5] = (short)weapon.GunID;

        ChangeAvatar(new_avatar, changeWeapon);
    }
    #endregion

    #region UI Methods

    /// <summary>
    /// 頁面切換
    /// </summary>
    /// <param name="page">頁面代號</param>
    public void ChangePage(InterMissionPageType page)
    {
        // Reselecting the current page does nothing, so the tweens and panel refreshes below do
        // not replay.
        if (page == CurrentPage)
        {
            return;
        }

        // Closing branch for the page being left. PageCount matches no case, so the first call
        // from Awake skips this part.
        switch (CurrentPage)
        {
            case InterMissionPageType.Shop:
                ShopPageIcon.spriteName = "shop_n";
                ShopPageBackIcon.spriteName = "btn04_n";

                // The tween endpoints are reassigned before PlayReverse, so the panel slides back
                // from ShopPosition to its start point.
                if (ShopUI != null)
                {
                    TweenPosition tween = ShopUI.GetComponent<TweenPosition>();
                    tween.from = ShopPositionInit.position;
                    tween.to = ShopPosition.transform.position;
                    tween.PlayReverse();
                }
				// Leaving the shop rebuilds the avatar from the stored avatar data with new weapon
				// objects, and resets the status and item lists to match.
				ReturnCurrentEquip();
                break;
            case InterMissionPageType.Mission:
                MissionPageIcon.spriteName = "quest_n";
                MissionPageBackIcon.spriteName = "btn04_n";

                if (MissionUI != null)
                {
                    TweenPosition tween = MissionUI.GetComponent<TweenPosition>();
                    tween.from = MissionPositionInit.position;
                    tween.to = MissionPosition.transform.position;
                    tween.PlayReverse();
                    MissionUI.SetMoneyStatusObjActive(false);
                }
                break;
            case InterMissionPageType.Custom:
                CustomPageIcon.spriteName = "player_n";
                CustomPageBackIcon.spriteName = "btn04_n";

                if (CustomUI != null)
                {
                    CustomUI.Hide();
                }
                break;
        }
        // Opening branch. Each page sets its icons, creates its panel if needed, tweens the
        // camera, status panel and avatar frame, and sets the free button.
        switch (page)
        {
            case InterMissionPageType.Shop:
                ShopPageIcon.spriteName = "shop_u";
                ShopPageBackIcon.spriteName = "btn04_u";

                // On later visits the existing shop list is redrawn for its current tag instead of
                // being instantiated again.
                if (ShopUI == null)
                {
                    GameObject prefab = (GameObject)Resources.Load("UI/Menu/Shop/Prefab/ShopUI");
                    GameObject tempObj = (GameObject)Instantiate(prefab, ShopPositionInit.position, ShopPositionInit.rotation);
                    ShopUI = tempObj.GetComponent<ShopUIScript>();
                }
                else
                {
                    ShopUI.ItemList.ShowEquips(ShopUI.CurrentEquipTag);
                }

                TweenTransform.Begin(SceneCamera.gameObject, CameraRotateDuration, SceneCamera.transform, ShopCameraPosition);

                StatusObj.gameObject.SetActive(true);
                TweenTransform.Begin(StatusObj.gameObject, CameraRotateDuration / 2f, StatusPosition_Customize, StatusPosition_Shop);
                // Tag 4 faces the avatar the way ShowAvatarBag does when the bag opens; other tags
                // use the shop facing.
                if(ShopUI!=null && ShopUI.CurrentEquipTag == 4)
                {
                    TweenRotation.Begin(AvatarFrame, CameraRotateDuration / 2f, AvatarShowBagPosition.localRotation);
                }
                else
                {
                    TweenRotation.Begin(AvatarFrame, CameraRotateDuration / 2f, AvatarLookingShopPosition.localRotation);
                }
                TweenPosition _tween = ShopUI.GetComponent<TweenPosition>();
                _tween.from = ShopPositionInit.position;
                _tween.to = ShopPosition.transform.position;
                _tween.PlayForward();
                FreeMithrilButton.SetActive(true);
                // Shown by default, then hidden unless purchases are ready and ads have finished
                // initializing.
                if (GameApp.GetInstance().AppStatus != AppStatusType.ReadyForPurchase || !GameApp.GetInstance().isAdInitFinished)
                {
                    FreeMithrilButton.SetActive(false);
                }

                //处理负重上限UI显示
                if (ShopUI != null && ShopUI.SuitState != null)
                {
                    ShopUI.SuitState.RefreshFromEquiped();
                }

                break;
            case InterMissionPageType.Mission:
                MissionPageIcon.spriteName = "quest_u";
                MissionPageBackIcon.spriteName = "btn04_u";

                // The mission panel is created once and then reused. This page hides the status
                // panel and uses the longer tween for the avatar frame.
                if (MissionUI == null)
                {
                    GameObject prefab = (GameObject)Resources.Load("UI/Menu/MissionUI/Prefab/MissionSelectUI");
                    GameObject tempObj = (GameObject)Instantiate(prefab, MissionPositionInit.position, MissionPositionInit.rotation);
                    MissionUI = tempObj.GetComponent<MissionSelectUIScript>();
                }
                
                TweenTransform.Begin(SceneCamera.gameObject, CameraRotateDuration/2f, SceneCamera.transform, MissionCameraPosition);
                
                StatusObj.gameObject.SetActive(false);
                TweenRotation.Begin(AvatarFrame, CameraRotateDuration, AvatarLookingMissionPosition.localRotation);
                
                TweenPosition tween = MissionUI.GetComponent<TweenPosition>();
                tween.from = MissionPositionInit.position;
                tween.to = MissionPosition.transform.position;
                tween.PlayForward();
                //Money
                MissionUI.SetMoneyStatusObjActive(true);
                FreeMithrilButton.SetActive(false);
                break;
            case InterMissionPageType.Custom:
                CustomPageIcon.spriteName = "player_u";
                CustomPageBackIcon.spriteName = "btn04_u";

                // CustomUI normally already exists from Awake, so this branch instantiates only if
                // that one is gone.
                if (CustomUI == null)
                {
                    GameObject prefab = (GameObject)Resources.Load("UI/Menu/Bag/Prefab/CustomizeUI");
                    GameObject tempObj = (GameObject)Instantiate(prefab, new Vector3(-5,-5,10), Quaternion.identity);
                    CustomUI = tempObj.GetComponent<CustomizeUIScript>();
                }
                TweenTransform.Begin(SceneCamera.gameObject, CameraRotateDuration, SceneCamera.transform, CustomCameraPosition);
                StatusObj.gameObject.SetActive(true);
                TweenTransform.Begin(StatusObj.gameObject, CameraRotateDuration / 2f, StatusPosition_Shop, StatusPosition_Customize);
                TweenRotation.Begin(AvatarFrame, CameraRotateDuration / 2f, AvatarLookingCustomPosition.localRotation);
                CustomUI.Show();
                //檢查武器升級資訊
                CustomUI.CheckWeaponUpgradePush();
                FreeMithrilButton.SetActive(false);
                break;
        }
        // Assigned last, so the closing branch above still saw the old page.
        CurrentPage = page;
    }
    /// <summary>
    /// 切換到任務界面，暫時保留
    /// </summary>
    public void ChangeToMissionPage()
    {
        ChangePage(InterMissionPageType.Mission);
    }
    /// <summary>
    /// 切換到商店界面，暫時保留
    /// </summary>
    public void ChangeToShopPage()
    {
        ChangePage(InterMissionPageType.Shop);
    }
    /// <summary>
    /// 按鈕點擊事件
    /// </summary>
    /// <param name="go">按鈕</param>
    void OnClickButton(GameObject go)
    {
        // Each page button plays the select sound and changes page. Mission and Custom also
        // trigger their tutorials after the change.
        if (go == ShopButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
            ChangePage(InterMissionPageType.Shop);
        }
        else if (go == MissionButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
            ChangePage(InterMissionPageType.Mission);
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.MISSION_TUTORIAL);
            // The review box is shown at most once per raised flag, because the flag is cleared
            // right away. Its buttons come back to OnMsgButtonClick on this object.
            if (GameApp.GetInstance().GetUserState().mReadyToShowRate)
            {
                UIMsgBox.instance.ShowReview(this);
                GameApp.GetInstance().GetUserState().mReadyToShowRate = false;
            }
        }
        else if (go == CustomButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
            ChangePage(InterMissionPageType.Custom);
            TutorialManager.GetInstance().Trigger(TutorialTriggerType.COSTUMIZE_TUTORIAL);
        }
        else if (go == ExitButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
            // Loading MainMenu destroys this object, which runs OnDestroy and its saves.
            Application.LoadLevel("MainMenu");
        }
        else if (go == FreeMithrilButton)
        {
            GameObject prefab = (GameObject)Resources.Load("UI/Menu/Ads/Prefab/AdsUI");
            GameObject tempObj = (GameObject)Instantiate(prefab);
        }
        
    }
    /// <summary>
    /// 打開或關閉道具欄時的背包動畫
    /// </summary>
    /// <param name="isShowBag">是否為打開</param>
    public void ShowAvatarBag(bool isShowBag)
    {
        // Closing the bag turns the frame back to the current page's facing; on the Mission page
        // it stays where it is.
        if (isShowBag)
        {
            TweenRotation.Begin(AvatarFrame, CameraRotateDuration / 2f, AvatarShowBagPosition.localRotation);
        }
        else
        {
            switch (CurrentPage)
            {
                case InterMissionPageType.Custom:
                    TweenRotation.Begin(AvatarFrame, CameraRotateDuration / 2f, AvatarLookingCustomPosition.localRotation);
                    break;
                case InterMissionPageType.Shop:
                    TweenRotation.Begin(AvatarFrame, CameraRotateDuration / 2f, AvatarLookingShopPosition.localRotation);
                    break;
            }
        }
    }
    /// <summary>
    /// 判斷玩家動畫是否已經播放
    /// </summary>
    /// <param name="name">播放名稱</param>
    /// <param name="second">秒數</param>
    /// <returns></returns>
    public bool AnimationPlayed(string name, float second)
    {
        // Needs mModel to be set. Returns false for a clip the model lacks; otherwise it compares
        // the clip's state time with the given second.
        if (mModel.animation[name] == null) return false;

        if (mModel.animation[name].time >= second)
        {
            return true;
        }
        return false;
    }
    public bool AnimationEntirePlayed(string name)
    {
        if (mModel.animation[name] == null) return false;
        // True once the clip's state time reaches its length.
        if (mModel.animation[name].time >= mModel.animation[name].length)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 回復到最新確認的狀態
    /// </summary>
    public void ReturnCurrentEquip()
    {
        // Rebuilds from the stored avatar. Slot 5 prefers the customize panel's nonzero target
        // weapon id and otherwise uses the first battle weapon.
        short[] current_avatar = GameApp.GetInstance().GetUserState().GetAvatar();
        short[] new_avatar = new short[6];
        for (int i = 0; i < current_avatar.Length; i++)
        {
            new_avatar[i] = current_avatar[i];
        }
        //重複上一輪武器
        if (CustomUI != null && CustomUI.GetTargetWeaponID() != 0)
        {
            new_avatar[5] = (short)CustomUI.GetTargetWeaponID();
        }
        else
        {
            Weapon weapon = GameApp.GetInstance().GetUserState().GetBattleWeapons()[0];
            new_avatar[5] = (short)weapon.GunID;
        }

        // true forces new weapon objects, and the same array is then pushed to the status panel
        // and to both item lists.
        ChangeAvatar(new_avatar, true);

        StatusObj.SetStatus(new_avatar, new_avatar);

        if(ShopUI != null){
            ShopUI.ItemList.ResetAvatar(new_avatar);
        }
        
        if(CustomUI != null){
            CustomUI.SelectItemPage.ResetAvatar(new_avatar);
        }

    }
    #endregion
    /// <summary>
    /// UI Message
    /// </summary>
    /// <param name="whichMsg"></param>
    /// <param name="buttonId"></param>

    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        // Only Review events are handled. Submit and Never reset the play count with false, Cancel
        // with true, and each choice closes the box.
        if (whichMsg.EventId == UIMsg.UIMsgEvent.Review)
        {
            UserState us = GameApp.GetInstance().GetUserState();
            if (buttonId == UIMsg.UIMsgButton.Submit)
            {
                us.ResetPlayTimesAfterIgnoreRating(false);
                UIMsgBox.instance.CloseMessage();
            }
            else if (buttonId == UIMsg.UIMsgButton.Cancel)
            {
                us.ResetPlayTimesAfterIgnoreRating(true);
                UIMsgBox.instance.CloseMessage();
            }
            else if (buttonId == UIMsg.UIMsgButton.Never)
            {
                us.ResetPlayTimesAfterIgnoreRating(false);
                UIMsgBox.instance.CloseMessage();
            }
        }
        
    }

    /// <summary>
    /// 設定元帥換在身上的狀態
    /// </summary>
    public void spawnMySwVoidInterMission()
    {
        UserState us = GameApp.GetInstance().GetUserState();
        SwVoidSavedata ssss = null;

        // An id of 0, or an id missing from swVoidList, leaves no save data, and any companion
        // already spawned is destroyed.
        if (us.SwVoidIdInUsing != 0)
        {
            if (us.swVoidList.ContainsKey(us.SwVoidIdInUsing))
            {
                ssss = us.swVoidList[us.SwVoidIdInUsing];
            }
        }
        else
        {
            ssss = null;
        }

        if (ssss != null)
        {
            SpawnSwVoidForUI(ssss);
        }
        else
        {
            if (mSwVoid != null)
            {
                mSwVoid.DestroyForUI();
                mSwVoid = null;
            }
        }
    }

    public void SpawnSwVoidForUI(SwVoidSavedata swVoidSavedata)
    {
         //產生元師類別
        
        SwVoid sw;
        //產生3D物件
        GameObject InGame_SwVoidObject = null;
        GameObject go;

        // Each type picks its class, a low or high level prefab through IsHighLevel, a spawn
        // rotation, and a light colour added on the child named by GetCenter. SPY has a single
        // prefab and no light. Unknown types load "_Test/SwVoid0" with the soldier class.
        ESwVoidType enumType = swVoidSavedata.GetType();

        switch (enumType)
        {
            case ESwVoidType.SOLDIER:
                sw = new SwVoidSoldier();
                if (!swVoidSavedata.IsHighLevel())
                {
                    go = Resources.Load("Character/SwVoid/L1/V1_Nirvana_01") as GameObject;
                }
                else
                {
                    go = Resources.Load("Character/SwVoid/L1/V1_Nirvana_02") as GameObject;
                }
                // The companion spawns at mModel's position, so the avatar must already be built.
                InGame_SwVoidObject = Instantiate(go, mModel.transform.position, Quaternion.Euler(270, 125, 0)) as GameObject;
                InGame_SwVoidObject.transform.FindChild(sw.GetCenter()).gameObject.AddComponent<Light>().color = new Color32(223, 255, 255, 255);
                break;

            case ESwVoidType.MEDIC:
                sw = new SwVoidMedic();
                if (!swVoidSavedata.IsHighLevel())
                {
                    go = Resources.Load("Character/SwVoid/L1/V3_Hygeio_01") as GameObject;
                }
                else
                {
                    go = Resources.Load("Character/SwVoid/L1/V3_Hygeio_02") as GameObject;
                }
                InGame_SwVoidObject = Instantiate(go, mModel.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
                InGame_SwVoidObject.transform.FindChild(sw.GetCenter()).gameObject.AddComponent<Light>().color = new Color32(135, 255, 0, 255);
                break;

            case ESwVoidType.SPY:
                sw = new SwVoidSpy();
                go = Resources.Load("Character/SwVoid/L1/V1_NirvanaSpy") as GameObject;
                InGame_SwVoidObject = Instantiate(go, mModel.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
                break;

            case ESwVoidType.SCOUT:
                sw = new SwVoidScout();
                if (!swVoidSavedata.IsHighLevel())
                {
                    go = Resources.Load("Character/SwVoid/L1/V2_Twilight_01") as GameObject;
                }
                else
                {
                    go = Resources.Load("Character/SwVoid/L1/V2_Twilight_02") as GameObject;
                }
                InGame_SwVoidObject = Instantiate(go, mModel.transform.position, Quaternion.Euler(0, 180, 0)) as GameObject;
                InGame_SwVoidObject.transform.FindChild(sw.GetCenter()).gameObject.AddComponent<Light>().color = new Color32(0, 65, 255, 255);
                break;

            case ESwVoidType.HEAVY:
                sw = new SwVoidHeavy();
                if (!swVoidSavedata.IsHighLevel())
                {
                    go = Resources.Load("Character/SwVoid/L1/V5_Catalyst_01") as GameObject;
                }
                else
                {
                    go = Resources.Load("Character/SwVoid/L1/V5_Catalyst_02") as GameObject;
                }
                InGame_SwVoidObject = Instantiate(go, mModel.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
                InGame_SwVoidObject.transform.FindChild(sw.GetCenter()).gameObject.AddComponent<Light>().color = new Color32(244, 24, 248, 255);
                break;

            case ESwVoidType.DEMOMAN:
                sw = new SwVoidDemoman();
                if (!swVoidSavedata.IsHighLevel())
                {
                    go = Resources.Load("Character/SwVoid/L1/V4_Collapsar_01") as GameObject;
                }
                else
                {
                    go = Resources.Load("Character/SwVoid/L1/V4_Collapsar_02") as GameObject;
                }
                InGame_SwVoidObject = Instantiate(go, mModel.transform.position, Quaternion.Euler(0, 300, 0)) as GameObject;
                InGame_SwVoidObject.transform.FindChild(sw.GetCenter()).gameObject.AddComponent<Light>().color = new Color32(167, 0, 0, 255);
                break;

            default:
                sw = new SwVoidSoldier();
                go = Resources.Load("_Test/SwVoid0") as GameObject;
                InGame_SwVoidObject = Instantiate(go, mModel.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
                break;
        }

        // Half scale for every type.
        InGame_SwVoidObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        //設定初始化
        if (mSwVoid != null)
        {
            mSwVoid.DestroyForUI();
        }
        mSwVoid = sw;
        sw.SetSavedata(swVoidSavedata);
        sw.InitForUI(InGame_SwVoidObject);
    }

    public SwVoid mSwVoid;
    /// <summary>
    /// Rebuilds the avatar from stored data and refreshes the customize panel when one exists.
    /// </summary>
    public void RefreshAfterIap()
    {
        ReturnCurrentEquip();
        if (CustomUI != null)
        {
            CustomUI.Refresh();
        }
    }

    public void ShowPackagePush(bool isExpert)
    {
        GameObject prefab = (GameObject)Resources.Load("UI/Menu/IAP/Prefab/PackagePushUI");
        GameObject tempObj = (GameObject)Instantiate(prefab);
        // Init runs only when the package panel's static instance is set once the prefab has been
        // instantiated.
        if(PackagePushScript.mInstance!=null)
            PackagePushScript.mInstance.Init(isExpert);
    }

    public void ShowTrialWeaponBuy()
    {
        GameObject prefab = (GameObject)Resources.Load("UI/Menu/IAP/Prefab/WeaponTrialPushBuy");
        GameObject tempObj = (GameObject)Instantiate(prefab);
    }
    //////////////////////////////////////////////////////////////
    private GameObject mModel;
    /// <summary>
    /// Main weapon object; for a BowSword it is the bow.
    /// </summary>
    private GameObject mWeapon;
    /// <summary>
    /// Second weapon object: the left pistol for dual pistols, or the sword for a BowSword.
    /// </summary>
    private GameObject mWeapon2;

    protected Vector3 scale = Vector3.one;
    /// <summary>
    /// Yaw of 128 degrees given to the avatar in ChangeAvatar.
    /// </summary>
    protected Vector3 m_Rotation = new Vector3(0, 128, 0);
    protected bool enableFly;

    /// <summary>
    /// Name of the clip playing now (idle, show or attack); it is shared by the update routines,
    /// UpdateAnimation and the fire checks.
    /// </summary>
    protected string idleAnimationName;
    /// <summary>
    /// Holds the next fire time at index 0 and the stop time at index 1 for the current clip,
    /// reloaded from WeaponShowManager on each clip change.
    /// </summary>
    private List<float> mAnimTimeList = new List<float>();
    /// <summary>
    /// Minimum gap in seconds between random show clips in UpdateAvatar and UpdateAvatarSword.
    /// </summary>
    float RandomAnimationTime = 10.0f; //10秒會出現動作
    protected float lastRandomAnimationTime;
    protected bool justCreateNewAvatar;

    protected Weapon currentWeapon;

    /// <summary>
    /// Time the last show or attack clip started; waits and clip-end checks count from it.
    /// </summary>
    protected float lastMotionTime;
    protected Vector3 m_Pos;

    /// <summary>
    /// Set by ConfirmEquipAnimation and cleared when the update routine starts the matching show
    /// clip.
    /// </summary>
    private bool mReadyToShowWeapon;
    private bool mReadyToShowEquip;
    /// <summary>
    /// Idle time in seconds required before a flagged show clip starts.
    /// </summary>
    private float mWaitForShowWeaponTime = 1.0f;
    /// <summary>
    /// Helper object whose Show1 and Show2 clips play during BowSword states 2 and 4.
    /// </summary>
    private GameObject mBowSwordAnim;
    /// <summary>
    /// Step of the BowSword show cycle, from 0 to 4, used only by UpdateAvatarBowSword,
    /// ConfirmEquipAnimation and ChangeAvatar.
    /// </summary>
    private int mBowSwordState;
}
