/// <summary>
/// Asks SwVoidGetRandomDrop for the drops of one void, difficulty mode, stage and sub-stage, and
/// passes the reply to SwVoidOnlineProcess.SwVoidGetRandomDropResponse unless verification is
/// needed. Timeouts and errors are overridden with empty bodies, so a failed call shows nothing and
/// stores nothing.
/// </summary>
public class SwVoidGetRandomDropWWWRequest : SwVoidWWWRequest
{	
	private int mSendVoidId;
	private byte mSendMode;
	private byte mSendStageId;
	private byte mSendSubStageId;
	
	public SwVoidGetRandomDropWWWRequest(int swVoidId, byte mMode, byte stageId, byte subStageId)
	{
		mSendVoidId = swVoidId;
		mSendMode = mMode;
		mSendStageId = stageId;
		mSendSubStageId = subStageId;
		
		mResponseData = new SwVoidGetRandomDropResponseData();
		// Values are joined without separators in URL order: user 42, void 7, mode 1, stage 2 and
		// sub-stage 3 give Hash("427123").
		mSign = Hash(mSendUserId.ToString()+mSendVoidId.ToString()+mSendMode.ToString()+mSendStageId.ToString()+mSendSubStageId.ToString());
	}
	
	override protected string GetUrl()
	{
		return "http://" + mVoidServerAddress +
				"/Sw2/SwVoidGetRandomDrop" + 
				"?userId=" + mSendUserId +
				"&voidId=" + mSendVoidId+
				"&difficultMode=" + mSendMode +
				"&stageId=" + mSendStageId +
				"&subStageId=" + mSendSubStageId +
				"&test=" + mSign;
	}

	override public void ProcessLogic()
	{
		SwVoidGetRandomDropResponseData data = mResponseData as SwVoidGetRandomDropResponseData;
		
		if(NeedVerify(data.result))
			return;
				
		SwVoidOnlineProcess.SwVoidGetRandomDropResponse(data);
	}
	
	override public void OnTimeOut()
	{
	}
	
	override public void OnResponseError()
	{
	}
	
	override public void OnVerifyResponseError()
	{
	}
	
	override public void OnVerifyFail(int errorCode)
	{
	}
}
