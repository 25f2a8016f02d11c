/*
 * Drives an account screen made of four panels (catalog, login, register, bind) that are switched
 * with SetActive, plus a choice of social profile photo and a Facebook login. OnEnable resets the
 * login flags and picks which panels to show from the user's online-registered flag. Start routes
 * every button and register input to the single OnButtonClick dispatcher, which compares the
 * sender against each field. Registration checks come in pairs: the Register_Check methods send a
 * server check and show a pending label, and the matching Result(int code) methods turn the
 * server's code into labels, colors and pass flags. Update polls the Facebook session after its
 * button is clicked, and the fetch coroutines download a photo, save it as PNG and refresh the
 * portraits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class LoginPageScript : MonoBehaviour, UIMsgListener {

	/// <summary>
	/// Static handle to the live instance. Awake sets it and OnDestroy clears it.
	/// </summary>
	public static LoginPageScript mInstance;

	/// <summary>
	/// Redirect flags. If one is set before the object is enabled, OnEnable opens that panel at
	/// once, and that panel's return button then destroys the whole root object instead of going
	/// back to the catalog. OnDestroy clears both flags.
	/// </summary>
	public static bool mTurnToRegister = false;
	public static bool mTurnToLogin = false;
	public static bool mTurnToAccount = false;

	/// <summary>
	/// Event id attached to version-mismatch error boxes, so that OnMsgButtonClick can tell them
	/// apart from the other boxes this listener receives.
	/// </summary>
	private const byte VERSION_MISMATCH_EVENT = 16;

	public GameObject CatalogPage;
	public GameObject LoginPage;
	public GameObject RegisterPage;
	public GameObject BindPage;

	public GameObject LoginButton;
	public GameObject RegisterButton;
	public GameObject LoginConfirmButton;
	public GameObject RegisterConfirmButton;
	public GameObject LoginReturnButton;
	public GameObject RegisterReturnButton;
	
	public UIInput Input_LoginID;
	public UIInput Input_LoginPassword;
	public UIInput Input_RegisterEmail;
	public UIInput Input_RegisterNickName;
	public UIInput Input_RegisterPassword;
	public UIInput Input_RegisterPasswordConfirm;

	public UILabel Register_EmailResult;
	public UILabel Register_NickNameResult;
	public UILabel Register_PasswordResult;
	public UILabel Register_PasswordConfirmResult;
	
	public UILabel Bind_Email;
	public UILabel Bind_NickName;

	public GameObject ChangePasswordBtn;

	/// <summary>
	/// Pass flags, written by the local checks and by the server result handlers. Start resets
	/// them, and so does opening the register page. Only the password flag gates the register
	/// request.
	/// </summary>
	private bool mRegisterEmailPassed = false;
	private bool mRegisterNickNamePassed = false;
	private bool mRegisterPasswordPassed = false;

	public GameObject FacebookLoginBtn;
	public GameObject TwitterLoginBtn;
	/// <summary>
	/// The clicked flags are set by the login buttons. The refreshed flags latch after one
	/// successful refresh so that polling stops. refreshInterval adds up the seconds between
	/// session polls.
	/// </summary>
	private bool facebookClicked;
	private bool twitterClicked;
	private bool facebookRefreshed;
	private bool twitterRefreshed;
	private float refreshInterval;

	public UITexture GCPhoto;
	public UITexture FBPhoto;
	public UITexture TTPhoto;
	public GameObject GCPhotoBtn;
	public GameObject FBPhotoBtn;
	public GameObject TTPhotoBtn;
	
	
	public GameObject Tip1;
	public GameObject Tip2;
	public GameObject Tip3;
	
	public GameObject Tip4;
	
	public GameObject TipPassword;

	public UILabel Email_Description;
	public UILabel Nickname_Description;
	void Awake()
	{
		mInstance = this;
	}
	
	public void OnEnable()
	{
		// These flags are reset every time the screen is shown, so polling stays off until the
		// button is clicked again.
		facebookClicked = false;
		twitterClicked = false;
		facebookRefreshed = false;
		twitterRefreshed = false;
		
		// When Facebook is disabled the button is hidden. Otherwise the login sprite shows while
		// the session is valid, and the logout sprite shows when it is not.
		if(!AndroidConstant.isFacebook()){
			FacebookLoginBtn.SetActive(false);
		}else{
			if(FacebookTools.isSessionValid()){
				FacebookLoginBtn.transform.FindChild("LoginSprite").gameObject.SetActive(true);
				FacebookLoginBtn.transform.FindChild("LogoutSprite").gameObject.SetActive(false);
			}else{
				FacebookLoginBtn.transform.FindChild("LoginSprite").gameObject.SetActive(false);
				FacebookLoginBtn.transform.FindChild("LogoutSprite").gameObject.SetActive(true);
			}
		}
		
		TwitterLoginBtn.SetActive(false);
		// Each photo button is shown only when the player has a photo for that network. The grid
		// is repositioned afterwards so its layout matches the buttons just toggled.
		if(SocialManager.GetInstance().LocalSocialPlayer != null){
			SocialPlayer localSocial = SocialManager.GetInstance().LocalSocialPlayer;
			if(localSocial.hasFacebookProfilePhoto){
				FBPhoto.mainTexture = localSocial.facebookProfilePhoto;
				FBPhotoBtn.SetActive(true);
			}else{
				FBPhotoBtn.SetActive(false);
			}
			
			if(localSocial.hasGameCenterProfilePhoto){
				GCPhoto.mainTexture = localSocial.gameCenterProfilePhoto;
				GCPhotoBtn.SetActive(true);
			}else{
				GCPhotoBtn.SetActive(false);
			}
			
			if(localSocial.hasTwitterProfilePhoto){
				TTPhoto.mainTexture = localSocial.twitterProfilePhoto;
				TTPhotoBtn.SetActive(true);
			}else{
				TTPhotoBtn.SetActive(false);
			}
			FBPhotoBtn.transform.parent.GetComponent<UIGrid>().Reposition();
			// Exactly one ChooseSprite is marked. Any friend type other than the three listed
			// falls back to marking Game Center.
			switch (SocialManager.GetInstance().LocalSocialPlayer.friendType) {
				case FriendType.GameCenter:
					GCPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(true);
					FBPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
					TTPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
				break;
				case FriendType.Facebook:
					GCPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
					FBPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(true);
					TTPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
				break;
				case FriendType.Twitter:
					GCPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
					FBPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
					TTPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(true);
				break;
				default:
					GCPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(true);
					FBPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
					TTPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
				break;
			}
		}
		
		// A registered user sees the catalog together with the bind panel, which shows the online
		// email and nickname, while Tip1, Tip2 and the login and register buttons are hidden. Any
		// other user sees the catalog alone.
		if(GameApp.GetInstance().GetUserState().GetOnlineRegisted())
		{
			CatalogPage.SetActive(true);
			LoginPage.SetActive(false);
			RegisterPage.SetActive(false);
			BindPage.SetActive(true);

			Tip1.SetActive(false);
			
			Tip2.SetActive(false);

			LoginButton.SetActive(false);
			RegisterButton.SetActive(false);

			Bind_Email.text = GameApp.GetInstance().GetUserState().GetOnlineEmail();
			Bind_NickName.text = GameApp.GetInstance().GetUserState().GetOnlineNickname();
		}
		else
		{
			CatalogPage.SetActive(true);
			LoginPage.SetActive(false);
			RegisterPage.SetActive(false);
			BindPage.SetActive(false);
		}

		// These redirects run after the panel layout above, so they override it. If both flags are
		// set, login wins because it runs second and replaces the register panel.
		if(mTurnToRegister)
			OnButtonClick(RegisterButton);
		if(mTurnToLogin)
			OnButtonClick(LoginButton);
	}
	
	/// <summary>
	/// Re-runs the whole OnEnable setup, including the flag resets and the redirects.
	/// </summary>
	public void Refresh()
	{
		OnEnable();
	}
	
	/// <summary>
	/// Unlike OnEnable, this only switches photo buttons on, never off, and leaves the ChooseSprite
	/// marks alone. The photo fetch coroutines call it after a successful download.
	/// </summary>
	void RefreshPortrait()
	{
		if(SocialManager.GetInstance().LocalSocialPlayer != null){
			SocialPlayer localSocial = SocialManager.GetInstance().LocalSocialPlayer;
			if(localSocial.hasFacebookProfilePhoto){
				FBPhoto.mainTexture = localSocial.facebookProfilePhoto;
				FBPhotoBtn.SetActive(true);
			}
			
			if(localSocial.hasGameCenterProfilePhoto){
				GCPhoto.mainTexture = localSocial.gameCenterProfilePhoto;
				GCPhotoBtn.SetActive(true);
			}
			
			if(localSocial.hasTwitterProfilePhoto){
				TTPhoto.mainTexture = localSocial.twitterProfilePhoto;
				TTPhotoBtn.SetActive(true);
			}
			FBPhotoBtn.transform.parent.GetComponent<UIGrid>().Reposition();
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Every button goes to OnButtonClick. The register inputs are hooked too, so that clicking
		// one clears its old result label.
		UIEventListener.Get(LoginButton).onClick += OnButtonClick;
		UIEventListener.Get(RegisterButton).onClick += OnButtonClick;
		UIEventListener.Get(ChangePasswordBtn).onClick += OnButtonClick;
		UIEventListener.Get(LoginConfirmButton).onClick += OnButtonClick;
		UIEventListener.Get(RegisterConfirmButton).onClick += OnButtonClick;
		UIEventListener.Get(LoginReturnButton).onClick += OnButtonClick;
		UIEventListener.Get(RegisterReturnButton).onClick += OnButtonClick;

		UIEventListener.Get(FacebookLoginBtn).onClick += OnButtonClick;
		UIEventListener.Get(TwitterLoginBtn).onClick += OnButtonClick;

		UIEventListener.Get(GCPhotoBtn).onClick += OnButtonClick;
		UIEventListener.Get(FBPhotoBtn).onClick += OnButtonClick;
		UIEventListener.Get(TTPhotoBtn).onClick += OnButtonClick;
		
		UIEventListener.Get(Tip1).onClick += OnButtonClick;
		UIEventListener.Get(Tip2).onClick += OnButtonClick;
		UIEventListener.Get(Tip3).onClick += OnButtonClick;
		UIEventListener.Get(Tip4).onClick += OnButtonClick;

		UIEventListener.Get(TipPassword).onClick += OnButtonClick;
		
		UIEventListener.Get(Input_RegisterEmail.gameObject).onClick += OnButtonClick;
		UIEventListener.Get(Input_RegisterNickName.gameObject).onClick += OnButtonClick;
		UIEventListener.Get(Input_RegisterPassword.gameObject).onClick += OnButtonClick;
		UIEventListener.Get(Input_RegisterPasswordConfirm.gameObject).onClick += OnButtonClick;

		mRegisterEmailPassed = false;
		mRegisterNickNamePassed = false;
		mRegisterPasswordPassed = false;
	}

	void Update(){
		//facebook
		if (facebookClicked && !facebookRefreshed || twitterClicked && !twitterRefreshed){
			refreshInterval += Time.deltaTime;
			if(refreshInterval >= 0.5f){
				if(facebookClicked){
					Debug.Log("Facebook login = " + FacebookTools.isSessionValid());
					refreshInterval-=0.5f;
					if(FacebookTools.isSessionValid()){
						SocialManager.GetInstance().RefreshFacebook();
						// facebookClicked stays true, so this latch is what stops Update from
						// calling RefreshFacebook again on later polls.
						facebookRefreshed = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Clearing the statics keeps the next instance from inheriting a stale handle or redirect.
	/// </summary>
	void OnDestroy()
	{
		mInstance = null;
		mTurnToLogin = false;
		mTurnToRegister = false;
	}
	
	/// <summary>
	/// Dispatches by comparing references, and the first match wins. The photo buttons and the
	/// input fields play no sound.
	/// </summary>
	public void OnButtonClick(GameObject go)
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		
		if(go == LoginButton)
		{
			//login page
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			// A registered user is sent to the bind panel even after pressing Login, and the same
			// applies to Register below.
			if(userState.GetOnlineRegisted())
			{
				CatalogPage.SetActive(true);
				LoginPage.SetActive(false);
				RegisterPage.SetActive(false);
				BindPage.SetActive(true);

				Bind_Email.text = userState.GetOnlineEmail();
				Bind_NickName.text = userState.GetOnlineNickname();
			}
			else
			{
				CatalogPage.SetActive(false);
				LoginPage.SetActive(true);
				RegisterPage.SetActive(false);
				BindPage.SetActive(false);
			}
		}
		else if(go == RegisterButton)
		{
			//regist page
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			if(userState.GetOnlineRegisted())
			{
				CatalogPage.SetActive(true);
				LoginPage.SetActive(false);
				RegisterPage.SetActive(false);
				BindPage.SetActive(true);

				Bind_Email.text = userState.GetOnlineEmail();
				Bind_NickName.text = userState.GetOnlineNickname();
			}
			else
			{
				CatalogPage.SetActive(false);
				LoginPage.SetActive(false);
				RegisterPage.SetActive(true);
				BindPage.SetActive(false);
				
				// Starting the register page with all flags false keeps results from an earlier
				// visit from carrying over.
				mRegisterEmailPassed = false;
				mRegisterNickNamePassed = false;
				mRegisterPasswordPassed = false;
			}
		}
		else if(go == ChangePasswordBtn)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			
			// The request carries no input from this screen. The box has no button, so the user
			// cannot dismiss it from here.
			SwModifyPasswordRequest swRequest = new SwModifyPasswordRequest();
			GameApp.GetInstance().GetWWWManager().SendRequest(swRequest);
			UIMsgBox.instance.ShowMessage(this,LocalizationManager.GetInstance().GetString("LOC_MESSEGE_11"),UIMsg.TYPE_HAS_NO_BUTTON);
		}
		else if(go == LoginConfirmButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			// The ID and password go to the bind request as typed, with no local check.
			string idStr = Input_LoginID.value;
			string passStr = Input_LoginPassword.value;
			
			SwAccountBindRequest swRequest = new SwAccountBindRequest(idStr,passStr);
			GameApp.GetInstance().GetWWWManager().SendRequest(swRequest);
			UIMsgBox.instance.ShowMessage(this,LocalizationManager.GetInstance().GetString("LOC_MESSEGE_11"),UIMsg.TYPE_HAS_NO_BUTTON);
			
		}
		else if(go == RegisterConfirmButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			string emailStr = Input_RegisterEmail.value;
			string nameStr = Input_RegisterNickName.value;
			string passStr = Input_RegisterPassword.value;
			string passStr2 = Input_RegisterPasswordConfirm.value;
				
			// The local password check runs first, and only its flag gates the request. For
			// example, "abc" against "abd" sets the flag false, shows the mismatch message and
			// sends nothing.
			Register_CheckPasswordLocal();
            if(mRegisterPasswordPassed)
			{
				SwAccountRegistRequest swRequest = new SwAccountRegistRequest(emailStr,nameStr,passStr);
				GameApp.GetInstance().GetWWWManager().SendRequest(swRequest);
				UIMsgBox.instance.ShowMessage(this,LocalizationManager.GetInstance().GetString("LOC_MESSEGE_12"),UIMsg.TYPE_HAS_NO_BUTTON);
			}
			
		}
		else if(go == LoginReturnButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			// When the screen was opened as a login redirect, Return destroys the whole UI root
			// instead of going back to the catalog.
			if(mTurnToLogin)
				Destroy(gameObject.transform.root.gameObject);
			else
			{
				CatalogPage.SetActive(true);
				LoginPage.SetActive(false);
				RegisterPage.SetActive(false);
				BindPage.SetActive(false);
			}
		}
		else if(go == RegisterReturnButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			if(mTurnToRegister)
				Destroy(gameObject.transform.root.gameObject);
			else
			{
				CatalogPage.SetActive(true);
				LoginPage.SetActive(false);
				RegisterPage.SetActive(false);
				BindPage.SetActive(false);
			}
		}
		
		else if(go == FacebookLoginBtn){
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			// The flag is set before the login call so that Update starts polling the session.
			facebookClicked = true;
			FacebookTools.CallFBLogin();
		}else if(go == TwitterLoginBtn){
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			twitterClicked = true;
		}
		else if(go == GCPhotoBtn){
			// Stores the choice on the social player, then passes the same value to the user state
			// so both hold the same friend type, and moves the ChooseSprite mark.
			SocialManager.GetInstance().LocalSocialPlayer.friendType = FriendType.GameCenter;
			GameApp.GetInstance().GetUserState().SetFriendType(SocialManager.GetInstance().LocalSocialPlayer.friendType);
			GCPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(true);
			FBPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
			TTPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
		}else if(go == FBPhotoBtn){
			SocialManager.GetInstance().LocalSocialPlayer.friendType = FriendType.Facebook;
			GameApp.GetInstance().GetUserState().SetFriendType(SocialManager.GetInstance().LocalSocialPlayer.friendType);
			GCPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
			FBPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(true);
			TTPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);

		}else if(go == TTPhotoBtn){
			SocialManager.GetInstance().LocalSocialPlayer.friendType = FriendType.Twitter;
			GameApp.GetInstance().GetUserState().SetFriendType(SocialManager.GetInstance().LocalSocialPlayer.friendType);
			GCPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
			FBPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(false);
			TTPhotoBtn.transform.FindChild("ChooseSprite").gameObject.SetActive(true);
		}
		
		else if(go == Tip1)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			// The tip buttons hand a localization key to OptionUIScript.mInstance, which must
			// exist when one of them is clicked.
			OptionUIScript.mInstance.SetTip("LOC_ACCOUNT_TIPS_1");
		}
		else if(go == Tip2)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			OptionUIScript.mInstance.SetTip("LOC_ACCOUNT_TIPS_2");
		}
		else if(go == Tip3)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			OptionUIScript.mInstance.SetTip("LOC_ACCOUNT_TIPS_3");
		}
		else if(go == Tip4)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			OptionUIScript.mInstance.SetTip("LOC_ACCOUNT_TIPS_4");
		}
		else if(go == TipPassword)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			OptionUIScript.mInstance.SetTip("LOC_CHANGE_PW_07");
		}
		//edit email address
		else if(go == Input_RegisterEmail.gameObject)
		{
			// Clicking a register input clears its result text and resets its description color to
			// white while the user edits. The pass flags are left unchanged.
			Register_EmailResult.text = string.Empty;
			Email_Description.color = Color.white;
		}
		//edit nickname
		else if(go == Input_RegisterNickName.gameObject)
		{
			Register_NickNameResult.text = string.Empty;
			Nickname_Description.color = Color.white;
		}
		//edit password
		else if(go == Input_RegisterPassword.gameObject
			|| go == Input_RegisterPasswordConfirm.gameObject)
		{
			Register_PasswordResult.text = string.Empty;
			Register_PasswordConfirmResult.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Empty input leaves the labels and flag as they are. The local test only needs an "@" and a
	/// "." anywhere, so "a.b@c" passes but "user@host" fails. A pass sends the server check and
	/// shows a white pending label, and the flag waits for Register_CheckEmailResult.
	/// </summary>
	public void Register_CheckEmail()
	{
		if(Input_RegisterEmail.value.Length > 0)
		{
			if(Input_RegisterEmail.value.Contains("@") && Input_RegisterEmail.value.Contains("."))
			{
				SwAccountEmailCheckRequest swRequest = new SwAccountEmailCheckRequest(Input_RegisterEmail.value);
				GameApp.GetInstance().GetWWWManager().SendRequest(swRequest);
				Register_EmailResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_14");
				Register_EmailResult.color = Color.white;
				Email_Description.color = Color.white;
			}
			else
			{
				Register_EmailResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
				Register_EmailResult.color = Color.red;
				Email_Description.color = Color.red;
				mRegisterEmailPassed = false;
			}
		}
	}

	/// <summary>
	/// SUCCESS is the only code that sets the flag to true. An existing email paints the result red
	/// but leaves the description white, while an invalid one paints both red. A version mismatch
	/// opens a box tagged with VERSION_MISMATCH_EVENT. Any other code gets a generic error box and
	/// leaves the flag unchanged.
	/// </summary>
	public void Register_CheckEmailResult(int code)
	{
		if(code == SwErrorCode.SUCCESS)
		{
			Register_EmailResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_16");
			Register_EmailResult.color = Color.green;
			Email_Description.color = Color.green;
			mRegisterEmailPassed = true;
		}
		else if(code == SwErrorCode.ACCOUNT_EMAIL_EXIST)
		{
			Register_EmailResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_17");
			Register_EmailResult.color = Color.red;
			Email_Description.color = Color.white;
			mRegisterEmailPassed = false;
		}
		else if(code == SwErrorCode.ACCOUNT_EMAIL_INVALID)
		{
			Register_EmailResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_EmailResult.color = Color.red;
			Email_Description.color = Color.red;
			mRegisterEmailPassed = false;
		}
		else if(code == SwErrorCode.LOGIN_VERSION_MISMATCH)
		{
			UIMsgBox.instance.ShowErrorCodeMessage(this, code, VERSION_MISMATCH_EVENT);
		}
		else
		{
			UIMsgBox.instance.ShowErrorCodeMessage(code);
		}
	}
		
	/// <summary>
	/// Any non-empty nickname is sent for a server check. An empty one is marked red and fails at
	/// once.
	/// </summary>
	public void Register_CheckNickName()
	{
		if(Input_RegisterNickName.value.Length > 0)
		{
			SwAccountNameCheckRequest swRequest = new SwAccountNameCheckRequest(Input_RegisterNickName.value);
			GameApp.GetInstance().GetWWWManager().SendRequest(swRequest);
			Register_NickNameResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_14");
			Register_NickNameResult.color = Color.white;
			Nickname_Description.color = Color.white;
		}
		else
		{
			Register_NickNameResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_NickNameResult.color = Color.red;
			Nickname_Description.color = Color.red;
			mRegisterNickNamePassed = false;
		}
		
	}
	
	/// <summary>
	/// Uses the same code-to-label mapping as Register_CheckEmailResult, applied to the nickname
	/// labels and flag.
	/// </summary>
	public void Register_CheckNickNameResult(int code)
	{
		if(code == SwErrorCode.SUCCESS)
		{
			Register_NickNameResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_16");
			Register_NickNameResult.color = Color.green;
			Nickname_Description.color = Color.green;
			mRegisterNickNamePassed = true;
		}
		else if(code == SwErrorCode.ACCOUNT_NAME_EXIST)
		{
			Register_NickNameResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_17");
			Register_NickNameResult.color = Color.red;
			Nickname_Description.color = Color.white;
			mRegisterNickNamePassed = false;
		}
		else if(code == SwErrorCode.ACCOUNT_NAME_INVALID)
		{
			Register_NickNameResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_NickNameResult.color = Color.red;
			Nickname_Description.color = Color.red;
			mRegisterNickNamePassed = false;
		}
		else if(code == SwErrorCode.LOGIN_VERSION_MISMATCH)
		{
			UIMsgBox.instance.ShowErrorCodeMessage(this, code, VERSION_MISMATCH_EVENT);
		}
		else
		{
			UIMsgBox.instance.ShowErrorCodeMessage(code);
		}
	}
	
	/// <summary>
	/// There are three cases. Equal, non-empty passwords send a server check with pending labels.
	/// Equal but empty passwords get LOC_MESSEGE_15. Different passwords get LOC_MESSEGE_18. Both
	/// result labels are always updated together.
	/// </summary>
	public void Register_CheckPassWord()
	{
		if(Input_RegisterPassword.value == Input_RegisterPasswordConfirm.value 
		   && Input_RegisterPassword.value.Length > 0)
		{
			SwAccountPasswordCheckRequest swRequest = new SwAccountPasswordCheckRequest(Input_RegisterPassword.value);
			GameApp.GetInstance().GetWWWManager().SendRequest(swRequest);
			Register_PasswordResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_14");
			Register_PasswordResult.color = Color.white;
			Register_PasswordConfirmResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_14");
			Register_PasswordConfirmResult.color = Color.white;
		}
		else if(Input_RegisterPassword.value == Input_RegisterPasswordConfirm.value)
		{
			Register_PasswordResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_PasswordResult.color = Color.red;
			Register_PasswordConfirmResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_PasswordConfirmResult.color = Color.red;
			mRegisterPasswordPassed = false;
		}
		else
		{
			Register_PasswordResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_18");
			Register_PasswordResult.color = Color.red;
			Register_PasswordConfirmResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_18");
			Register_PasswordConfirmResult.color = Color.red;
			mRegisterPasswordPassed = false;
		}

	}
	
	/// <summary>
	/// The mismatch test comes first, so "" against "x" gets the mismatch message, and the empty
	/// test is reached only when both values are equal. Success sets the flag without touching the
	/// labels.
	/// </summary>
	public void Register_CheckPasswordLocal()
	{
		if(Input_RegisterPassword.value != Input_RegisterPasswordConfirm.value)
		{
			Register_PasswordResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_18");
			Register_PasswordResult.color = Color.red;
			Register_PasswordConfirmResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_18");
			Register_PasswordConfirmResult.color = Color.red;
			mRegisterPasswordPassed = false;
		}
		else if(Input_RegisterPassword.value.Length == 0 || Input_RegisterPasswordConfirm.value.Length == 0)
		{
			Register_PasswordResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_PasswordResult.color = Color.red;
			Register_PasswordConfirmResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_PasswordConfirmResult.color = Color.red;
			mRegisterPasswordPassed = false;
		}
		else
		{
			mRegisterPasswordPassed = true;
		}
	}

	/// <summary>
	/// SUCCESS sets both labels green and the flag true, while ACCOUNT_PASSWORD_INVALID sets them
	/// red and the flag false. Version mismatch and other codes go to error boxes, as in the other
	/// result handlers.
	/// </summary>
	public void Register_CheckPasswordResult(int code)
	{	
		if(code == SwErrorCode.SUCCESS)
		{
			Register_PasswordResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_16");
			Register_PasswordResult.color = Color.green;
			Register_PasswordConfirmResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_16");
			Register_PasswordConfirmResult.color = Color.green;
			mRegisterPasswordPassed = true;
		}
		else if(code == SwErrorCode.ACCOUNT_PASSWORD_INVALID)
		{
			Register_PasswordResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_PasswordResult.color = Color.red;
			Register_PasswordConfirmResult.text = LocalizationManager.GetInstance().GetString("LOC_MESSEGE_15");
			Register_PasswordConfirmResult.color = Color.red;
			mRegisterPasswordPassed = false;
		}
		else if(code == SwErrorCode.LOGIN_VERSION_MISMATCH)
		{
			UIMsgBox.instance.ShowErrorCodeMessage(this, code, VERSION_MISMATCH_EVENT);
		}
		else
		{
			UIMsgBox.instance.ShowErrorCodeMessage(code);
		}
	}

	/// <summary>
	/// Yes on the version-mismatch box closes it, re-runs the screen setup, re-checks the register
	/// achievement for registered users, and then calls ShowAppUrl with a value chosen by
	/// AndroidConstant.version. Any other version opens nothing. For every other box, Yes only
	/// closes it with a sound, and other buttons are ignored.
	/// </summary>
	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		if(whichMsg.EventId == VERSION_MISMATCH_EVENT)
		{
			if(buttonId == UIMsg.UIMsgButton.ButtonYes){
				UIMsgBox.instance.CloseMessage();
				Refresh();
				if(GameApp.GetInstance().GetUserState().GetOnlineRegisted()){
					GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_Register();
				}
				switch (AndroidConstant.version) {
					case AndroidConstant.Version.GooglePlay:
						AndroidPluginScript.ShowAppUrl(0);
					break;
					case AndroidConstant.Version.Kindle:
						AndroidPluginScript.ShowAppUrl(1);
					break;
				}
			}
		}
		else
		{
			if(buttonId == UIMsg.UIMsgButton.ButtonYes)
			{
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
				UIMsgBox.instance.CloseMessage();
			}
		}
	}
	
	/// <summary>
	/// Shows a box with no button before the coroutine starts. The coroutine closes it on success
	/// or replaces it with a one-button box on failure.
	/// </summary>
	public void FetchFacebookPhoto(){
		UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_22"), UIMsg.TYPE_HAS_NO_BUTTON);
		StartCoroutine(_FetchFacebookPhoto());
	}
	
	IEnumerator _FetchFacebookPhoto(){
		SocialPlayer localSocial = SocialManager.GetInstance().LocalSocialPlayer;
		// The picture request is built from the player's Facebook account id.
		string photoURL = "https://graph.facebook.com/" + localSocial.faAccountId + "/picture";
		WWW wwwTexture = new WWW(photoURL);
		float fetchStartTime = Time.time;
		bool isFetchTimeOut = false;
		
		// Polls once per frame and gives up after more than 15 s of Time.time, which is scaled
		// game time. For example, a fetch started at 100.0 times out at the first frame after
		// 115.0.
		while (!wwwTexture.isDone){
			if(Time.time - fetchStartTime > 15){
				isFetchTimeOut = true;
				break;
			}
			yield return 0;
		}
		
		if(!isFetchTimeOut && string.IsNullOrEmpty(wwwTexture.error)){
			// The downloaded texture is re-encoded as PNG and written to the player's Facebook
			// photo path before RefreshPortrait reads the player's photo properties again.
			byte[] photoBytes = wwwTexture.texture.EncodeToPNG();
			File.WriteAllBytes(localSocial.facebookProfilePhotoPath,photoBytes);
			UIMsgBox.instance.CloseMessage();
			RefreshPortrait();
		}else{
			UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_27"), UIMsg.TYPE_HAS_ONE_BUTTON);
		}
		// The request is disposed on both the success and the failure path.
		wwwTexture.Dispose();
	}
	
	/// <summary>
	/// Works the same way as FetchFacebookPhoto, but for the Twitter photo.
	/// </summary>
	public void FetchTwitterPhoto(){
		UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_22"), UIMsg.TYPE_HAS_NO_BUTTON);
		StartCoroutine(_FetchTwitterPhoto());
	}
	
	IEnumerator _FetchTwitterPhoto(){
		SocialPlayer localSocial = SocialManager.GetInstance().LocalSocialPlayer;
		// The request is built from the Twitter account id. The result is written to the Twitter
		// photo path, with the same 15-second limit and the same failure box.
		string photoURL = "http://twitter.com/api/users/profile_image/" + localSocial.ttAccountId;
		WWW wwwTexture = new WWW(photoURL);
		float fetchStartTime = Time.time;
		bool isFetchTimeOut = false;
		
		while (!wwwTexture.isDone){
			if(Time.time - fetchStartTime > 15){
				isFetchTimeOut = true;
				break;
			}
			yield return 0;
		}
		
		if(!isFetchTimeOut && string.IsNullOrEmpty(wwwTexture.error)){
			byte[] photoBytes = wwwTexture.texture.EncodeToPNG();
			File.WriteAllBytes(localSocial.twitterProfilePhotoPath,photoBytes);
			UIMsgBox.instance.CloseMessage();
			RefreshPortrait();
		}else{
			UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_27"), UIMsg.TYPE_HAS_ONE_BUTTON);
		}
		wwwTexture.Dispose();
	}
}
