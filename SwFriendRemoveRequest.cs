/*
 * Removes a friend on the friend server, then from the user's friend list.
 */
public class SwFriendRemoveRequest : SwFriendRequest
{
	private int mSendFriendId;

	public SwFriendRemoveRequest(int friendId)
	{
		mSendFriendId = friendId;
		// The base constructor has already set mSendUserId, so the signature hashes the user id,
		// then the friend id.
		mSign = Hash(mSendUserId.ToString() + mSendFriendId.ToString());
	}

	protected override string GetUrl()
	{
		return "http://" + mFriendServerAddress + "/Sw2/SwFriendRemove?userId=" + mSendUserId + "&friendId=" + mSendFriendId + "&test=" + mSign;
	}

	public override void ProcessLogic()
	{
		if (mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			// Only on success is the friend removed from the local dictionary, using the same id
			// sent to the server. Dictionary.Remove ignores a missing key.
			GameApp.GetInstance().GetUserState().GetFriendDictionary().Remove(mSendFriendId);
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
