/*
 * Registers a new account with the email, nickname and password given to the constructor, then
 * logs in with it. GetUrl sends those values with device details and an mSign computed from the
 * UUID, and ReadData reads back the account fields on success. ProcessLogic stores them in
 * UserState, saves, and sends SwAccountLoginRequest(true), which reads the same email and password
 * from UserState, so the store must come before the send. Failures are reported on the login page.
 */
using MainMenu2DScript = MainMenuScript;
public class SwAccountRegistRequest : SwLoginRequest
{
	protected string mSendEmail;

	protected string mSendName;

	protected string mSendPassword;

	protected string mReceiveEmail;

	protected string mReceiveName;

	protected string mReceivePassword;

	protected int mReceiveUserId;

	public SwAccountRegistRequest(string email, string name, string password)
	{
		this.mSendEmail = email;
		this.mSendName = name;
		this.mSendPassword = password;
	}

	protected override string GetUrl()
	{
		string uUID = GameApp.GetInstance().UUID;
		this.mSign = SwLoginRequest.Hash(uUID);
		return "http://" + SwLoginRequest.LOGIN_SERVER_ADDRESS + "/Sw2/SwAccountRegister?email=" + SwLoginRequest.ToBase64String(this.mSendEmail) + "&nickname=" + SwLoginRequest.ToBase64String(this.mSendName) + "&pwd=" + SwLoginRequest.ToBase64String(this.mSendPassword) + "&udid=" + SwLoginRequest.ToBase64String(uUID) + "&mac=" + SwLoginRequest.ToBase64String(GameApp.GetInstance().MacAddress) + "&ver=" + SwLoginRequest.ToBase64String("124") + "&platform=" + SwLoginRequest.ToBase64String(((int)SwLoginRequest.Platform).ToString()) + "&device=" + SwLoginRequest.ToBase64String(SwLoginRequest.Device) + "&os=" + SwLoginRequest.ToBase64String(SwLoginRequest.OS) + "&test=" + this.mSign;
	}

	protected override void ReadData(BytesBuffer bb)
	{
		this.mReceiveErrorCode = bb.ReadInt();
		// Account fields are present only on success, in the order email, name, password, user id.
		if (this.mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			this.mReceiveEmail = bb.ReadStringShortLength();
			this.mReceiveName = bb.ReadStringShortLength();
			this.mReceivePassword = bb.ReadStringShortLength();
			this.mReceiveUserId = bb.ReadInt();
		}
	}

	public override void ProcessLogic()
	{
		if (this.mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			UserState userState = GameApp.GetInstance().GetUserState();
			userState.SetOnlineRegisted(true);
			userState.SetOnlineEmail(this.mReceiveEmail);
			userState.SetOnlineNickname(this.mReceiveName);
			userState.SetOnlinePassword(this.mReceivePassword);
			userState.SetOnlineUserId(this.mReceiveUserId);
			if (MainMenuScript.mInstance != null)
			{
				// The menu flag is set before Save and before the follow-up login is queued.
				MainMenuScript.mInstance.bIsRegist = true;
			}
			else if (MainMenu2DScript.mInstance != null)
			{
				MainMenu2DScript.mInstance.bIsRegist = true;
			}
			GameApp.GetInstance().Save();
			// Registration is reported through AndroidPluginScript before the login request is
			// sent.
			AndroidPluginScript.appsflyertackRegistration();
			SwAccountLoginRequest request = new SwAccountLoginRequest(true);
			GameApp.GetInstance().GetWWWManager().SendRequest(request);
			if (LoginPageScript.mInstance != null)
			{
				UIMsgBox.instance.ShowMessage(LoginPageScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_11"), 7);
				// Each field handler is given the SUCCESS code as well, so every handler sees the
				// same result.
				LoginPageScript.mInstance.Register_CheckPasswordResult(this.mReceiveErrorCode);
				LoginPageScript.mInstance.Register_CheckNickNameResult(this.mReceiveErrorCode);
				LoginPageScript.mInstance.Register_CheckEmailResult(this.mReceiveErrorCode);
			}
		}
		else if (this.mReceiveErrorCode == SwErrorCode.LOGIN_VERSION_MISMATCH)
		{
			UIMsgBox.instance.ShowErrorCodeMessage(LoginPageScript.mInstance, this.mReceiveErrorCode, 16);
		}
		else if (this.mReceiveErrorCode == SwErrorCode.ACCOUNT_EMAIL_EXIST || this.mReceiveErrorCode == SwErrorCode.ACCOUNT_EMAIL_INVALID || this.mReceiveErrorCode == SwErrorCode.ACCOUNT_NAME_EXIST || this.mReceiveErrorCode == SwErrorCode.ACCOUNT_NAME_INVALID || this.mReceiveErrorCode == SwErrorCode.ACCOUNT_PASSWORD_INVALID)
		{
			if (LoginPageScript.mInstance != null)
			{
				UIMsgBox.instance.ShowMessage(LoginPageScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_13"), 1);
				LoginPageScript.mInstance.Register_CheckPasswordResult(this.mReceiveErrorCode);
				LoginPageScript.mInstance.Register_CheckNickNameResult(this.mReceiveErrorCode);
				LoginPageScript.mInstance.Register_CheckEmailResult(this.mReceiveErrorCode);
			}
		}
		else if (LoginPageScript.mInstance != null)
		{
			// Any other code uses the ShowErrorCodeMessage overload that takes only the code.
			UIMsgBox.instance.ShowErrorCodeMessage(this.mReceiveErrorCode);
		}
	}
}
