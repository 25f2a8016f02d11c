/// <summary>
/// Asks SwVoidCheckServer with the online user's hashed id and passes the result to
/// SwVoidOnlineProcess.SwVoidCheckServerResponse unless verification is needed. None of its failure
/// handlers calls the base version. Apart from the first response error, which tries Verify, each
/// failure ends the IAP wait on IapScript and shows a message, and does nothing when no IapScript
/// exists.
/// </summary>
public class SwVoidCheckServerWWWRequest : SwVoidWWWRequest
{	
	public SwVoidCheckServerWWWRequest()
	{
		mResponseData = new SwVoidCheckServerResponseData();
		mSign = Hash(mSendUserId.ToString());
	}
	
	override protected string GetUrl()
	{
		return "http://" + mVoidServerAddress +
				"/Sw2/SwVoidCheckServer" + 
				"?userId=" + mSendUserId +
				"&test=" + mSign;
	}
	
	override public void ProcessLogic()
	{
		SwVoidCheckServerResponseData data = mResponseData as SwVoidCheckServerResponseData;
		
		if(NeedVerify(data.result))
			return;
		
		SwVoidOnlineProcess.SwVoidCheckServerResponse(data);
	}
	
	override public void OnTimeOut()
	{
		// Without an IapScript instance a timeout is silent.
		if(IapScript.mInstance != null)
		{
			IapScript.mInstance.WaitIAPResultEnd();
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
		}
	}
	
	override public void OnResponseError()
	{
		// An error before any verification retries through Verify once; afterwards it is handled
		// like a timeout.
		if(mHasVerified)
		{
			if(IapScript.mInstance != null)
			{
				IapScript.mInstance.WaitIAPResultEnd();
				UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
			}
		}
		else
			Verify();
	}
	
	override public void OnVerifyResponseError()
	{
		if(IapScript.mInstance != null)
		{
			IapScript.mInstance.WaitIAPResultEnd();
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
		}
	}
	
	override public void OnVerifyFail(int errorCode)
	{
		if(IapScript.mInstance != null)
		{
			IapScript.mInstance.WaitIAPResultEnd();
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
		}
	}
}
