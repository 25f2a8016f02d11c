/// <summary>
/// Checks a nickname with the login server. The name, version "124" and platform number go into the
/// query, and only the error code is read back. ProcessLogic gives that code to the login page and
/// to the edit-name page, each only if it is open.
/// </summary>
public class SwAccountNameCheckRequest : SwLoginRequest
{
	protected string mSendName;

	public SwAccountNameCheckRequest(string name)
	{
		this.mSendName = name;
	}

	protected override string GetUrl()
	{
		return "http://" + SwLoginRequest.LOGIN_SERVER_ADDRESS + "/Sw2/SwAccountNameCheck?nickname=" + SwLoginRequest.ToBase64String(this.mSendName) + "&ver=" + SwLoginRequest.ToBase64String("124") + "&platform=" + SwLoginRequest.ToBase64String(((int)SwLoginRequest.Platform).ToString());
	}

	protected override void ReadData(BytesBuffer bb)
	{
		this.mReceiveErrorCode = bb.ReadInt();
	}

	public override void ProcessLogic()
	{
		if (LoginPageScript.mInstance != null)
		{
			LoginPageScript.mInstance.Register_CheckNickNameResult(this.mReceiveErrorCode);
		}
		if (EditNamePageScript.mInstance != null)
		{
			EditNamePageScript.mInstance.Register_CheckNickNameResult(this.mReceiveErrorCode);
		}
	}
}
