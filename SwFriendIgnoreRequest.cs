/*
 * Turns down another player's friend request on the friend server.
 */
public class SwFriendIgnoreRequest : SwFriendRequest
{
	private int mSendFriendId;

	public SwFriendIgnoreRequest(int friendId)
	{
		mSendFriendId = friendId;
		mSign = Hash(mSendUserId.ToString() + mSendFriendId.ToString());
	}

	protected override string GetUrl()
	{
		return "http://" + mFriendServerAddress + "/Sw2/SwFriendIgnore?userId=" + mSendUserId + "&friendId=" + mSendFriendId + "&test=" + mSign;
	}
}
