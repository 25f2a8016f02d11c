/*
 * Binds an email and password to this device through the login server. The constructor stores the
 * credentials and signs the device UUID, GetUrl builds the request from them, and ReadData parses
 * the reply. ProcessLogic then copies the returned account into the user state, saves it and
 * starts an account login request. It also shows a success or error message when the login page
 * exists.
 */
using UnityEngine;

public class SwAccountBindRequest : SwLoginRequest
{
	protected string mSendEmail;
	protected string mSendPassword;

	protected string mReceiveEmail;
	protected string mReceiveName;
	protected string mReceivePassword;
	protected int mReceiveUserId;
	
	public SwAccountBindRequest(string email, string password)
	{
		mSendEmail = email;
		mSendPassword = password;
		// The sign is a hash of the device UUID alone and is sent unencoded as the test parameter.
		mSign = Hash(GameApp.GetInstance().UUID);
	}
	
	protected override string GetUrl()
	{
		// Every value except the sign is Base64-encoded, and the version string and platform
		// number are fixed in the query.
		string urlStr = "http://"
			+ LOGIN_SERVER_ADDRESS + "/Sw2/SwAccountBind"
				+ "?email=" + ToBase64String(mSendEmail)
				+ "&pwd=" + ToBase64String(mSendPassword)
				+ "&udid=" + ToBase64String(GameApp.GetInstance().UUID)
				+ "&mac=" + ToBase64String(GameApp.GetInstance().MacAddress)
				+ "&ver=" + ToBase64String("124")
				+ "&platform=" + ToBase64String(((int)Platform).ToString())
				+ "&test=" + mSign;
		
		return urlStr;
	}

	protected override void ReadData (BytesBuffer bb)
	{
		// The account fields are read only on success and in this exact order, so on failure they
		// keep their defaults.
		mReceiveErrorCode = bb.ReadInt();
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			mReceiveEmail = bb.ReadStringShortLength();
			mReceiveName = bb.ReadStringShortLength();
			mReceivePassword = bb.ReadStringShortLength();
			mReceiveUserId = bb.ReadInt();
		}
	}
	
	public override void ProcessLogic ()
	{
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			UserState _us = GameApp.GetInstance().GetUserState();
			_us.SetOnlineRegisted(true);
			_us.SetOnlineEmail(mReceiveEmail);
			_us.SetOnlineNickname(mReceiveName);
			_us.SetOnlinePassword(mReceivePassword);
			_us.SetOnlineUserId(mReceiveUserId);
			// The user state is updated and saved before the login request is created and sent.
			GameApp.GetInstance().Save();
	        SwAccountLoginRequest _h = new SwAccountLoginRequest(true);
			GameApp.GetInstance().GetWWWManager().SendRequest(_h);
			
			if(LoginPageScript.mInstance != null){
				UIMsgBox.instance.ShowMessage(LoginPageScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_11"));
			}
		}
		else if(LoginPageScript.mInstance != null)
		{
			// Only a version mismatch is shown over the login page; failures when no login page
			// exists show nothing.
			if(mReceiveErrorCode == SwErrorCode.LOGIN_VERSION_MISMATCH)
				UIMsgBox.instance.ShowErrorCodeMessage(LoginPageScript.mInstance,mReceiveErrorCode);
			else
				UIMsgBox.instance.ShowErrorCodeMessage(mReceiveErrorCode);
		}
	}

}
