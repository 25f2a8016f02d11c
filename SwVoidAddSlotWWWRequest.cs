/// <summary>
/// Asks SwVoidAddSlot to set the online user's slot count and passes any reply that needs no
/// verification to SwVoidOnlineProcess.SwVoidAddSlotResponse.
/// </summary>
public class SwVoidAddSlotWWWRequest : SwVoidWWWRequest
{	
	private byte newSlotCount;
	public SwVoidAddSlotWWWRequest(byte newSlotCount)
	{
		this.newSlotCount = newSlotCount;
		mResponseData = new SwVoidAddSlotResponseData();
		// Hash input is the user id and slot count joined without a separator: user 42 with count
		// 5 gives Hash("425").
		mSign = Hash(mSendUserId.ToString()+newSlotCount.ToString());
	}
	
	override protected string GetUrl()
	{
		return "http://" + mVoidServerAddress +
				"/Sw2/SwVoidAddSlot" + 
				"?userId=" + mSendUserId +
				"&slotCount=" + newSlotCount +
				"&test=" + mSign;
	}

	override public void ProcessLogic()
	{
		SwVoidAddSlotResponseData data = mResponseData as SwVoidAddSlotResponseData;
		
		if(NeedVerify(data.result))
			return;
			
		SwVoidOnlineProcess.SwVoidAddSlotResponse(data);
	}
}
