/// <summary>
/// Fetches all void data for the online user from SwVoidGetData and passes the parsed voids,
/// materials and count limit to SwVoidOnlineProcess.SwVoidGetDataResponse unless verification is
/// needed.
/// </summary>
public class SwVoidGetDataWWWRequest : SwVoidWWWRequest
{	
	public SwVoidGetDataWWWRequest()
	{
		mResponseData = new SwVoidGetDataResponseData();
		mSign = Hash(mSendUserId.ToString());
	}
	
	override protected string GetUrl()
	{
		return "http://" + mVoidServerAddress +
				"/Sw2/SwVoidGetData" + 
				"?userId=" + mSendUserId +
				"&test=" + mSign;
	}

	override public void ProcessLogic()
	{
		SwVoidGetDataResponseData data = mResponseData as SwVoidGetDataResponseData;
				
		if(NeedVerify(data.result))
			return;
		
		SwVoidOnlineProcess.SwVoidGetDataResponse(data);
	}
}
