/// <summary>
/// Sends the device UUID and mSign to the SwFirstIapSuccess endpoint. On SUCCESS, ProcessLogic
/// calls SetFirstIapSuccess(true) on UserState, while OnTimeOut and OnResponseError do nothing, so
/// a failed call leaves that flag unchanged.
/// </summary>
public class SwFirstIapSuccessRequest : SwLoginRequest
{
	public SwFirstIapSuccessRequest()
	{
	}

	protected override string GetUrl()
	{
		string uUID = GameApp.GetInstance().UUID;
		this.mSign = SwLoginRequest.Hash(uUID);
		return "http://" + SwLoginRequest.LOGIN_SERVER_ADDRESS + "/Sw2/SwFirstIapSuccess?udid=" + SwLoginRequest.ToBase64String(uUID) + "&ver=" + SwLoginRequest.ToBase64String("124") + "&platform=" + SwLoginRequest.ToBase64String(((int)SwLoginRequest.Platform).ToString()) + "&test=" + this.mSign;
	}

	protected override void ReadData(BytesBuffer bb)
	{
		this.mReceiveErrorCode = bb.ReadInt();
	}

	public override void ProcessLogic()
	{
		if (this.mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			GameApp.GetInstance().GetUserState().SetFirstIapSuccess(true);
		}
	}

	public override void OnTimeOut()
	{
	}

	public override void OnResponseError()
	{
	}
}
