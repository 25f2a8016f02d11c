/*
 * Asks the friend server to send a friend request to another player.
 */
public class SwFriendAddRequest : SwFriendRequest
{
	private int mSendFriendId;

	public SwFriendAddRequest(int friendId)
	{
		mSendFriendId = friendId;
		mSign = Hash(mSendUserId.ToString() + mSendFriendId.ToString());
	}

	protected override string GetUrl()
	{
		return "http://" + mFriendServerAddress + "/Sw2/SwFriendAdd?userId=" + mSendUserId + "&friendId=" + mSendFriendId + "&test=" + mSign;
	}

	public override void ProcessLogic()
	{
		if (mReceiveErrorCode != SwErrorCode.SUCCESS)
		{
			UIMsgBox.instance.ShowErrorCodeMessage(mReceiveErrorCode);
		}
	}
}
