/*
 * Fills a grid with one row per pending friend request and one per friend from the user state.
 * Every row is rebuilt on each refresh. The hidden row templates are cloned for each entry. Friend
 * rows also receive the friend's remain count and whether the page was opened for offline summon.
 * The close button plays a cancel sound and destroys the page.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendUI : MonoBehaviour, UIMsgListener
{
	/// <summary>
	/// Points at the latest page to wake. OnDestroy clears it only if it still points here.
	/// </summary>
	public static FriendUI mInstance;

	public FriendContent FriendTemplate;
	public FriendInvitationContent InvitationTemplate;
	public UIGrid FriendGrid;
	public UILabel FriendCount;
	public GameObject CloseButton;

	private bool mIsForOfflineSummon;
	private List<FriendContent> mFriendList = new List<FriendContent>();
	private List<FriendInvitationContent> mInvitationList = new List<FriendInvitationContent>();

	void Awake()
	{
		mInstance = this;
		FriendTemplate.gameObject.SetActive(false);
		InvitationTemplate.gameObject.SetActive(false);
		UIEventListener.Get(CloseButton).onClick += OnButtonClick;
	}

	void Start()
	{
		RefreshPage();
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	public void SetForOfflineSummon()
	{
		mIsForOfflineSummon = true;
		// Rebuilds at once so that the existing friend rows are recreated with the new flag.
		RefreshPage();
	}

	public void RefreshPage()
	{
		// Old rows are destroyed and the lists emptied before cloning, so repeated refreshes do
		// not stack duplicate rows.
		foreach (FriendContent content in mFriendList)
		{
			Destroy(content.gameObject);
		}
		mFriendList.Clear();
		foreach (FriendInvitationContent invitation in mInvitationList)
		{
			Destroy(invitation.gameObject);
		}
		mInvitationList.Clear();
		UserState userState = GameApp.GetInstance().GetUserState();
		foreach (OnlineFriend request in userState.GetRequestList())
		{
			GameObject obj = Instantiate(InvitationTemplate.gameObject) as GameObject;
			obj.name = "Invitation" + request.GetUserId();
			obj.transform.parent = FriendGrid.transform;
			obj.SetActive(true);
			FriendInvitationContent invitation = obj.GetComponent<FriendInvitationContent>();
			invitation.Init(request);
			mInvitationList.Add(invitation);
		}
		Dictionary<int, int> remainDictionary = userState.GetFriendRemainDictionary();
		foreach (OnlineFriend friend in userState.GetFriendDictionary().Values)
		{
			GameObject obj = Instantiate(FriendTemplate.gameObject) as GameObject;
			obj.name = "Friend" + friend.GetUserId();
			obj.transform.parent = FriendGrid.transform;
			obj.SetActive(true);
			FriendContent content = obj.GetComponent<FriendContent>();
			// A friend with no entry keeps remain 0, since TryGetValue writes the default value on
			// a miss.
			int remain = 0;
			remainDictionary.TryGetValue(friend.GetUserId(), out remain);
			content.Init(friend, mIsForOfflineSummon, remain);
			mFriendList.Add(content);
		}
		FriendGrid.Reposition();
		// The count covers friends only; invitation rows are not included.
		FriendCount.text = mFriendList.Count.ToString();
	}

	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		// Any button on any message box just closes the box.
		UIMsgBox.instance.CloseMessage();
	}

	private void OnButtonClick(GameObject go)
	{
		if (go == CloseButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			Destroy(gameObject);
		}
	}
}
