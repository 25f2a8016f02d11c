/*
 * Runs the versus room screen: it shows one page at a time, collects mode, map, win condition and
 * difficulty from item clicks, and sends room requests through the network manager. Create and
 * join only set a waiting flag and a start time. Update then polls the Lobby each frame, moving to
 * the wait-for-partner page when a room ID or current room appears, or giving up after
 * WAIT_TIME_OUT seconds. Update also rebuilds the room list when the Lobby hands out a new list
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class VSRoomUIScript : MonoBehaviour, UIMsgListener
{
	/// <summary>
	/// Measured against Time.realtimeSinceStartup, so timescale changes don't stretch the wait.
	/// </summary>
	public const float WAIT_TIME_OUT = 10f;

	/// <summary>
	/// Cleared in OnDestroy only if it still refers to this object, so a newer instance is not
	/// wiped by an older one's destruction.
	/// </summary>
	public static VSRoomUIScript mInstance;

	public GameObject ListPage;
	public GameObject SearchPage;
	public GameObject ModeSelectPage;
	public GameObject MapSelectPage;
	public GameObject WinConditionSelectPage;
	public GameObject WaitParnterPage;
	public GameObject QuickJoinPVPPage;
	public GameObject QuickJoinPVEPage;

	public UIInput SearchInput;
	public GameObject SearchButton;
	public GameObject BackButton;
	public GameObject NextButton;
	public GameObject CreateButton;
	public GameObject StartButton;
	public RoomTemplateScript RoomTemplate;
	public UIGrid RoomGrid;
	public UILabel RoomInfo;

	private RoomPage mCurrentPage = RoomPage.PageSelect;
	private RoomRequestType mRequestType;
	private VSTarget mTarget;
	private byte mGameMode;
	private byte mMapID;
	private byte mWinCondition;
	private short mWinValue;
	private EDifficultMode mDiffMode;
	private bool mWaitingCreate;
	private bool mWaitingJoin;
	private float mWaitStartTime;
	/// <summary>
	/// Set through SetNeedUpdateDragContents so the highlight refresh runs once, in the next
	/// Update.
	/// </summary>
	private bool mNeedUpdateDragContents;
	/// <summary>
	/// Compared by reference in Update: a new list object triggers a rebuild, but changes inside
	/// the same list object do not.
	/// </summary>
	private List<RoomData> mShownRoomList;
	private List<RoomTemplateScript> mRoomList = new List<RoomTemplateScript>();
	/// <summary>
	/// Items that already have OnItemClick attached, so reopening a page never adds the handler
	/// twice.
	/// </summary>
	private List<VSRoomItemScript> mRegisteredItems = new List<VSRoomItemScript>();

	void Awake()
	{
		mInstance = this;
		// The template is only a source for clones in RefreshRoomList and stays hidden itself.
		RoomTemplate.gameObject.SetActive(false);
		UIEventListener.Get(SearchButton).onClick += OnButtonClick;
		UIEventListener.Get(BackButton).onClick += OnButtonClick;
		UIEventListener.Get(NextButton).onClick += OnButtonClick;
		UIEventListener.Get(CreateButton).onClick += OnButtonClick;
		UIEventListener.Get(StartButton).onClick += OnButtonClick;
		ChangePage(RoomPage.PageSelect);
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	void Update()
	{
		Lobby lobby = Lobby.GetInstance();
		// CreateRoom set the room ID to -1 first, so any ID of zero or more here is the new room.
		if (mWaitingCreate && lobby.GetCurrentRoomID() >= 0)
		{
			mWaitingCreate = false;
			UIMsgBox.instance.CloseMessage();
			if (mCurrentPage != RoomPage.WaitParnterPage)
			{
				GameApp.GetInstance().GetNetworkManager().SendRequest(new GetRoomDataRequest(lobby.GetCurrentRoomID()));
				ChangePage(RoomPage.WaitParnterPage);
			}
		}
		// JoinRoom and QuickJoin cleared CurrentRoom, so a non-null value means the join was
		// answered.
		if (mWaitingJoin && lobby.CurrentRoom != null)
		{
			mWaitingJoin = false;
			UIMsgBox.instance.CloseMessage();
			ChangePage(RoomPage.WaitParnterPage);
		}
		// Tested after both success checks, so a reply arriving in the timeout frame still counts.
		if ((mWaitingCreate || mWaitingJoin) && Time.realtimeSinceStartup - mWaitStartTime > WAIT_TIME_OUT)
		{
			mWaitingCreate = false;
			mWaitingJoin = false;
			UIMsgBox.instance.CloseMessage();
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
		}
		if ((mCurrentPage == RoomPage.ListPage || mCurrentPage == RoomPage.SearchPage) && mShownRoomList != lobby.RoomList)
		{
			RefreshRoomList();
		}
		if (mCurrentPage == RoomPage.WaitParnterPage)
		{
			RefreshRoomInfo();
		}
		if (mNeedUpdateDragContents)
		{
			mNeedUpdateDragContents = false;
			RefreshHighlight();
		}
	}

	public RoomPage GetCurrentPage()
	{
		return mCurrentPage;
	}

	public void OpenPage(RoomPage roomPage, RoomRequestType roomRequestType, VSTarget type)
	{
		gameObject.SetActive(true);
		mRequestType = roomRequestType;
		mTarget = type;
		// PVE starts on Mode.Boss and PVP on Mode.VS_TDM. Map 1, win condition 0, value 0 and
		// normal difficulty are the other defaults.
		mGameMode = type == VSTarget.PVE ? (byte)Mode.Boss : (byte)Mode.VS_TDM;
		mMapID = 1;
		mWinCondition = 0;
		mWinValue = 0;
		mDiffMode = EDifficultMode.NORMAL;
		ChangePage(roomPage);
		// Only the list page requests rooms on open; the reply reaches the screen later through
		// Lobby.RoomList in Update.
		if (roomPage == RoomPage.ListPage)
		{
			GameApp.GetInstance().GetNetworkManager().SendRequest(new GetRoomListRequest((byte)RoomRequestType.Join, GetRankID()));
		}
	}

	public void ChangePage(RoomPage roomPage)
	{
		// Must be set before the ShowPage calls, which compare each page against it.
		mCurrentPage = roomPage;
		ShowPage(ListPage, RoomPage.ListPage);
		ShowPage(SearchPage, RoomPage.SearchPage);
		ShowPage(ModeSelectPage, RoomPage.ModeSelectPage);
		ShowPage(MapSelectPage, RoomPage.MapSelectPage);
		ShowPage(WinConditionSelectPage, RoomPage.WinConditionSelectPage);
		ShowPage(WaitParnterPage, RoomPage.WaitParnterPage);
		ShowPage(QuickJoinPVPPage, RoomPage.QuickJoinPVPPage);
		ShowPage(QuickJoinPVEPage, RoomPage.QuickJoinPVEPage);
		// PVP flows mode → map → win condition → create, so Next shows on the mode page and the
		// PVP map page. PVE flows map → create, so Create shows on the PVE map page and the win
		// condition page.
		NextButton.SetActive(roomPage == RoomPage.ModeSelectPage || (roomPage == RoomPage.MapSelectPage && mTarget == VSTarget.PVP));
		CreateButton.SetActive(roomPage == RoomPage.WinConditionSelectPage || (roomPage == RoomPage.MapSelectPage && mTarget == VSTarget.PVE));
		// RefreshRoomInfo turns Start back on for the room master while on the wait page.
		StartButton.SetActive(false);
		RefreshHighlight();
	}

	private void ShowPage(GameObject page, RoomPage roomPage)
	{
		page.SetActive(mCurrentPage == roomPage);
		if (mCurrentPage != roomPage)
		{
			return;
		}
		// Items are gathered only from the shown page, inactive children included. Items on pages
		// never opened get no handler.
		foreach (VSRoomItemScript item in page.GetComponentsInChildren<VSRoomItemScript>(true))
		{
			if (!mRegisteredItems.Contains(item))
			{
				mRegisteredItems.Add(item);
				UIEventListener.Get(item.gameObject).onClick += OnItemClick;
			}
		}
	}

	public void InitMapsFocusOn(int mapIndex)
	{
		// For PVE, the matching map item also supplies mode and difficulty. If several items
		// match, the last one wins.
		mMapID = (byte)mapIndex;
		foreach (VSRoomItemScript item in mRegisteredItems)
		{
			if (item != null && item.PageType == RoomPage.MapSelectPage && item.id == mapIndex && mTarget == VSTarget.PVE)
			{
				mGameMode = (byte)item.mPVEMapMode;
				mDiffMode = item.mDiffMode;
			}
		}
		RefreshHighlight();
	}

	public void SetNeedUpdateDragContents()
	{
		mNeedUpdateDragContents = true;
	}

	public void OnCreateRoomFail()
	{
		mWaitingCreate = false;
		UIMsgBox.instance.CloseMessage();
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_ROOM_CREATE_FAILED"));
	}

	public void ReturnToLobby()
	{
		mWaitingCreate = false;
		mWaitingJoin = false;
		Lobby.GetInstance().IsMasterPlayer = false;
		// -1 marks no current room, matching the check Update uses while waiting to create.
		Lobby.GetInstance().SetCurrentRoomID(-1);
		ChangePage(RoomPage.PageSelect);
		gameObject.SetActive(false);
		if (LobbyScript.mInstance != null)
		{
			LobbyScript.mInstance.ShowLobbyUI();
		}
	}

	public void CreateRoom(byte gameMode, byte mapID, byte winCondition, short winValue, EDifficultMode diffMode)
	{
		Lobby.GetInstance().SetCurrentRoomID(-1);
		mWaitingJoin = false;
		mWaitingCreate = true;
		mWaitStartTime = Time.realtimeSinceStartup;
		GameApp.GetInstance().GetNetworkManager().SendRequest(new CreateRoomRequest(gameMode, mapID, winCondition, winValue, diffMode));
		// Passing this as listener makes OnMsgButtonClick close the box if a button is pressed.
		UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_PVP_CONNECT"), (byte)7);
	}

	private void JoinRoom(short roomID)
	{
		Lobby.GetInstance().CurrentRoom = null;
		mWaitingJoin = true;
		mWaitStartTime = Time.realtimeSinceStartup;
		GameApp.GetInstance().GetNetworkManager().SendRequest(new JoinRoomRequest(roomID, GetRankID(), 0));
		UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_PVP_CONNECT"), (byte)7);
	}

	private void QuickJoin()
	{
		Lobby.GetInstance().CurrentRoom = null;
		mWaitingJoin = true;
		mWaitStartTime = Time.realtimeSinceStartup;
		QuickJoinAdvancedRequest request = new QuickJoinAdvancedRequest((byte)mTarget, GetRankID(), 0, byte.MaxValue, mGameMode, mMapID, mWinCondition, mWinValue, true, 0, 0, mDiffMode);
		GameApp.GetInstance().GetNetworkManager().SendRequest(request);
		UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_PVP_CONNECT"), (byte)7);
	}

	private byte GetRankID()
	{
		return GameApp.GetInstance().GetUserState().GetRank().rankID;
	}

	private void OnItemClick(GameObject go)
	{
		VSRoomItemScript item = go.GetComponent<VSRoomItemScript>();
		// Unavailable items are ignored with no sound and no change of selection.
		if (!item.IsAvailabel())
		{
			return;
		}
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
		// Quick-join pages send a request right after the pick; the other pages only record the
		// choice.
		switch (item.PageType)
		{
		case RoomPage.ModeSelectPage:
			mGameMode = (byte)item.id;
			break;
		case RoomPage.MapSelectPage:
			InitMapsFocusOn(item.id);
			break;
		case RoomPage.WinConditionSelectPage:
			mWinCondition = item.mWinCondition;
			mWinValue = item.mWinValue;
			break;
		case RoomPage.QuickJoinPVPPage:
			mGameMode = (byte)item.id;
			QuickJoin();
			break;
		case RoomPage.QuickJoinPVEPage:
			// InitMapsFocusOn must run first so the PVE mode and difficulty it sets go into the
			// request.
			InitMapsFocusOn(item.id);
			QuickJoin();
			break;
		}
		RefreshHighlight();
	}

	private void OnRoomClick(GameObject go)
	{
		RoomTemplateScript room = go.GetComponent<RoomTemplateScript>();
		// Rooms that don't fit the player's level play the cancel sound and are not joined.
		if (!room.IsLevelFit())
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			return;
		}
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		JoinRoom((short)room.RoomID);
	}

	private void OnButtonClick(GameObject go)
	{
		if (go == BackButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			// Back steps through the create flow (win condition → map, PVP map → mode). From other
			// pages it returns to the lobby, leaving the room on the server first when on the wait
			// page.
			if (mCurrentPage == RoomPage.WinConditionSelectPage)
			{
				ChangePage(RoomPage.MapSelectPage);
			}
			else if (mCurrentPage == RoomPage.MapSelectPage && mTarget == VSTarget.PVP)
			{
				ChangePage(RoomPage.ModeSelectPage);
			}
			else
			{
				if (mCurrentPage == RoomPage.WaitParnterPage)
				{
					GameApp.GetInstance().GetNetworkManager().SendRequest(new LeaveRoomRequest());
				}
				ReturnToLobby();
			}
			return;
		}
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		if (go == NextButton)
		{
			// Next shows only on the mode page and the PVP map page, so anything but the mode page
			// leads to win condition.
			ChangePage(mCurrentPage == RoomPage.ModeSelectPage ? RoomPage.MapSelectPage : RoomPage.WinConditionSelectPage);
		}
		else if (go == CreateButton)
		{
			CreateRoom(mGameMode, mMapID, mWinCondition, mWinValue, mDiffMode);
		}
		else if (go == SearchButton)
		{
			GameApp.GetInstance().GetNetworkManager().SendRequest(new SearchRoomRequest(SearchInput.value));
		}
		else if (go == StartButton)
		{
			GameApp.GetInstance().GetNetworkManager().SendRequest(new StartGameRequest());
		}
	}

	private void RefreshHighlight()
	{
		// Only items on the current page change. A win condition item is highlighted only when
		// both its condition and its value match the stored ones.
		foreach (VSRoomItemScript item in mRegisteredItems)
		{
			if (item == null || item.PageType != mCurrentPage)
			{
				continue;
			}
			if (item.PageType == RoomPage.ModeSelectPage)
			{
				item.SetHighlight(item.id == mGameMode);
			}
			else if (item.PageType == RoomPage.MapSelectPage)
			{
				item.SetHighlight(item.id == mMapID);
			}
			else if (item.PageType == RoomPage.WinConditionSelectPage)
			{
				item.SetHighlight(item.mWinCondition == mWinCondition && item.mWinValue == mWinValue);
			}
		}
	}

	private void RefreshRoomList()
	{
		mShownRoomList = Lobby.GetInstance().RoomList;
		// Every clone is destroyed and rebuilt on each change rather than updated in place.
		foreach (RoomTemplateScript room in mRoomList)
		{
			Destroy(room.gameObject);
		}
		mRoomList.Clear();
		foreach (RoomData data in mShownRoomList)
		{
			GameObject obj = Instantiate(RoomTemplate.gameObject) as GameObject;
			obj.name = "Room" + data.roomID;
			obj.transform.parent = RoomGrid.transform;
			obj.SetActive(true);
			RoomTemplateScript room = obj.GetComponent<RoomTemplateScript>();
			// Rooms whose mode IsVsMode reports as versus are shown as PVP, and all others as PVE.
			VSTarget target = GameApp.GetInstance().GetGameMode().IsVsMode(data.gameMode) ? VSTarget.PVP : VSTarget.PVE;
			int count = 0;
			// Occupied seats are the non-null entries: seats [p, null, p, null] give 2 of 4.
			foreach (RoomPlayer player in data.seats)
			{
				if (player != null)
				{
					count++;
				}
			}
			room.Init(data.roomID, target, false, (Mode)data.gameMode, data.seats.Length, count, data.mapID, "Room " + data.roomID, false, 0, 0, (EDifficultMode)data.diffMode, 1, 255);
			UIEventListener.Get(obj).onClick += OnRoomClick;
			mRoomList.Add(room);
		}
		RoomGrid.Reposition();
	}

	private void RefreshRoomInfo()
	{
		RoomData room = Lobby.GetInstance().CurrentRoom;
		if (room == null)
		{
			return;
		}
		// Text is the mode's enum name and the map ID, then one line per occupied seat.
		string text = ((Mode)room.gameMode).ToString() + " " + room.mapID;
		foreach (RoomPlayer player in room.seats)
		{
			if (player != null)
			{
				text += "\n" + player.getPlayerName();
			}
		}
		RoomInfo.text = text;
		StartButton.SetActive(Lobby.GetInstance().IsMasterPlayer);
	}

	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		// Every button just closes the box, whichever was pressed.
		UIMsgBox.instance.CloseMessage();
	}
}
