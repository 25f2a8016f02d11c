/*
 * Sends a signed request to resolve one void and hands a successful parsed reply to
 * SwVoidOnlineProcess.
 */
using UnityEngine;

public class SwVoidResolveWWWRequest : SwVoidWWWRequest
{
	private int mSendVoidId;

	public SwVoidResolveWWWRequest( int voidId)
	{
		mSendVoidId = voidId;
		mResponseData = new SwVoidResolveResponseData();

		// The signed string is the two ids joined as text: user 12 and void 345 give "12345".
		mSign = Hash(mSendUserId.ToString() + mSendVoidId.ToString());
	}
	
	#region implemented abstract members of SwVoidWWWRequest
	protected override string GetUrl ()
	{
		string url = "http://" + mVoidServerAddress + "/Sw2/SwVoidResolve?userId=" + mSendUserId + "&voidId=" + mSendVoidId + "&test="+mSign;
		return url;
	}

	public override void ProcessLogic ()
	{
		SwVoidResolveResponseData data = mResponseData as SwVoidResolveResponseData;
		if (NeedVerify(data.result)) {
			return;
		}
		SwVoidOnlineProcess.SwVoidResolveResponse(data);
	}
	#endregion
}
