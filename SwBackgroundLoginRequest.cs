/*
 * The login the main menu sends in the background once the interval since the last sync has
 * passed: the account server records the device's visit, nothing is shown.
 */
public class SwBackgroundLoginRequest : SwLoginRequest
{
	public SwBackgroundLoginRequest()
	{
	}

	protected override string GetUrl()
	{
		string uUID = GameApp.GetInstance().UUID;
		mSign = Hash(uUID);
		return "http://" + LOGIN_SERVER_ADDRESS + "/Sw2/SwBackgroundLogin?udid=" + ToBase64String(uUID) + "&ver=" + ToBase64String("124") + "&platform=" + ToBase64String(((int)Platform).ToString()) + "&test=" + mSign;
	}

	protected override void ReadData(BytesBuffer bb)
	{
		mReceiveErrorCode = bb.ReadInt();
	}

	public override void OnTimeOut()
	{
	}

	public override void OnResponseError()
	{
	}
}
