/*
 * Tells the friend server the user's new nickname after a rename.
 */
public class SwFriendRenameRequest : SwFriendRequest
{
	private string mSendName;

	public SwFriendRenameRequest()
	{
		mSendName = GameApp.GetInstance().GetUserState().GetOnlineNickname();
		mSign = Hash(mSendUserId.ToString() + mSendName);
	}

	protected override string GetUrl()
	{
		return "http://" + mFriendServerAddress + "/Sw2/SwFriendRename?userId=" + mSendUserId + "&userName=" + ToBase64String(mSendName) + "&test=" + mSign;
	}
}
