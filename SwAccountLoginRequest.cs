/*
 * Logs the stored account in through the login server and, on success, hands the session over to a
 * game server. GetUrl builds the query from the email and password already held in UserState plus
 * device details, and computes mSign from the UUID. ReadData parses the binary reply into the
 * mReceive fields, whose layout depends on the error code and the login type. ProcessLogic then
 * copies those fields into UserState, saves, requests the friend list and connects through
 * whichever menu or lobby script has an instance. OnTimeOut and OnResponseError only show a
 * message box whose text depends on mIsRegist.
 */
using System;
using UnityEngine;
using MainMenu2DScript = MainMenuScript;

public class SwAccountLoginRequest : SwLoginRequest
{
	/// <summary>
	/// Kind of login the server reports; it decides which extra strings ReadData reads and how
	/// ProcessLogic sets the nickname and the user type.
	/// </summary>
	protected ELoginType mReceiveLoginType;

	protected string mReceiveEmail;

	protected string mReceiveName;

	protected string mReceivePassword;

	protected int mReceiveUserId;

	protected string mReceiveIp;

	/// <summary>
	/// Port of the logic server; unlike the other two ports it is never stored in UserState, only
	/// passed to ConnectToGameServer.
	/// </summary>
	protected int mReceiveLogicServerPort;

	protected int mReceiveVoidServerPort;

	protected int mReceiveFriendServerPort;

	/// <summary>
	/// Read from the reply and forwarded unchanged to SwFriendGetRequest, ConnectToGameServer and
	/// RoleLoginRequest.
	/// </summary>
	protected string mReceiveDate;

	protected int mReceiveBonusMithril;

	protected int mReceiveCompensateMithril;

	protected int mReceiveBonusGold;

	protected int mReceiveCompensateGold;

	protected int mReceiveCompensateExp;

	protected bool mReceiveCompensateMaterial;

	protected ServerType mReceiveServerType;

	/// <summary>
	/// SwAccountRegistRequest passes true here after a successful registration; the flag goes on to
	/// the game-server connection and selects the message text on timeout or response error.
	/// </summary>
	protected bool mIsRegist;

	public SwAccountLoginRequest(bool isRegist)
	{
		this.mIsRegist = isRegist;
	}

	protected override string GetUrl()
	{
		string uUID = GameApp.GetInstance().UUID;
		// mSign is set as a side effect of building the URL, so it exists only after GetUrl has
		// run; it is appended as the test parameter without going through ToBase64String.
		this.mSign = SwLoginRequest.Hash(uUID);
		UserState userState = GameApp.GetInstance().GetUserState();
		// Email and password are read from UserState, so they must be set before this request is
		// sent; SwAccountRegistRequest stores them before it sends one.
		return "http://" + SwLoginRequest.LOGIN_SERVER_ADDRESS + "/Sw2/SwAccountLogin?email=" + SwLoginRequest.ToBase64String(userState.GetOnlineEmail()) + "&pwd=" + SwLoginRequest.ToBase64String(userState.GetOnlinePassword()) + "&udid=" + SwLoginRequest.ToBase64String(uUID) + "&mac=" + SwLoginRequest.ToBase64String(GameApp.GetInstance().MacAddress) + "&ver=" + SwLoginRequest.ToBase64String("124") + "&device=" + SwLoginRequest.ToBase64String(SwLoginRequest.Device) + "&os=" + SwLoginRequest.ToBase64String(SwLoginRequest.OS) + "&platform=" + SwLoginRequest.ToBase64String(((int)SwLoginRequest.Platform).ToString()) + "&test=" + this.mSign;
	}

	protected override void ReadData(BytesBuffer bb)
	{
		// On any failure only the error code is read, and every other field keeps its default.
		this.mReceiveErrorCode = bb.ReadInt();
		if (this.mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			// Fields must be read in exactly this order because each read advances the buffer; one
			// missing or extra read would shift every later value.
			this.mReceiveLoginType = (ELoginType)bb.ReadByte();
			this.mReceiveUserId = bb.ReadInt();
			this.mReceiveIp = bb.ReadStringShortLength();
			this.mReceiveLogicServerPort = (int)bb.ReadShort();
			this.mReceiveVoidServerPort = (int)bb.ReadShort();
			this.mReceiveFriendServerPort = (int)bb.ReadShort();
			this.mReceiveDate = bb.ReadStringShortLength();
			this.mReceiveBonusMithril = bb.ReadInt();
			this.mReceiveCompensateMithril = bb.ReadInt();
			this.mReceiveBonusGold = bb.ReadInt();
			this.mReceiveCompensateGold = bb.ReadInt();
			// default(ELoginType) is the enum's zero value. For that type the reply carries one
			// nickname string, for SUCCESS_BIND it carries email, name and password, and for other
			// types neither.
			if (this.mReceiveLoginType == default(ELoginType))
			{
				this.mReceiveName = bb.ReadStringShortLength();
			}
			if (this.mReceiveLoginType == ELoginType.SUCCESS_BIND)
			{
				this.mReceiveEmail = bb.ReadStringShortLength();
				this.mReceiveName = bb.ReadStringShortLength();
				this.mReceivePassword = bb.ReadStringShortLength();
			}
			// These three trailing fields are read for every login type, after any type-specific
			// strings.
			this.mReceiveCompensateExp = bb.ReadInt();
			this.mReceiveServerType = (ServerType)bb.ReadByte();
			this.mReceiveCompensateMaterial = bb.ReadBool();
		}
	}

