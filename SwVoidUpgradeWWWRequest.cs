/*
 * Sends a signed upgrade request for one void and passes the parsed reply to SwVoidOnlineProcess,
 * unless verification must run first.
 */
using UnityEngine;

public class SwVoidUpgradeWWWRequest : SwVoidWWWRequest
{
	private int	mSendVoidId;

	public SwVoidUpgradeWWWRequest( int voidId)
	{
		mSendVoidId = voidId;
		mResponseData = new SwVoidUpgradeResponseData();

		// mSendUserId comes from the base constructor, which runs before this body.
		mSign = Hash(mSendUserId.ToString() + mSendVoidId.ToString());
	}
	
	#region implemented abstract members of WWWRequest

	protected override string GetUrl ()
	{
		string url = "http://" + mVoidServerAddress + "/Sw2/SwVoidUpgrade?userId=" + mSendUserId + "&voidId=" + mSendVoidId+"&test="+mSign;
		return url;
	}

	public override void ProcessLogic ()
	{
		SwVoidUpgradeResponseData data = mResponseData as SwVoidUpgradeResponseData;
		if (NeedVerify(data.result)) {
			return;
		}
		SwVoidOnlineProcess.SwVoidUpgradeResponse( data);
	}
	
	#endregion
}
