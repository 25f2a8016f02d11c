/// <summary>
/// Checks an email with the login server. GetUrl puts the email, version "124" and the platform
/// number into the query, and ReadData keeps only the returned error code. ProcessLogic hands that
/// code to the login page if one is open, and otherwise drops it.
/// </summary>
public class SwAccountEmailCheckRequest : SwLoginRequest
{
	protected string mSendEmail;

	public SwAccountEmailCheckRequest(string email)
	{
		this.mSendEmail = email;
	}

	protected override string GetUrl()
	{
		return "http://" + SwLoginRequest.LOGIN_SERVER_ADDRESS + "/Sw2/SwAccountEmailCheck?email=" + SwLoginRequest.ToBase64String(this.mSendEmail) + "&ver=" + SwLoginRequest.ToBase64String("124") + "&platform=" + SwLoginRequest.ToBase64String(((int)SwLoginRequest.Platform).ToString());
	}

	protected override void ReadData(BytesBuffer bb)
	{
		this.mReceiveErrorCode = bb.ReadInt();
	}

	public override void ProcessLogic()
	{
		if (LoginPageScript.mInstance != null)
		{
			LoginPageScript.mInstance.Register_CheckEmailResult(this.mReceiveErrorCode);
		}
	}
}
