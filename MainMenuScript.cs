/*
 * Runs the main menu scene: it prepares the shared singletons, UI prefabs and menu music, shows
 * the player's avatar, and reacts to the menu buttons. Clicking the campaign or multiplayer door
 * sets a flag and records the click time, and Update then plays the door and light sequence after
 * a short delay. Campaign loads its level directly; multiplayer starts an account login, and the
 * later steps arrive through public callbacks such as ConnectToGameServer, UploadDataLogic and
 * OnUploadDataComplete. A login timer shared by these steps lets Update show a failure message if
 * the server takes too long. Message box button presses come back to OnMsgButtonClick, which picks
 * its reaction by the box's EventId.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Implements UIMsgListener, so any message box shown with this script as its owner sends its
/// button presses to OnMsgButtonClick.
/// </summary>
public class MainMenuScript : MonoBehaviour,UIMsgListener
{
    /// <summary>
    /// Pairs a png path with its creation time in ticks, so RemovePhoto can sort screenshots from
    /// oldest to newest.
    /// </summary>
    public struct PhotoInfo
    {
        public string fileName;
        public long time;
    }
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so between scenes it is null.
	/// </summary>
	public static MainMenuScript mInstance;
	
	public Material AtlasMaterial;
	public Material AtlasMaterial_Runtime;
	
	public GameObject AvatarPosition;
	public GameObject CampaignCollision;
	public GameObject MultiplayCollision;
	public GameObject GameCenterCollision;
	public GameObject CreditsCollision;
	public GameObject OptionCollision;
	public GameObject SwitchCollision;
	
	public float[] CampaignLightsIntensity;
	public Light[] CampaignLightsFront;
	public Light[] CampaignLightsUp;
	/// <summary>
	/// Read with CampaignLightsUp's indices in OpenCampaign, so it needs at least as many entries
	/// as CampaignLightsUp.
	/// </summary>
	public Light[] CampaignLightsDown;
	
	public float[] MultiLightsIntensity;
	public Light[] MultiLightsFront;
	public Light[] MultiLightsUp;
	/// <summary>
	/// Read with MultiLightsUp's indices in OpenMulti and CloseMulti, so it needs at least as many
	/// entries as MultiLightsUp.
	/// </summary>
	public Light[] MultiLightsDown;
	
	public GameObject LeftAnimationObject;
	public GameObject RightAnimationObject;
	
	public AnimationClip LeftDoorAnimation;
	public AnimationClip RightDoorAnimation;
	
	public GameObject EffectRoot;
	public NetworkManager networkMgr;
	
	/// <summary>
	/// Set true by CorrectLogin. While true, Update drives TimeManager.Loop each frame, and it
	/// drops back to false once the network manager or its connection is gone.
	/// </summary>
	public bool bConnection { get; set; }
	/// <summary>
	/// Result of GameApp.Load; any nonzero value makes InitUserState reinitialise the user state.
	/// </summary>
	public byte loadResult { get; set; }
	public bool bIsRegist { get; set; }
	public bool bNeedResetFriendTime { get; set; }
	public bool bSendDownloadData { get; set; }
	public bool bCanUploadData { get; set; }
	public GameObject OptionButton { get { return OptionCollision; } }
	/// <summary>
	/// Seconds between a door click and the start of the light and door animation. For a click at
	/// 10.0 s, the doors open on the first frame after 10.83 s.
	/// </summary>
	private float mWaitToLoadDelay = 0.83f;
	/// <summary>
	/// Extra seconds after the delay before the campaign level loads. With the 0.83 s delay, a
	/// click at 10.0 s loads the level after 12.83 s.
	/// </summary>
	private float mWaitToLoadTime = 2.0f;//second
	private string mLoadLevelName = string.Empty;
	/// <summary>
	/// Time.time at which the game server login began; Update compares it with
	/// Global.MAX_LOGIN_WAITING_TIME to detect a timeout.
	/// </summary>
	private float mStartConnectToGameServerTime = 0f;
	private float mClickTime = 0;
	/// <summary>
	/// While either click flag is true, ClickGameObject ignores every button, so only one door
	/// sequence runs at a time.
	/// </summary>
	private bool mCampaignClicked = false;
	private bool mMultiplayClicked = false;
	/// <summary>
	/// Shared by the campaign and multiplayer sequences so that the opening step runs only once per
	/// click; OnLoginFail clears it.
	/// </summary>
	private bool mDelayPassed = false;
	private bool mStartConnectToGameServer = false;
	
	/// <summary>
	/// The avatar currently on display. ChangeAvatar replaces it, and ClearModels destroys it.
	/// </summary>
	private GameObject mModel;
	
	protected bool enableFly = false;
	
	/// <summary>
	/// A save record received from the server. UploadDataLogic compares its save number with the
	/// local one before uploading.
	/// </summary>
	private IRecordset mRecordFromServer = null;
	
	/// <summary>
	/// Static, so it keeps its value across scene loads. When true, Start opens the options screen
	/// and triggers the register tutorial.
	/// </summary>
	public static bool mNeedToTurnRegister = false;
	
	private GameObject Achievement = null;
	
	/// <summary>
	/// Created when the achievement button is pressed. Once it is ready, Update pauses it and shows
	/// the hidden achievement UI.
	/// </summary>
	private Timer AchievementLoadTimer = null;
	
	/// <summary>
	/// Registers the instance and forces single-player network mode before wiring every menu
	/// collider's click to ClickGameObject.
	/// </summary>
	private void Awake()
	{
        mInstance = this;
		
		GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.Single;
		
		UIEventListener.Get(CampaignCollision).onClick += ClickGameObject;
		UIEventListener.Get(MultiplayCollision).onClick += ClickGameObject;
		
		UIEventListener.Get(CreditsCollision).onClick += ClickGameObject;
		UIEventListener.Get(GameCenterCollision).onClick += ClickGameObject;
		UIEventListener.Get(OptionCollision).onClick += ClickGameObject;
		UIEventListener.Get(SwitchCollision).onClick += ClickGameObject;

        // Removes a placeholder model left under the avatar anchor. Unparenting it first takes it
        // out of the hierarchy at once, because Destroy only takes effect at the end of the frame.
        if (AvatarPosition.transform.childCount > 0)
        {
            GameObject trashMeat = AvatarPosition.transform.GetChild(0).gameObject;
            trashMeat.transform.parent = null;
            Destroy(trashMeat);
        }
	}
    
    /// <summary>
    /// Closes any open message and saves the game before the scene unloads.
    /// </summary>
    void OnDestroy()
    {
        UIMsgBox.instance.CloseMessage();
        mInstance = null;
        GameApp.GetInstance().Save();
    }
    
	/// <summary>
	/// The order matters here: user state must be loaded before the language is read from it and
	/// before achievements run LateInit, and the mission manager initialises after both.
	/// </summary>
	private void Start () 
	{
        GameApp.GetInstance().CreateGameAppScript();
		bConnection = false;
		loadResult = 0;
        
        GameDataManager.GetInstance().Init();
        
        // init TimerManager
        TimeManager.GetInstance().Init();
        // infinite repeat
        TimeManager.GetInstance().setMaxLoopTimes(-1);
        TimeManager.GetInstance().setPeriod(3.0f);
        
		// The menu music object is kept across scenes, so it is created only when no object with
		// that name exists yet.
		GameObject bgmSrc = GameObject.Find(AudioName.MENU_MUSIC_NAME);
		if (bgmSrc == null)
		{
			GameObject giMusic = Resources.Load(AudioName.BGM_MENU_SINGLE) as GameObject;
			bgmSrc = Instantiate(giMusic,Vector3.zero,Quaternion.identity) as GameObject;
			bgmSrc.name = AudioName.MENU_MUSIC_NAME;
			DontDestroyOnLoad(bgmSrc);
			bgmSrc.AddComponent<MenuMusicScript>();
		}
		
        // Loads or initialises the save only once, because InitUserState returns early when the
        // state is already marked as initialised.
        InitUserState();
        
		InitLanguage();
        
        GameApp.GetInstance().GetUserState().Achievement.LateInit();
		
		MissionManager.GetInstance().Init();
		mCampaignClicked = false;
		mMultiplayClicked = false;
        
        CreateDefaultAvatar();
        
		// The message box and loading UI are singletons and are created from prefabs only if no
		// instance exists yet.
		if (UIMsgBox.instance == null)
		{
			GameObject msgUIPrefab = Resources.Load("UI/Common/MessageBox/Prefab/MsgUI") as GameObject;
			Instantiate(msgUIPrefab, new Vector3(0f,-1500f,0f), Quaternion.identity);
		}
        
		if (LoadingUIScript.mInstance == null)
		{
			GameObject loadingUIPrefab = Resources.Load("UI/Common/LoadingUI/Prefab/LoadingUI") as GameObject;
			Instantiate(loadingUIPrefab, new Vector3(0f,500f,0f), Quaternion.identity);
		}
        
        mDelayPassed = false;
        mStartConnectToGameServer = false;
		
		InitEffectRoot();

        // Saves the camera's local position and rotation and puts them back after AudioManager is
        // added, which undoes any change made while the component initialises.
        Vector3 pos = Camera.main.transform.localPosition;
        Quaternion rot = Camera.main.transform.localRotation;
        
        Camera.main.gameObject.AddComponent<AudioManager>();
		
        Camera.main.transform.localPosition = pos;
        Camera.main.transform.localRotation = rot;
		
		// Both door clips play at double speed.
		LeftAnimationObject.animation.AddClip(LeftDoorAnimation, "LeftDoor");
		LeftAnimationObject.animation["LeftDoor"].speed = 2.0f;
		
		RightAnimationObject.animation.AddClip(RightDoorAnimation, "RightDoor");
		RightAnimationObject.animation["RightDoor"].speed = 2.0f;
		
		// Reuses the right door clip as a closing clip: it starts at the clip's end and plays at
		// speed -2, so the door runs backwards at double speed.
		RightAnimationObject.animation.AddClip(RightDoorAnimation, "RightDoorClose");
		RightAnimationObject.animation["RightDoorClose"].time = RightAnimationObject.animation["RightDoorClose"].length;
		RightAnimationObject.animation["RightDoorClose"].speed = -2.0f;
        
        // The pause manager is found by name, so the name is set on the clone to keep later scene
        // loads from creating a second one.
        if (GameObject.Find("ApplicationPauseManager") == null)
        {
            GameObject pauseMgr = Resources.Load("UI/Common/ApplicationPauseManager") as GameObject;
            GameObject pauseMgrInstance = Instantiate(pauseMgr) as GameObject;
            pauseMgrInstance.name = "ApplicationPauseManager";
            DontDestroyOnLoad(pauseMgrInstance);
        }
		
		// Set when the player chose to register from the online prompt; opening the options screen
		// here brings them straight back to registration.
		if (mNeedToTurnRegister)
		{
			ClickGameObject(OptionCollision);
			TutorialManager.GetInstance().Trigger(TutorialTriggerType.REGISTER_TUTORIAL);
		}
        
        // Trims old screenshots before the menu finishes loading.
        RemovePhoto();
		
		GameApp.GetInstance().isMainMenuLoaded = true;
		AdsScript.mInstance.InitAds();
		
		Resources.UnloadUnusedAssets();
    }
    
    /// <summary>
    /// Each frame it processes network packets, keeps the connection timer alive, moves the door
    /// sequences forward, checks the login timeout and reveals the achievement UI once it is ready.
    /// </summary>
    private void Update()
    {
        UpdateNetwork();
        
        // The network manager is fetched again each frame, since it can be destroyed and recreated
        // by ConnectToGameServer.
        if (bConnection)
        {
            networkMgr = GameApp.GetInstance().GetNetworkManager();
            if (networkMgr != null)
            {
                if (networkMgr.conn != null)
                {
                    TimeManager.GetInstance().Loop();
                }
                else
                {
                    bConnection = false;
                }
            }
            else
            {
                bConnection = false;
            }
        }
		
        // The campaign sequence has two stages. After mWaitToLoadDelay the lights and door start;
        // after mWaitToLoadTime more seconds the level loads.
        if (mCampaignClicked)
        {
			if (!mDelayPassed && Time.time-mClickTime>mWaitToLoadDelay)
			{
				mDelayPassed = true;
				OpenCampaign();
			}
			else if (mDelayPassed && Time.time-mClickTime>mWaitToLoadTime+mWaitToLoadDelay)
			{
				// If the story tutorial takes over, the campaign flag is cleared and the rest of
				// this frame's Update is skipped, so the level is not loaded.
				if (TutorialManager.GetInstance().Trigger(TutorialTriggerType.GAME_STORY))
				{
					mCampaignClicked = false;
                    return;
				}
				
				LoadingUIScript.mInstance.ShowAfterMissionTip(GameState.Playing, MissionType.NONE, false, false);
				Application.LoadLevel(mLoadLevelName); 
			}
        }
		
        // Multiplayer has only the opening stage here: after the delay the door opens and an
        // account login request is sent, and the rest of the flow runs through the callbacks.
        if (mMultiplayClicked)
        {
			if (!mDelayPassed && Time.time-mClickTime>mWaitToLoadDelay)
			{
				mDelayPassed = true;
				OpenMulti();
				Login();
			}
        }
        
        // The login timed out. The message text depends on whether this was a registration attempt
        // by an account that already shows as registered online, and both messages use EventId 18.
        if (mStartConnectToGameServer && (Time.time - mStartConnectToGameServerTime > Global.MAX_LOGIN_WAITING_TIME))
        {
            if (bIsRegist && GameApp.GetInstance().GetUserState().GetOnlineRegisted())
            {
                UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_29"), (byte)1, (byte)18);
                bIsRegist = false;
                // Moving the start time 10000 s ahead makes the elapsed time negative, which stops
                // this branch from firing again every frame until Time.time passes that point.
                mStartConnectToGameServerTime = 10000f;
            }
            else
            {
                UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), (byte)1, (byte)18);
                mStartConnectToGameServerTime = 10000f;
            }

            if (networkMgr != null)
            {
                networkMgr.CloseConnection();
            }
        }
        
		// The achievement UI is built hidden when the button is pressed and is shown only after
		// the 0.2 s timer, with the loading message closed at that moment.
		if (AchievementLoadTimer != null && AchievementLoadTimer.Ready())
		{
			AchievementLoadTimer.Pause();
			UIMsgBox.instance.CloseMessage();
			
			Achievement.SetActive(true);
		}
    }
	
	/// <summary>
	/// Returns the menu to its idle state: if the multiplayer door was opening it is closed again,
	/// and all click and login flags are cleared so buttons respond again.
	/// </summary>
	public void OnLoginFail()
	{
		if (mMultiplayClicked)
		{
			CloseMulti();
		}
		
		mCampaignClicked = false;
		mMultiplayClicked = false;
		mDelayPassed = false;
		mStartConnectToGameServer = false;
	}
	
	/// <summary>
	/// Ignored while a door sequence is running. Door clicks only set flags and a time, and Update
	/// performs the delayed work.
	/// </summary>
	public void ClickGameObject(GameObject go)
	{
		if (!mCampaignClicked && !mMultiplayClicked)
		{
			if (go == CampaignCollision)
			{
				mCampaignClicked = true;
				mClickTime = Time.time;
				mLoadLevelName = "ShopAndCustomize2";
				AudioManager.GetInstance().PlaySound(AudioName.MENU_DOOR_OPEN);
			}
			else if (go == MultiplayCollision)
			{
				// With no internet only a confirmation is shown. Without an online login, a prompt
				// with EventId 23 lets the player register or continue, handled in
				// OnMsgButtonClick.
				if (GameApp.GetInstance().IsConnectedToInternet())
				{
					if (GameApp.GetInstance().GetUserState().HasLoginOnline())
					{    
						mMultiplayClicked = true;
						mClickTime = Time.time;
						AudioManager.GetInstance().PlaySound(AudioName.MENU_DOOR_OPEN);
					}
					else
					{
						UIMsgBox.instance.ShowMessage(mInstance,LocalizationManager.GetInstance().GetString("LOC_MESSEGE_1"), (byte)8,(byte)23);
					}
				}
				else
				{
					UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
				}
			}
			else if (go == GameCenterCollision)
			{
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
				
				if (!UIMsgBox.instance.IsMessageShow())
				{
					UIMsgBox.instance.ShowMessage(this,LocalizationManager.GetInstance().GetString("LOC_ACHIEVEMENT_TIPS_3"), (byte)7);
				}

				// A loading message stays up while the achievement UI is instantiated inactive;
				// Update activates it when this timer is ready.
				AchievementLoadTimer = new Timer(0.2f, false);
				
				GameObject achievementPrefab = Resources.Load("UI/Menu/AchievementUI/Prefab/AchievementUI") as GameObject;
				Achievement = (GameObject) Instantiate(achievementPrefab, new Vector3(0f,1500f,0f), Quaternion.identity);
				Achievement.SetActive(false);
			}
			else if (go == CreditsCollision)
			{
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			}
			else if (go == OptionCollision)
			{
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
				
                GameObject optionPrefab = Resources.Load("UI/Menu/OptionUI/Prefab/OptionUI") as GameObject;
                GameObject optionObj = (GameObject)Instantiate(optionPrefab, new Vector3(0f,1500f,0f), Quaternion.identity);
                optionObj.GetComponent<OptionUIScript>().SetIsInMainMenu(true);
			}
			else if (go == SwitchCollision)
			{
				// Passes the current avatar model to the shader manager. If no avatar has been
				// built, mModel is null.
				ShaderManager.GetInstance().SwitchShader(mModel);
			}
		}
	}
	
	/// <summary>
	/// Enables the blinking lights and plays the left door opening.
	/// </summary>
	public void OpenCampaign()
	{
		for (int i=0;i<CampaignLightsFront.Length;++i)
		{
			CampaignLightsFront[i].GetComponent<BlinkLightScript>().enabled = true;
		}
		for (int i=0;i<CampaignLightsUp.Length;++i)
		{
			CampaignLightsUp[i].GetComponent<BlinkLightScript>().enabled = true;
			CampaignLightsDown[i].GetComponent<BlinkLightScript>().enabled = true;
		}
		LeftAnimationObject.animation.Play("LeftDoor");
	}
	
	/// <summary>
	/// Like OpenCampaign, but it also calls Fresh on each blink light after enabling it, and it
	/// opens the right door.
	/// </summary>
	public void OpenMulti()
	{
		for (int i=0;i<MultiLightsFront.Length;++i)
		{
			MultiLightsFront[i].GetComponent<BlinkLightScript>().enabled = true;
			MultiLightsFront[i].GetComponent<BlinkLightScript>().Fresh();
		}
		for (int i=0;i<MultiLightsUp.Length;++i)
		{
			MultiLightsUp[i].GetComponent<BlinkLightScript>().enabled = true;
			MultiLightsUp[i].GetComponent<BlinkLightScript>().Fresh();
			MultiLightsDown[i].GetComponent<BlinkLightScript>().enabled = true;
			MultiLightsDown[i].GetComponent<BlinkLightScript>().Fresh();
		}
		RightAnimationObject.animation.Play("RightDoor");
	}
	
	/// <summary>
	/// Reverses OpenMulti: it disables the blink lights and plays the reversed right door clip set
	/// up in Start.
	/// </summary>
	public void CloseMulti()
	{
		for (int i=0;i<MultiLightsFront.Length;++i)
		{
			MultiLightsFront[i].GetComponent<BlinkLightScript>().enabled = false;
		}
		for (int i=0;i<MultiLightsUp.Length;++i)
		{
			MultiLightsUp[i].GetComponent<BlinkLightScript>().enabled = false;
			MultiLightsDown[i].GetComponent<BlinkLightScript>().enabled = false;
		}
		RightAnimationObject.animation.Play("RightDoorClose");
	}
	
	/// <summary>
	/// Runs its body only once while userState.bInit stays true, so the HTTP thread, social manager
	/// and background login start only on the first menu load.
	/// </summary>
	private void InitUserState()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		if (userState.bInit)
		{
			return;
		}
		
		loadResult = GameApp.GetInstance().Load();

        // A nonzero load result resets the user state to defaults before the level names and rank
        // are derived from it.
        if (loadResult != 0)
		{
            userState.Init();
		}
        
		userState.InitLevelName();
		userState.InitRank();
        
		userState.bInit = true;
        
        GameApp.GetInstance().StartHttpRequestThread();
		
		SocialManager.GetInstance().InitSocialManager();
        
        LoginBackground();
    }
    
    /// <summary>
    /// Copies the saved avatar parts into a six-slot array, so the saved array must not be longer
    /// than six. Slot 5 is then overwritten with the first battle weapon's gun id before the model
    /// is built.
    /// </summary>
    public void CreateDefaultAvatar()
    {
        short[] origin = GameApp.GetInstance().GetUserState().GetAvatar();
        
        short[] avatar = new short[6];
        for (int i = 0; i < origin.Length; ++i)
        {
            avatar[i] = origin[i];
        }
        
        Weapon parLeft = GameApp.GetInstance().GetUserState().GetBattleWeapons()[0];
        avatar[5] = (short)parLeft.GunID;
        
		ChangeAvatar(avatar);
    }

	/// <summary>
	/// Slot 4 selects the armor that decides whether flying is enabled, and slot 5 is the weapon
	/// id, used both as an index into the weapon list and in the prefab path.
	/// </summary>
	public void ChangeAvatar(short[] avatar)
	{
		ClearModels();
		
        Armor armor = GameApp.GetInstance().GetUserState().GetArmor(
            4, avatar[4]);
        enableFly = (armor.GetSkill(SkillsType.FLY) > 0) ? true: false;
        
		Weapon weapon = GameApp.GetInstance().GetUserState().GetWeapons()[avatar[5]];
		
		GameObject model = AvatarBuilder.GetInstance().CreateMainMenuAvatar(avatar);
		model.transform.rotation = Quaternion.identity;
		
		Transform parent = model.transform.Find(BoneName.Weapon);
		
		// A bow-sword is attached to the left-hand bone and shown in its bow state.
		if (weapon.GetWeaponType() == WeaponType.BowSword)
		{
			parent = model.transform.Find(BoneName.WeaponL);
            
            BowSword bowSword = weapon as BowSword;
            bowSword.SetInnerState(BowSword.EInnerState.EBow);
        }
        
        // The id is padded to two digits, so weapon 7 loads WEAPON_PREFIX followed by "07" from
        // the level 1 quality folder.
        string path = Global.WEAPON_PATH + "/" + 
                Global.QUALITY_LEVEL_1 + "/" +
                Global.WEAPON_PREFIX + string.Format("{0:D2}", avatar[5]);
        Object resource = Resources.Load(path);
        
        GameObject gunObject = (GameObject)Instantiate(resource);
        gunObject.transform.parent = parent;
        gunObject.transform.localPosition = Vector3.zero;
        gunObject.transform.localRotation = Quaternion.identity;
        gunObject.AddComponent<MaterialChanger>();
		gunObject.GetComponent<MaterialChanger>().SetMaterialInfo();
		
		// Double pistols get a second copy of the same prefab on the left-hand bone, and both
		// copies go to UIInit; other weapons pass null for the left one.
		if (weapon.GetWeaponType() != WeaponType.DoublePistol && weapon.GetWeaponType() != WeaponType.ChargeDoublePistol)
		{
			weapon.UIInit(gunObject,null);
		}
		else
		{
            Transform parentLeft = model.transform.Find(BoneName.WeaponL);
            GameObject gunObjectLeft = (GameObject)Instantiate(resource);
            gunObjectLeft.transform.parent = parentLeft;
            gunObjectLeft.transform.localPosition = Vector3.zero;
            gunObjectLeft.transform.localRotation = Quaternion.identity;
            gunObjectLeft.AddComponent<MaterialChanger>();
            gunObjectLeft.GetComponent<MaterialChanger>().SetMaterialInfo();
            
			weapon.UIInit(gunObject, gunObjectLeft);
		}
		
        model.transform.localScale = Vector3.one;
        
        // Sets the idle loops for the four standard weapon animation sets; the current weapon's
        // idle is then set to loop directly and played.
        SetGameObject(model);
        string animation = AnimationString.Start + "_" + weapon.GetAnimationSuffix() + "_" + AnimationString.Idle;
        model.animation[AnimationString.Start + "_" + weapon.GetAnimationSuffix() + "_" + AnimationString.Idle].wrapMode = WrapMode.Loop;
        model.animation.Play(animation);
		
		// The model is parented to the avatar anchor and its local transform reset, so it sits
		// exactly at the anchor.
		model.transform.parent = AvatarPosition.transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = Vector3.one;


		mModel = model;
        // Put on the player physics layer last, after all weapon objects are attached as children.
        AvatarBuilder.SetModelLayer(mModel, PhysicsLayer.PLAYER);
	}
	
	/// <summary>
	/// Destroying the model also removes the weapon objects attached to its bones.
	/// </summary>
	public void ClearModels()
	{
		if (mModel != null)
		{
			Destroy(mModel);
			mModel = null;
		}
	}
	
	/// <summary>
	/// Sets the idle clip to loop only if the model has that animation state, so a missing suffix
	/// is skipped.
	/// </summary>
	public void SetLowerBodyAnimation(GameObject playerObj,  string weaponSuffix)
	{
		if (playerObj.animation[AnimationString.Start + "_" + weaponSuffix + "_" + AnimationString.Idle] != null)
		{
			playerObj.animation[AnimationString.Start + "_" + weaponSuffix + "_" + AnimationString.Idle].wrapMode = WrapMode.Loop;
		}
	}

	public void SetGameObject(GameObject playerObj)
	{
		SetLowerBodyAnimation( playerObj, "assault");
		SetLowerBodyAnimation( playerObj, "RPG");
		SetLowerBodyAnimation( playerObj, "shotgun");
		SetLowerBodyAnimation( playerObj, "fist");
	}
	
    /// <summary>
    /// Also refreshes the networkMgr field each frame, which UpLoadData relies on.
    /// </summary>
    private void UpdateNetwork()
    {
        networkMgr = GameApp.GetInstance().GetNetworkManager();
        if(networkMgr != null)
        {
            networkMgr.ProcessReceivedPackets();
        }
    }
	
    /// <summary>
    /// Sends the account login over HTTP and shows a waiting message, unless another message or the
    /// tutorial UI is already on screen.
    /// </summary>
    public void Login()
    {
        SwAccountLoginRequest accountRequest = new SwAccountLoginRequest(false);
        GameApp.GetInstance().GetWWWManager().SendRequest(accountRequest);
        if (!UIMsgBox.instance.IsMessageShow() && GameObject.Find("TutorialUI(Clone)") == null)
        {
            UIMsgBox.instance.ShowMessage(this,LocalizationManager.GetInstance().GetString("LOC_MESSEGE_11"), (byte)7);
        }
    }
    
	/// <summary>
	/// Replaces any existing network with a fresh connection, sends the role login and starts the
	/// timeout clock that Update checks.
	/// </summary>
	public void ConnectToGameServer(string ip, int port, int userId, string date, EUserType userType, bool isRegist)
	{
        GameApp.GetInstance().DestoryNetWork();
        GameApp.GetInstance().CreateNetwork(ip, port);
        
        RoleLoginRequest roleLoginRequest = new RoleLoginRequest(Lobby.GetInstance().GetUserName(), 
                                                                 userId, 
                                                                 date, 
                                                                 (byte)userType,
                                                                 isRegist);
        GameApp.GetInstance().GetNetworkManager().SendRequest(roleLoginRequest);

		UIMsgBox.instance.ShowMessage(mInstance,LocalizationManager.GetInstance().GetString("LOC_PVP_CONNECT"), (byte)7);
        mStartConnectToGameServer = true;
        mStartConnectToGameServerTime = Time.time;
		Debug.Log("login game server :" + ip + ":" + port + 
		          ",   userType = " + userType);
	}
    
    /// <summary>
    /// Returns length + 1 uppercase letters A to Z, because one letter is added before the loop.
    /// For a length of 3 it returns four letters.
    /// </summary>
    public string GetRandomString(int length)
    {
        string randomString = string.Empty;
        char c = (char)Random.Range(65, 91);
        randomString += c;
        for (int i = 0; i < length; i++)
        {
            c = (char)Random.Range(65, 91);
            randomString += c;
        }
        return randomString;
    }
    
    /// <summary>
    /// Uses EventId 17, which OnMsgButtonClick handles the same way as the login timeout: it
    /// refreshes the login page and resets the menu through OnLoginFail.
    /// </summary>
    public void LogicServerFailed()
    {
        // "Logic服务器出现问题"
        UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_ERROR_CODE_113"), (byte)1, (byte)17);
    }
	
	/// <summary>
	/// Uses EventId 92, whose button in OnMsgButtonClick opens a prefilled support email.
	/// </summary>
	public void LogicSavaDataInvalid()
	{
		UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_SAVE_DATA_CRASH"), (byte)1, (byte)92);
	}
	
	/// <summary>
	/// Stamps the sync time, updates the friend timer check and saves locally before sending the
	/// state to the server. It needs networkMgr to be set by an active connection.
	/// </summary>
	public void UpLoadData()
	{
        UserState state = GameApp.GetInstance().GetUserState();
		state.SetSyncRecordTime(Lobby.GetInstance().GetLoginTime());
        state.CheckNeedResetFriendTime(bNeedResetFriendTime);
        GameApp.GetInstance().Save();
        
        UploadDataRequest uploadRequest = new UploadDataRequest(state, bIsRegist);
        networkMgr.SendRequest(uploadRequest);
        if (!UIMsgBox.instance.IsMessageShow() && GameObject.Find("TutorialUI(Clone)") == null)
        {
            UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_PVP_CONNECT"), (byte)7, (byte)61);
        }
	}
    
    /// <summary>
    /// If the server record has a higher save number than the local one, a comparison screen is
    /// opened instead of uploading and the login timeout is turned off. Otherwise local data is
    /// uploaded and the server record is dropped.
    /// </summary>
    public void UploadDataLogic()
    {
        if (mRecordFromServer != null && 
            mRecordFromServer.GetRecordData().mSaveNum > GameApp.GetInstance().GetUserState().GetSaveNum())
        {
            UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_28"), (byte)1, (byte)60);
            GameObject compareRecordPrefab = Resources.Load("UI/Menu/CompareRecord/Prefab/CompareRecordUI") as GameObject;
            GameObject compareRecord = Instantiate(compareRecordPrefab) as GameObject;
            CompareRecordUI compareScript = compareRecord.GetComponent<CompareRecordUI>();
            if (null != compareScript)
            {
                compareScript.IsRegisted = bIsRegist;
            }
            mStartConnectToGameServer = false;
            return;
        }

        UpLoadData();
        ClearRecordFromServer();
    }
    
    /// <summary>
    /// After a registration upload the connection is closed and a confirmation with EventId 21 is
    /// shown, with text chosen by whether the register page is open. A normal upload goes straight
    /// to the multiplayer menu.
    /// </summary>
    public void OnUploadDataComplete(bool isRegist)
    {
        mStartConnectToGameServer = false;
        UIMsgBox.instance.CloseMessage();
        if (isRegist)
        {
            networkMgr = GameApp.GetInstance().GetNetworkManager();
            if (networkMgr != null)
            {
                networkMgr.CloseConnection();
            }
            if (LoginPageScript.mInstance.RegisterPage.activeSelf)
            {
                UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_29"), (byte)1, (byte)21);
            }
            else
            {
                UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_30"), (byte)1, (byte)21);
            }
        }
        else
        {
            GotoMultiMenu();
        }
    }

    public void CorrectLogin()
    {
        bConnection = true;
    }
	
    /// <summary>
    /// The menu music object survives scene loads, so it is destroyed here before the multiplayer
    /// scene loads.
    /// </summary>
    public void GotoMultiMenu()
    {
		GameObject bgmSrc = GameObject.Find(AudioName.MENU_MUSIC_NAME);
		if (bgmSrc != null)
		{
			DestroyObject( bgmSrc );
		}
        Application.LoadLevel("MultiMenu");
    }
	
	public void SetRecordFromServer( IRecordset record )
	{
		mRecordFromServer = record;
	}
	
	public IRecordset GetRecordFromServer()
	{
		return mRecordFromServer;
	}
	
	/// <summary>
	/// Writes the server record into the user state and saves it; it does nothing when no record is
	/// held.
	/// </summary>
	public void ResetRecordFromServer()
	{
		if (mRecordFromServer != null)
		{
			mRecordFromServer.ResetUserState();
            GameApp.GetInstance().GetUserState().CheckNeedResetFriendTime(bNeedResetFriendTime);
			GameApp.GetInstance().Save();
		}
	}
	
	public void ClearRecordFromServer()
	{
		mRecordFromServer = null;
	}

    /// <summary>
    /// Routes message box buttons by EventId. Ids 16, 17 and 18 share one failure path, 21 closes
    /// the registration flow, 23 answers the online prompt, and 92 opens a support email.
    /// </summary>
    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        if (whichMsg.EventId == 18 || whichMsg.EventId == 17)
        {
            // Only the Play button acts; any other button leaves the message open.
            if (UIMsg.UIMsgButton.Play == buttonId)
            {
                UIMsgBox.instance.CloseMessage();
                if (LoginPageScript.mInstance != null)
                {
                    LoginPageScript.mInstance.Refresh();
                }
                if (GameApp.GetInstance().GetUserState().GetOnlineRegisted())
                {
                    GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_Register();
                }
                OnLoginFail();
            }
        }
        else if (16 == whichMsg.EventId)
        {
            if (UIMsg.UIMsgButton.Play == buttonId)
            {
                UIMsgBox.instance.CloseMessage();
                if (LoginPageScript.mInstance != null)
                {
                    LoginPageScript.mInstance.Refresh();
                }
                if (GameApp.GetInstance().GetUserState().GetOnlineRegisted())
                {
                    GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_Register();
                }
                OnLoginFail();
            }
        }
        else if (whichMsg.EventId == 21)
        {
            if (UIMsg.UIMsgButton.Play == buttonId)
            {
                UIMsgBox.instance.CloseMessage();
                // Players who have not watched the void tutorial are sent to the shop scene after
                // registering.
                if (!TutorialManager.GetInstance().GetTutorialWatched(TutorialTriggerType.VOID_TUTORIAL))
                {
                    Application.LoadLevel("ShopAndCustomize2");
                }
                if (LoginPageScript.mInstance != null)
                {
                    LoginPageScript.mInstance.Refresh();
                }
                if (CompareRecordUI.mInstance != null)
                {
                    CompareRecordUI.mInstance.gameObject.SetActive(false);
                }
                GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_Register();
            }
        }
        else if (whichMsg.EventId == 60)
        {
            if (UIMsg.UIMsgButton.Play == buttonId)
            {
                UIMsgBox.instance.CloseMessage();
            }
        }
        else if (whichMsg.EventId == 23)
        {
            // Play sends the player to registration through the options screen. Any other button
            // starts the multiplayer door sequence without logging in first.
            if (UIMsg.UIMsgButton.Play == buttonId)
            {
                mNeedToTurnRegister = true;
                ClickGameObject(OptionCollision);
            }
            else
            {
                mMultiplayClicked = true;
                mClickTime = Time.time;
                AudioManager.GetInstance().PlaySound(AudioName.MENU_DOOR_OPEN);
            }
            
            UIMsgBox.instance.CloseMessage();
        }
        else if (whichMsg.EventId == 92)
        {
            Debug.Log("Send email.");
            UIMsgBox.instance.CloseMessage();
            // The platform tag is appended to the mail subject and stays empty on any other
            // platform.
            string platformString = string.Empty;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platformString = "[IOS]";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                platformString = "[Android]";
            }
            else if (Application.platform == RuntimePlatform.WP8Player)
            {
                platformString = "[WP]";
            }
            
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
            
            string subject = LocalizationManager.GetInstance().GetString("LOC_REPORTMAIL_4") + platformString;
            string emailBody = LocalizationManager.GetInstance().GetString("LOC_REPORTMAIL_5");
            
            string tips =  LocalizationManager.GetInstance().GetString("LOC_REPORTMAIL_6");
            string ver = "Version: " + GameApp.GetInstance().GetUserState().readVersion;
            string id = "ID: " + GameApp.GetInstance().GetUserState().GetOnlineUserId();
            string lan = "Language: " + LocalizationManager.GetInstance().currentLanguage;
            string device = "Device: " + SystemInfo.deviceModel;
            string system = "System: " + SystemInfo.operatingSystem;
            string uuid = "UUID: " + GameApp.GetInstance().UUID;
            // Line breaks are encoded as %0A, and the body ends with version, user id, language,
            // device, system and UUID lines.
            string url = "mailto:support@gamestudio.example?subject=" + subject
                + "&body=" + emailBody + "%0A%0A%0A%0A%0A%0A" + tips
                + "%0A" + ver + "%0A" + id + "%0A" + lan + "%0A" + device
                + "%0A" + system + "%0A" + uuid;
            
            // Spaces are encoded as %20 before the URL is opened.
            Application.OpenURL(url.Replace(" ", "%20"));
        }
    }

	
	/// <summary>
	/// Reuses an existing effect root if one exists. Otherwise it creates one with an EffectPool
	/// and keeps it across scene loads.
	/// </summary>
	public void InitEffectRoot()
	{
		EffectRoot = GameObject.Find("_EffectRoot");
		if( EffectRoot == null )
		{
			EffectRoot = new GameObject("_EffectRoot");
			EffectRoot.AddComponent<EffectPool>();
			DontDestroyOnLoad( EffectRoot );
		}
	}
	
	/// <summary>
	/// On iOS, a language that has never been chosen (still EUserLanguage_Count) is taken from the
	/// device. Other platforms use the saved choice as it is.
	/// </summary>
	private void InitLanguage()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string language = ExternScript.GetCurrentLanguage();
            Debug.Log("The current language key is " + language);
            EUserLanguage userLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
            if (userLanguage == EUserLanguage.EUserLanguage_Count)
            {
                // Only "en" maps to English; every other key, including unknown ones, maps to
                // CHINESE_SIMPLIFIED.
                switch (language)
                {
                    case "en":
                        userLanguage = EUserLanguage.ENGLISH;
                        break;
                    case "zh-Hant":
                        userLanguage = EUserLanguage.CHINESE_SIMPLIFIED;
                        break;
                    case "zh-Hans":
                        userLanguage = EUserLanguage.CHINESE_SIMPLIFIED;
                        break;
                    default:
                        userLanguage = EUserLanguage.CHINESE_SIMPLIFIED;
                        break;
                }
            }
            LocalizationManager.GetInstance().currentLanguage = userLanguage;
        }
        else
        {
            LocalizationManager.GetInstance().currentLanguage = GameApp.GetInstance().GetUserState().GetUserLanguage();
        }
        
		Debug.Log("The current language is " + LocalizationManager.GetInstance().currentLanguage);
	}
    
    /// <summary>
    /// Keeps at most 50 png files in the Documents folder and deletes the oldest ones by creation
    /// time.
    /// </summary>
    private void RemovePhoto()
    {
        string path = Application.persistentDataPath + "/Documents";
        if (Directory.Exists(path))
        {
            int checkNum = 50;
            string[] files = Directory.GetFiles(path, "*.png");
            
            if (files.Length > checkNum)
            {
                List<PhotoInfo> picList = new List<PhotoInfo>();
                
                for (int i = 0; i < files.Length; ++i)
                {
                    FileInfo fileInfo = new FileInfo(files[i]);
                    
                    picList.Add(new PhotoInfo
                      {
                            fileName = files[i],
                            time = fileInfo.CreationTime.Ticks,
                      });
                }
                
                picList.Sort(SortByTime);
                
                // The list is sorted oldest first, so with 53 files the loop deletes the three
                // oldest.
                for (int i = 0; i < files.Length - checkNum; ++i)
                {
                    File.Delete(picList[i].fileName);
                }
            }
        }
    }
    
    /// <summary>
    /// Orders photos by ascending creation ticks.
    /// </summary>
    public static int SortByTime(PhotoInfo a, PhotoInfo b)
    {
        if (a.time - b.time < 0) return -1;
        else if (a.time - b.time > 0) return 1;
        else return 0;
    }
        
    /// <summary>
    /// Called after an upload or download finishes. It drops the server record, closes the message
    /// and, unless this was a registration, opens the multiplayer menu.
    /// </summary>
    public void UpdateOrDownloadDataOver()
    {   
        ClearRecordFromServer();
        UIMsgBox.instance.CloseMessage();
        if (!bIsRegist)
        {
            GotoMultiMenu();
        }
    }
    
    /// <summary>
    /// Sends a background login when more ticks than the saved interval have passed since the last
    /// login. Ticks are 100 ns units, so an interval of 600,000,000 means 60 seconds.
    /// </summary>
    private void LoginBackground()
    {
        long lastLoginTicks = GameApp.GetInstance().GetUserState().GetLastLoginTicks();
        long nextLoginInterval = GameApp.GetInstance().GetUserState().GetNextLoginInterval();
        long currentTicks = System.DateTime.Now.Ticks;
        Debug.Log("lastLoginTicks: " + lastLoginTicks + ", nextLoginInterval: " + nextLoginInterval
            + ", currentTicks: " + currentTicks);
        if (currentTicks - lastLoginTicks > nextLoginInterval)
        {
            SwBackgroundLoginRequest loginRequest = new SwBackgroundLoginRequest();
            GameApp.GetInstance().GetWWWManager().SendRequest(loginRequest);
        }
    }

    public void OnButtonClick(GameObject go)
    {
        ClickGameObject(go);
    }

    /// <summary>
    /// Starts the multiplayer door sequence directly, skipping the internet and login checks in
    /// ClickGameObject; Update then opens the door and logs in after the delay.
    /// </summary>
    public void GoMultiMenuForQuickRegist()
    {
        mMultiplayClicked = true;
        mClickTime = Time.time;
        AudioManager.GetInstance().PlaySound(AudioName.MENU_DOOR_OPEN);
    }

    /// <summary>
    /// Logs the given ad setup step with the real time since startup.
    /// </summary>
    public void SetInitAdTime(string step)
    {
        Debug.Log("Init ad " + step + ": " + Time.realtimeSinceStartup);
    }
}
