/*
 * Sends a signed upgrade confirmation for one void and parses the reply into
 * SwVoidUpgradeConfirmResponseData. The reply is forwarded unless the account first needs
 * verifying.
 */
using UnityEngine;

public class SwVoidUpgradeConfirmWWWRequest : SwVoidWWWRequest
{
	private int	mSendVoidId;
	
	public SwVoidUpgradeConfirmWWWRequest( int voidId)
	{
		mSendVoidId = voidId;
		mResponseData = new SwVoidUpgradeConfirmResponseData();
		
		// Signs the user id and void id joined as text, the same scheme the resolve and upgrade
		// requests use.
		mSign = Hash(mSendUserId.ToString() + mSendVoidId.ToString());
	}
	
	#region implemented abstract members of WWWRequest
	
	protected override string GetUrl ()
	{
		string url = "http://" + mVoidServerAddress + "/Sw2/SwVoidUpgradeConfirm?userId=" + mSendUserId + "&voidId=" + mSendVoidId+"&test="+mSign;
		return url;
	}
	
	public override void ProcessLogic ()
	{
		SwVoidUpgradeConfirmResponseData data = mResponseData as SwVoidUpgradeConfirmResponseData;
		if (NeedVerify(data.result)) {
			return;
		}
		SwVoidOnlineProcess.SwVoidUpgradeConfirmResopnse( data);
	}
	
	#endregion
}
