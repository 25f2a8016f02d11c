/*
 * Shows one incoming friend request as a row with Accept and Reject buttons. Init shows the
 * requester's name and rank, and each button sends a server request keyed by the requester's user
 * id. Accept then shows a message through FriendUI. Reject also drops the request from the local
 * user state and refreshes the FriendUI page at once.
 */
using UnityEngine;

public class FriendInvitationContent : MonoBehaviour 
{
	public UILabel PlayerName;
	public UISprite Head;
	public UISprite RankIcon;
	public UILabel RankLevel;
    public GameObject AcceptButton;
    public GameObject RejectButton;

    public GameObject AcceptHighlight;
    public GameObject RejectHighlight;

    /// <summary>
    /// Init sets this, and both click handlers read its user id, so Init must run before either
    /// button is clicked.
    /// </summary>
    private OnlineFriend mFriend;

	void Awake()
	{
        UIEventListener.Get(AcceptButton).onClick += OnButtonClick;
        UIEventListener.Get(RejectButton).onClick += OnButtonClick;
		
		UIEventListener.Get(AcceptButton).onPress += OnButtonPress;
		UIEventListener.Get(RejectButton).onPress += OnButtonPress;
	}

    public void Init(OnlineFriend friend)
    {
        mFriend = friend;

        PlayerName.text = mFriend.GetName();

        // The rank is worked out from the friend's experience through the user state, the same way
        // as in FriendContent.
        int rankID = GameApp.GetInstance().GetUserState().GetRank(mFriend.GetExp()).rankID;
        RankIcon.spriteName = Rank.GetRankIconName(rankID);
        RankLevel.text = Rank.GetRankLevelString(rankID);
    }

    private void OnButtonClick(GameObject go)
    {
        if (go == AcceptButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

            // Send Accept Request
            SwFriendAcceptRequest request = new SwFriendAcceptRequest(mFriend.GetUserId());
            GameApp.GetInstance().GetWWWManager().SendRequest(request);
            // The message uses FriendUI.mInstance as its listener, so it is skipped when no friend
            // screen exists; the request is sent either way.
            if (FriendUI.mInstance != null)
            {
                UIMsgBox.instance.ShowMessage(FriendUI.mInstance, 
			                 LocalizationManager.GetInstance().GetString("LOC_MESSEGE_22"), (byte)7);
            }
        }
        else if (go == RejectButton)
        {
            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);

            SwFriendIgnoreRequest request = new SwFriendIgnoreRequest(mFriend.GetUserId());
            GameApp.GetInstance().GetWWWManager().SendRequest(request);

            // The local removal and refresh happen straight away, without waiting for a reply to
            // the ignore request.
            GameApp.GetInstance().GetUserState().RemoveRequest(mFriend);

            if (FriendUI.mInstance != null)
            {
                FriendUI.mInstance.RefreshPage();
            }

        }
    }

    /// <summary>
    /// Each button's highlight shows while it is held and hides on release.
    /// </summary>
    private void OnButtonPress(GameObject go, bool isPress)
    {
        if(go == AcceptButton)
        {
            AcceptHighlight.SetActive(isPress);
        }
        else if(go == RejectButton)
        {
            RejectHighlight.SetActive(isPress);
        }
    }
}
