/*
 * The game's one message box (the MsgUI prefab, kept across levels). ShowMessage puts a text in
 * the window with the buttons of its type and remembers who listens and for which event; the
 * clicked button goes to that listener, which closes the box. The prepared messages (confirm,
 * error code, not enough mithril or money, review, forced logout, server exception, option
 * unavailable) fill in their text, type and event. When the box itself listens, any button
 * closes it; after a forced logout or a server exception it also returns to the main menu.
 */
using UnityEngine;

public class UIMsgBox : MonoBehaviour, UIMsgListener
{
	public class MsgType
	{
		public const byte OK = UIMsg.TYPE_HAS_ONE_BUTTON;
		public const byte OK_CANCEL = UIMsg.TYPE_OK_CANCEL;
	}

	public class MESSAGE_BOX_TYPE
	{
		public const byte CONFIRM = UIMsg.TYPE_HAS_ONE_BUTTON;
		public const byte MSGBOX_BUSY = UIMsg.TYPE_BUSY;
	}

	public class MsgBoxEvents
	{
		public const byte IDC_MSG_ONLINE_CREATE_ROOM = 81;
		public const byte IDC_MSG_PVP_EXP_IAP_COMPLETED = 82;
	}

	public const byte EVENT_FORCE_LOGOUT = 39;
	public const byte EVENT_EXCEPTION = 80;

	public static UIMsgBox instance;

	public UIMsg m_Msg;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		m_Msg.Hide();
	}

	public void ShowMessage(UIMsgListener listener, string text, byte type = 0, int eventId = 0)
	{
		m_Msg.Show(listener, text, type, eventId);
	}

	public void ShowConfirmMessage(string text)
	{
		ShowMessage(this, text, UIMsg.TYPE_HAS_ONE_BUTTON);
	}

	public void ShowErrorCodeMessage(int code)
	{
		ShowErrorCodeMessage(this, code);
	}

	public void ShowErrorCodeMessage(UIMsgListener listener, int code, int eventId = 0)
	{
		ShowMessage(listener, LocalizationManager.GetInstance().GetErrorCodeString(code), UIMsg.TYPE_HAS_ONE_BUTTON, eventId);
	}

	public void ShowMithrilNotEnoughMessage(MonoBehaviour listener)
	{
		ShowMessage((UIMsgListener)listener, LocalizationManager.GetInstance().GetString("LOC_MITHRIL_NOT_ENOUGH"), UIMsg.TYPE_OK_CANCEL, (byte)UIMsgEventId.MITHRIL_NOT_ENOUGH);
	}

	public void ShowMoneyNotEnoughMessage(MonoBehaviour listener)
	{
		ShowMessage((UIMsgListener)listener, LocalizationManager.GetInstance().GetString("LOC_MONEY_NOT_ENOUGH"), UIMsg.TYPE_OK_CANCEL, (byte)UIMsgEventId.MONEY_NOT_ENOUGH);
	}

	public void ShowReview(MonoBehaviour listener)
	{
		ShowMessage((UIMsgListener)listener, LocalizationManager.GetInstance().GetString("LOC_REVIEW"), UIMsg.TYPE_REVIEW, UIMsg.UIMsgEvent.Review);
	}

	public void ShowOptionUnabledMessage(OptionMainPageScript listener)
	{
		ShowMessage(listener, LocalizationManager.GetInstance().GetString("LOC_OPTION_UNABLED"), UIMsg.TYPE_HAS_ONE_BUTTON);
	}

	public void ShowForceLogoutMessage()
	{
		ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_39"), UIMsg.TYPE_HAS_ONE_BUTTON, EVENT_FORCE_LOGOUT);
	}

	public void ShowException(UIMsgListener listener)
	{
		ShowMessage(listener, LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"), UIMsg.TYPE_HAS_ONE_BUTTON, EVENT_EXCEPTION);
	}

	public void CloseMessage()
	{
		m_Msg.Hide();
	}

	public bool IsMessageShow()
	{
		return m_Msg.gameObject.activeSelf;
	}

	public int GetCurrentMessageEventID()
	{
		return m_Msg.EventId;
	}

	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		CloseMessage();
		if (whichMsg.EventId == EVENT_FORCE_LOGOUT || whichMsg.EventId == EVENT_EXCEPTION)
		{
			GameApp.GetInstance().DestoryNetWork();
			Application.LoadLevel("MainMenu");
		}
	}
}
