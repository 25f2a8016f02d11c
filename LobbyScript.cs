/*
 * Drives the online lobby screen. It marks the game as internet multiplayer, shows the player's
 * name and rank, wires the daily bonus, loadout and back buttons, and reports the friend type to
 * the server. Each frame it pumps the time manager and received packets, and once the login reward
 * list arrives it may open the daily bonus a single time. Leaving clears the room, drops the
 * network and loads the main menu.
 */
using UnityEngine;

public class LobbyScript : MonoBehaviour, UIMsgListener
{
	public static LobbyScript mInstance;

	public GameObject LobbyPage;
	public VSSelectionScript PVE;
	public VSSelectionScript PVP;
	public LoadoutUIScript LoadoutUI;
	public UIDailyBonus DailyBonus;
	public TweenAlpha DailyBonusAlpha;
	public PvpExpIapUI pvpExpIap;
	public GameObject DailyBonusButton;
	public GameObject LoadoutButton;
	public GameObject BackButton;
	public UILabel PlayerName;
	public UILabel PlayerRank;

	public bool IsShowExtraGoldAndMithril = false;

	private bool mDailyBonusChecked = false;

	void Awake()
	{
		mInstance = this;
		GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.MultiPlayer_Internet;
		UIEventListener.Get(DailyBonusButton).onClick += OnButtonClick;
		UIEventListener.Get(LoadoutButton).onClick += OnButtonClick;
		UIEventListener.Get(BackButton).onClick += OnButtonClick;
	}

	void Start()
	{
		DailyBonus.gameObject.SetActive(false);
		pvpExpIap.gameObject.SetActive(false);
		LoadoutUI.gameObject.SetActive(false);
		// The tween runs only while the reward has not been received.
		DailyBonusAlpha.enabled = !DailyBonusManager.GetInstance().GetHasRecievedReward();
		UserState userState = GameApp.GetInstance().GetUserState();
		PlayerName.text = Lobby.GetInstance().GetUserName();
		PlayerRank.text = Rank.GetRankLevelString(userState.GetRank().rankID);
		ShowLobbyUI();
		NetworkManager networkManager = GameApp.GetInstance().GetNetworkManager();
		if (networkManager != null)
		{
			networkManager.SendRequest(new UploadTFRequest(userState.GetFriendType() == FriendType.Twitter, userState.GetFriendType() == FriendType.Facebook));
		}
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
		NetworkManager networkManager = GameApp.GetInstance().GetNetworkManager();
		if (networkManager != null)
		{
			// Time and packets advance only while a network manager exists.
			TimeManager.GetInstance().Loop();
			networkManager.ProcessReceivedPackets();
		}
		// The flag is set as soon as the reward list exists, even when the bonus is not shown, so
		// the check never repeats. The check is also skipped while IsShowExtraGoldAndMithril is
		// set.
		if (!mDailyBonusChecked && !IsShowExtraGoldAndMithril && DailyBonusManager.GetInstance().GetLoginRewardList() != null)
		{
			mDailyBonusChecked = true;
			if (!DailyBonusManager.GetInstance().GetHasRecievedReward() && LobbyPage.activeSelf)
			{
				DailyBonusManager.GetInstance().AutoShowInUI(UIDailyBonus.EDailyBonusState.LOGIN);
			}
		}
	}

	public void ShowLobbyUI()
	{
		LobbyPage.SetActive(true);
	}

	public void HideLobbyPage()
	{
		LobbyPage.SetActive(false);
	}

	public void OpenDailyBonusPage()
	{
		DailyBonus.gameObject.SetActive(true);
	}

	public void CheckFriendNotify()
	{
		if (FriendUI.mInstance != null)
		{
			FriendUI.mInstance.RefreshPage();
		}
	}

	public void OnRegistComplete()
	{
		UIMsgBox.instance.CloseMessage();
		GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_Register();
		ShowLobbyUI();
	}

	private void OnButtonClick(GameObject go)
	{
		if (go == DailyBonusButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			OpenDailyBonusPage();
		}
		else if (go == LoadoutButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			HideLobbyPage();
			LoadoutUI.ShowLoadoutUI();
		}
		else if (go == BackButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			BackToMainMenu();
		}
	}

	private void BackToMainMenu()
	{
		// Room id -1 also clears Lobby.CurrentRoom, so no stale room survives the network
		// teardown.
		Lobby.GetInstance().SetCurrentRoomID(-1);
		GameApp.GetInstance().DestoryNetWork();
		Application.LoadLevel("MainMenu");
	}

	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		// The message box is closed first, whatever its event or button.
		UIMsgBox.instance.CloseMessage();
		if (whichMsg.EventId == (int)UIMsgBox.MsgBoxEvents.IDC_MSG_ONLINE_CREATE_ROOM)
		{
			// Without the room UI, the create-room answer is dropped.
			if (VSRoomUIScript.mInstance == null)
			{
				return;
			}
			if (buttonId == UIMsg.UIMsgButton.OK)
			{
				CreateRoomData data = GlobalData.CreateRoomData;
				// A zero condition or a zero value selects the random pair. For example, condition
				// 1 with value 0 still uses both random fields.
				bool random = data.mWinCondition == 0 || data.mWinValue == 0;
				VSRoomUIScript.mInstance.CreateRoom(data.mGameMode, data.mMapID,
					random ? data.mRandomWinCondition : data.mWinCondition,
					random ? data.mRandomWinValue : data.mWinValue, (EDifficultMode)data.mDiffMode);
			}
			else
			{
				VSRoomUIScript.mInstance.ReturnToLobby();
			}
		}
		else if (whichMsg.EventId == 16 || whichMsg.EventId == 17 || whichMsg.EventId == 18)
		{
			BackToMainMenu();
		}
	}
}
