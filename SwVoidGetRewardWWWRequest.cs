/// <summary>
/// Reports a finished void run to SwVoidGetReward, sending kills, mode, stage, sub-stage and the
/// win flag, and passes the returned material types to SwVoidOnlineProcess.SwVoidGetRewardResponse.
/// All four failure handlers do the same thing. Each notifies ResultPageUI through
/// ReceiveSwVoidDropMessage and, if a game world exists, stores the response object with its result
/// set to VOID_UNKNOWN_ERROR as the world's VoidRewardData. None of them calls the base handler or
/// tries verification.
/// </summary>
public class SwVoidGetRewardWWWRequest : SwVoidWWWRequest
{	
	private int mSendVoidId;
	private int mSendTotalKill;
	private byte mSendMode;
	private byte mSendStageId;
	private byte mSendSubStageId;
	private byte mSendIsWin;	
	
	public SwVoidGetRewardWWWRequest(int swVoidId, int totalKill, byte difficultMode, byte stageId, byte subStageId, bool isWin)
	{
		mSendVoidId = swVoidId;
		mSendTotalKill = totalKill;
		mSendMode = difficultMode;
		mSendStageId = stageId;
		mSendSubStageId = subStageId;
		// The flag is stored as byte 1 or 0, so the hash and the URL carry a digit instead of bool
		// text.
		mSendIsWin = isWin ? (byte)1 : (byte)0;
		
		mResponseData = new SwVoidGetRewardResponseData();
		// Seven values are joined without separators: user 42, void 7, 130 kills, mode 1, stage 2,
		// sub-stage 3 and a win give Hash("4271301231").
		mSign = Hash(mSendUserId.ToString()+mSendVoidId.ToString()+mSendTotalKill.ToString()+mSendMode.ToString()+mSendStageId.ToString()+mSendSubStageId.ToString()+mSendIsWin.ToString());
	}
	
	override protected string GetUrl()
	{
		return "http://" + mVoidServerAddress +
				"/Sw2/SwVoidGetReward" + 
				"?userId=" + mSendUserId +
				"&voidId=" + mSendVoidId +
				"&totalKill=" + mSendTotalKill +
				"&difficultMode=" + mSendMode +
				"&stageId="  + mSendStageId +
				"&subStageId=" + mSendSubStageId +
				"&isWin="  + mSendIsWin +
				"&test=" + mSign;
	}

	override public void ProcessLogic()
	{
		SwVoidGetRewardResponseData data = mResponseData as SwVoidGetRewardResponseData;
		
		if(NeedVerify(data.result))
			return;
				
		SwVoidOnlineProcess.SwVoidGetRewardResponse(data);
	}
	
	override public void OnTimeOut()
	{
		if(ResultPageUI.mInstance != null)
		{
			ResultPageUI.mInstance.ReceiveSwVoidDropMessage();
		}
		if(GameApp.GetInstance().GetGameWorld() != null)
		{
			SwVoidGetRewardResponseData data = mResponseData as SwVoidGetRewardResponseData;
			// The reused response object is marked as failed, so the game world reads an error
			// result from VoidRewardData.
			data.result = SwErrorCode.VOID_UNKNOWN_ERROR;
			GameApp.GetInstance().GetGameWorld().VoidRewardData = data;
			
		}
	}
	
	override public void OnResponseError()
	{
		// A response error is handled like a timeout here; it never starts Verify.
		if(ResultPageUI.mInstance != null)
		{
			ResultPageUI.mInstance.ReceiveSwVoidDropMessage();
		}
		if(GameApp.GetInstance().GetGameWorld() != null)
		{
			SwVoidGetRewardResponseData data = mResponseData as SwVoidGetRewardResponseData;
			data.result = SwErrorCode.VOID_UNKNOWN_ERROR;
			GameApp.GetInstance().GetGameWorld().VoidRewardData = data;
		}
	}
	
	override public void OnVerifyResponseError()
	{
		if(ResultPageUI.mInstance != null)
		{
			ResultPageUI.mInstance.ReceiveSwVoidDropMessage();
		}
		if(GameApp.GetInstance().GetGameWorld() != null)
		{
			SwVoidGetRewardResponseData data = mResponseData as SwVoidGetRewardResponseData;
			data.result = SwErrorCode.VOID_UNKNOWN_ERROR;
			GameApp.GetInstance().GetGameWorld().VoidRewardData = data;
		}
	}
	
	override public void OnVerifyFail(int errorCode)
	{
		if(ResultPageUI.mInstance != null)
		{
			ResultPageUI.mInstance.ReceiveSwVoidDropMessage();
		}
		if(GameApp.GetInstance().GetGameWorld() != null)
		{
			SwVoidGetRewardResponseData data = mResponseData as SwVoidGetRewardResponseData;
			data.result = SwErrorCode.VOID_UNKNOWN_ERROR;
			GameApp.GetInstance().GetGameWorld().VoidRewardData = data;
		}
	}
}
