/*
 * Accepts another player's friend request; the friend server answers with the new friend's data.
 */
public class SwFriendAcceptRequest : SwFriendRequest
{
	private int mSendFriendId;
	private OnlineFriendResponseData mReceiveFriend;

	public SwFriendAcceptRequest(int friendId)
	{
		mSendFriendId = friendId;
		// mSendUserId is already set here because the base constructor runs first. The signature
		// hashes the user id followed by the friend id.
		mSign = Hash(mSendUserId.ToString() + mSendFriendId.ToString());
	}

	protected override string GetUrl()
	{
		return "http://" + mFriendServerAddress + "/Sw2/SwFriendAccept?userId=" + mSendUserId + "&friendId=" + mSendFriendId + "&test=" + mSign;
	}

	protected override void ReadData(BytesBuffer bb)
	{
		mReceiveErrorCode = bb.ReadInt();
		// Friend data follows only on success; otherwise mReceiveFriend stays null.
		if (mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			mReceiveFriend = new OnlineFriendResponseData();
			mReceiveFriend.ReadData(bb);
		}
	}

	public override void ProcessLogic()
	{
		// Any open message box is closed first, whether or not the request succeeded.
		UIMsgBox.instance.CloseMessage();
		if (mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			UserState userState = GameApp.GetInstance().GetUserState();
			OnlineFriend friend = new OnlineFriend(mReceiveFriend);
			userState.GetFriendDictionary()[friend.GetUserId()] = friend;
			// The new friend's remaining count starts at its maximum, and the pending request from
			// that friend is then dropped.
			userState.GetFriendRemainDictionary()[friend.GetUserId()] = friend.GetMaxCount();
			userState.RemoveRequest(friend);
			if (FriendUI.mInstance != null)
			{
				FriendUI.mInstance.RefreshPage();
			}
		}
		else
		{
			UIMsgBox.instance.ShowErrorCodeMessage(mReceiveErrorCode);
		}
	}
}