	public override void ProcessLogic()
	{
		if (this.mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			// Server values are copied into UserState before Save, so the saved state includes
			// them.
			UserState userState = GameApp.GetInstance().GetUserState();
			userState.SetOnlineUserId(this.mReceiveUserId);
			userState.SetServerAddress(this.mReceiveIp);
			userState.SetVoidServerPort(this.mReceiveVoidServerPort);
			userState.SetFriendServerPort(this.mReceiveFriendServerPort);
			userState.SetBonusMithril(this.mReceiveBonusMithril);
			userState.SetCompensateMithril(this.mReceiveCompensateMithril);
			userState.SetBonusGold(this.mReceiveBonusGold);
			userState.SetCompensateGold(this.mReceiveCompensateGold);
			userState.SetCompensateExp(this.mReceiveCompensateExp);
			userState.SetCompensateMaterial(this.mReceiveCompensateMaterial);
			if (this.mReceiveLoginType == default(ELoginType))
			{
				userState.SetOnlineNickname(this.mReceiveName);
			}
			if (this.mReceiveLoginType == ELoginType.SUCCESS_BIND)
			{
				userState.SetOnlineRegisted(true);
				userState.SetOnlineEmail(this.mReceiveEmail);
				userState.SetOnlineNickname(this.mReceiveName);
				userState.SetOnlinePassword(this.mReceivePassword);
			}
			// Every login type other than SUCCESS_ANONYMOUS is treated as a full user.
			EUserType userType = EUserType.USER;
			if (this.mReceiveLoginType == ELoginType.SUCCESS_ANONYMOUS)
			{
				userType = EUserType.GUEST;
				userState.SetGuestRegisted(true);
				// Anonymous logins get a generated nickname that overwrites any earlier one; for
				// example, user id 1042 gives "Guest1042".
				userState.SetOnlineNickname("Guest" + this.mReceiveUserId);
			}
			// Save runs after every UserState change in this branch, including the guest nickname.
			GameApp.GetInstance().Save();
			// The lobby takes its name from UserState, so it shows whichever nickname the branches
			// above set last.
			Lobby.GetInstance().SetUserName(userState.GetOnlineNickname());
			Lobby.GetInstance().SetLoginTime(DateTime.Now);
			Lobby.GetInstance().CurrentServerType = this.mReceiveServerType;
			// The friend list is requested over the WWW manager, separately from the game-server
			// connection that follows.
			SwFriendGetRequest request = new SwFriendGetRequest(this.mReceiveDate);
			GameApp.GetInstance().GetWWWManager().SendRequest(request);
			// Only the first script found with a live instance connects, checked in this order.
			if (MainMenuScript.mInstance != null)
			{
				MainMenuScript.mInstance.ConnectToGameServer(this.mReceiveIp, this.mReceiveLogicServerPort, this.mReceiveUserId, this.mReceiveDate, userType, this.mIsRegist);
			}
			else if (MainMenu2DScript.mInstance != null)
			{
				MainMenu2DScript.mInstance.ConnectToGameServer(this.mReceiveIp, this.mReceiveLogicServerPort, this.mReceiveUserId, this.mReceiveDate, userType, this.mIsRegist);
			}
			else if (LobbyScript.mInstance != null)
			{
				// When only the lobby is open, the role login goes straight to the network manager
				// instead of through ConnectToGameServer, using the user name just set on the
				// lobby.
				RoleLoginRequest r = new RoleLoginRequest(Lobby.GetInstance().GetUserName(), this.mReceiveUserId, this.mReceiveDate, (byte)userType, this.mIsRegist);
				GameApp.GetInstance().GetNetworkManager().SendRequest(r);
				if (LobbyScript.mInstance != null)
				{
					UIMsgBox.instance.ShowMessage(LobbyScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_PVP_CONNECT"), 7);
				}
				else if (MainMenu2DScript.mInstance != null)
				{
					UIMsgBox.instance.ShowMessage(MainMenu2DScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_PVP_CONNECT"), 7);
				}
			}
		}
		else if (this.mReceiveErrorCode == SwErrorCode.LOGIN_VERSION_MISMATCH)
		{
			if (MainMenuScript.mInstance != null)
			{
				UIMsgBox.instance.ShowErrorCodeMessage(MainMenuScript.mInstance, this.mReceiveErrorCode, 16);
			}
			else if (MainMenu2DScript.mInstance != null)
			{
				UIMsgBox.instance.ShowErrorCodeMessage(MainMenu2DScript.mInstance, this.mReceiveErrorCode, 16);
			}
			else if (LobbyScript.mInstance != null)
			{
				UIMsgBox.instance.ShowErrorCodeMessage(LobbyScript.mInstance, this.mReceiveErrorCode, 16);
			}
		}
		else if (this.mReceiveErrorCode == SwErrorCode.LOGIN_PASSWORD_INCORRECT)
		{
			// A wrong password closes the current box and opens the new-password prefab instead of
			// showing an error message.
			UIMsgBox.instance.CloseMessage();
			GameObject newPasswordUIPrefab = Resources.Load("UI/Menu/OptionUI/Prefab/NewPasswordUI") as GameObject;
			GameObject newPasswordUI = (GameObject)UnityEngine.Object.Instantiate(newPasswordUIPrefab, new Vector3(0f, 1500f, 0f), Quaternion.identity);
		}
		else if (MainMenuScript.mInstance != null)
		{
			// Any other error code is shown on the first open page, with a different last argument
			// than the version-mismatch case.
			UIMsgBox.instance.ShowErrorCodeMessage(MainMenuScript.mInstance, this.mReceiveErrorCode, 17);
		}
		else if (MainMenu2DScript.mInstance != null)
		{
			UIMsgBox.instance.ShowErrorCodeMessage(MainMenu2DScript.mInstance, this.mReceiveErrorCode, 17);
		}
		else if (LobbyScript.mInstance != null)
		{
			UIMsgBox.instance.ShowErrorCodeMessage(LobbyScript.mInstance, this.mReceiveErrorCode, 17);
		}
	}

	/// <summary>
	/// When mIsRegist is set and UserState already marks the account as registered, the text is
	/// LOC_MESSEGE_29; otherwise it is LOC_MESSEGE_7. It is shown on the first open page.
	/// </summary>
	public override void OnTimeOut()
	{
		if (this.mIsRegist && GameApp.GetInstance().GetUserState().GetOnlineRegisted())
		{
			if (MainMenuScript.mInstance != null)
			{
				UIMsgBox.instance.ShowMessage(MainMenuScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_29"), 1, 18);
			}
			else if (MainMenu2DScript.mInstance != null)
			{
				UIMsgBox.instance.ShowMessage(MainMenu2DScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_29"), 1, 18);
			}
			else if (LobbyScript.mInstance != null)
			{
				UIMsgBox.instance.ShowMessage(LobbyScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_29"), 1, 18);
			}
		}
		else if (MainMenuScript.mInstance != null)
		{
			UIMsgBox.instance.ShowMessage(MainMenuScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 18);
		}
		else if (MainMenu2DScript.mInstance != null)
		{
			UIMsgBox.instance.ShowMessage(MainMenu2DScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 18);
		}
		else if (LobbyScript.mInstance != null)
		{
			UIMsgBox.instance.ShowMessage(LobbyScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 18);
		}
	}

	/// <summary>
	/// Chooses its text the same way as OnTimeOut and differs only in the last ShowMessage
	/// argument, 17 instead of 18.
	/// </summary>
	public override void OnResponseError()
	{
		if (this.mIsRegist && GameApp.GetInstance().GetUserState().GetOnlineRegisted())
		{
			if (MainMenuScript.mInstance != null)
			{
				UIMsgBox.instance.ShowMessage(MainMenuScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_29"), 1, 17);
			}
			else if (MainMenu2DScript.mInstance != null)
			{
				UIMsgBox.instance.ShowMessage(MainMenu2DScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_29"), 1, 17);
			}
			else if (LobbyScript.mInstance != null)
			{
				UIMsgBox.instance.ShowMessage(LobbyScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_29"), 1, 17);
			}
		}
		else if (MainMenuScript.mInstance != null)
		{
			UIMsgBox.instance.ShowMessage(MainMenuScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 17);
		}
		else if (MainMenu2DScript.mInstance != null)
		{
			UIMsgBox.instance.ShowMessage(MainMenu2DScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 17);
		}
		else if (LobbyScript.mInstance != null)
		{
			UIMsgBox.instance.ShowMessage(LobbyScript.mInstance, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), 1, 17);
		}
	}
}
