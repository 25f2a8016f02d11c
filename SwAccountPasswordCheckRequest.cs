/// <summary>
/// Checks a password with the login server. The password, version and platform go into the query,
/// and ReadData keeps only the error code. ProcessLogic passes that code to the login page if one
/// is open.
/// </summary>
public class SwAccountPasswordCheckRequest : SwLoginRequest
{
	protected string mSendPassword;

	public SwAccountPasswordCheckRequest(string password)
	{
		this.mSendPassword = password;
	}

	protected override string GetUrl()
	{
		return "http://" + SwLoginRequest.LOGIN_SERVER_ADDRESS + "/Sw2/SwAccountPasswordCheck?pwd=" + SwLoginRequest.ToBase64String(this.mSendPassword) + "&ver=" + SwLoginRequest.ToBase64String("124") + "&platform=" + SwLoginRequest.ToBase64String(((int)SwLoginRequest.Platform).ToString());
	}

	protected override void ReadData(BytesBuffer bb)
	{
		this.mReceiveErrorCode = bb.ReadInt();
	}

	public override void ProcessLogic()
	{
		if (LoginPageScript.mInstance != null)
		{
			LoginPageScript.mInstance.Register_CheckPasswordResult(this.mReceiveErrorCode);
		}
	}
}
