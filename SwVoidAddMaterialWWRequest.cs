/// <summary>
/// Calls SwVoidAddMaterial for the online user; the reply uses the full data-fetch layout, so it
/// goes through the same handler, and then the menu's last center icon is refreshed.
/// </summary>
public class SwVoidAddMaterialWWRequest : SwVoidWWWRequest
{	
	public SwVoidAddMaterialWWRequest()
	{
		mResponseData = new SwVoidGetDataResponseData();
	}
	
	override protected string GetUrl()
	{
		return "http://" + mVoidServerAddress +
				"/Sw2/SwVoidAddMaterial" + 
				"?userId=" + mSendUserId;
	}
	
	override public void ProcessLogic()
	{
		SwVoidGetDataResponseData data = mResponseData as SwVoidGetDataResponseData;
		
		if(NeedVerify(data.result))
			return;
				
		SwVoidOnlineProcess.SwVoidGetDataResponse(data);
		// Requires SwVoidMenuScript.mInstance to be set when the reply arrives.
		SwVoidMenuScript.mInstance.GetLastCenterIcon().Refresh();
	}
}
