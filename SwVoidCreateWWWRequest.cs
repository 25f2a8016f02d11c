/// <summary>
/// Asks SwVoidCreate to create a void of the given type for the online user and passes the reply to
/// SwVoidOnlineProcess.SwVoidCreateResponse unless verification is needed.
/// </summary>
public class SwVoidCreateWWWRequest : SwVoidWWWRequest
{	
	private ESwVoidType mSendType;
	public SwVoidCreateWWWRequest(ESwVoidType type)
	{
		mSendType = type;
		mResponseData = new SwVoidCreateResponseData();
		// The type enters both the hash and the URL as its byte value, so they match: user 42 with
		// type 3 gives Hash("423") and type=3.
		mSign = Hash(mSendUserId.ToString()+((byte)mSendType).ToString());
	}
	
	override protected string GetUrl()
	{
		return "http://" + mVoidServerAddress +
				"/Sw2/SwVoidCreate" + 
				"?userId=" + mSendUserId +
				"&type=" + (byte)mSendType +
				"&test=" + mSign;
	}

	override public void ProcessLogic()
	{
		SwVoidCreateResponseData data = mResponseData as SwVoidCreateResponseData;
		
		if(NeedVerify(data.result))
			return;
		
		SwVoidOnlineProcess.SwVoidCreateResponse(data);
	}

}
