/// <summary>
/// Wraps another request and first calls SwVoidAccountPass for the online user; only a success
/// result sends the wrapped request. Timeouts and transport errors of this call are handed to the
/// wrapped request's own handlers, so they surface as that request's timeout or verification error.
/// </summary>
public class SwVoidAccountPassRequest : WWWRequest
{	
	private WWWRequest mRequestToSend;
	private int mSendUserId;
	private string mVoidServerAddress;
	
	public SwVoidAccountPassRequest (WWWRequest request)
	{
		mRequestToSend = request;
		mVoidServerAddress = GameApp.GetInstance().GetUserState().GetServerAddress() + ":" + GameApp.GetInstance().GetUserState().GetVoidServerPort();
		mSendUserId = GameApp.GetInstance().GetUserState().GetOnlineUserId();
		mSign = Hash(mSendUserId.ToString());
	}	
	
	override protected string GetUrl()
	{
		return "http://" + mVoidServerAddress +
				"/Sw2/SwVoidAccountPass" + 
				"?userId=" + mSendUserId +
				"&test=" + mSign; 
	}

	override protected void ReadData(BytesBuffer bb)
	{
		mReceiveErrorCode = bb.ReadInt();
	}
	
	override public void ProcessLogic()
	{
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
			GameApp.GetInstance().GetWWWManager().SendRequest(mRequestToSend);	
		else if(SwVoidMenuScript.mInstance != null)
		{
			SwVoidMenuScript.mInstance.ReceiveOnlineInfo();
			UIMsgBox.instance.ShowErrorCodeMessage(mReceiveErrorCode);
		}
	}
	
	override public void OnTimeOut()
	{
		if(mRequestToSend != null)
			mRequestToSend.OnTimeOut();
	}
	
	/// <summary>
	/// This reaches the wrapped request as a verification error, not as a plain response error.
	/// </summary>
	override public void OnResponseError()
	{
		if(mRequestToSend != null)
			mRequestToSend.OnVerifyResponseError();
	}
}
