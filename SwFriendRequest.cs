/*
 * Base of the friend server's requests (/Sw2/SwFriend*): the friend server's address and the
 * user id that the account login handed out.
 */
public class SwFriendRequest : WWWRequest
{
	protected string mFriendServerAddress;
	protected int mSendUserId;

	public SwFriendRequest()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		mFriendServerAddress = userState.GetServerAddress() + ":" + userState.GetFriendServerPort();
		mSendUserId = userState.GetOnlineUserId();
	}

	protected override void ReadData(BytesBuffer bb)
	{
		mReceiveErrorCode = bb.ReadInt();
	}
}
