/// <summary>
/// Calls SwVoidGetFirstBossStaticMaterials for the online user with a hash of the user id, and
/// hands the result code to SwVoidOnlineProcess.GetFirstBossStaticMaterialsResponse unless the
/// result asks for account verification.
/// </summary>
public class SwVoidGetFirstBossStaticMaterialsWWWRequest : SwVoidWWWRequest
{	
	public SwVoidGetFirstBossStaticMaterialsWWWRequest()
	{
		mResponseData = new SwVoidGetFirstBossStaticMaterialsResponseData();
		mSign = Hash(mSendUserId.ToString());
	}
	
	override protected string GetUrl()
	{
		return "http://" + mVoidServerAddress +
				"/Sw2/SwVoidGetFirstBossStaticMaterials" + 
				"?userId=" + mSendUserId +
				"&test=" + mSign;
	}
	
	override public void ProcessLogic()
	{
		SwVoidGetFirstBossStaticMaterialsResponseData data = mResponseData as SwVoidGetFirstBossStaticMaterialsResponseData;
		
		if(NeedVerify(data.result))
			return;
		
		SwVoidOnlineProcess.GetFirstBossStaticMaterialsResponse(data);
	}
}
