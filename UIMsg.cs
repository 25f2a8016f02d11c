/*
 * The message window of UIMsgBox: the text label, three button groups (one button; OK and
 * Cancel; OK, Cancel and Never) and the listener told which button was clicked for which event.
 * A message type picks the group: TYPE_HAS_ONE_BUTTON and the confirm types show one button, the
 * two-button types the second group, TYPE_REVIEW the third; the waiting and busy types show none.
 * The button names of the code's generations share their values: the first button is OK, Yes,
 * Confirm, Play, Submit or BUTTON_1.
 */
using UnityEngine;

public class UIMsg : MonoBehaviour
{
	public enum UIMsgButton
	{
		OK = 0,
		Ok = 0,
		BUTTON_OK = 0,
		Button_Ok = 0,
		YES = 0,
		Yes = 0,
		BUTTON_YES = 0,
		ButtonYes = 0,
		CONFIRM = 0,
		Confirm = 0,
		Play = 0,
		Submit = 0,
		BUTTON_1 = 0,
		Cancel = 1,
		Never = 2
	}

	public class UIMsgType
	{
		public const byte TYPE_NONE = 0;
		public const byte TYPE_BUTTON_2 = 2;
	}

	public class UIMsgButtonType
	{
		public const byte OK_CANCEL = 2;
		public const byte WAIT = 7;
	}

	public class UIMsgButtonStyle
	{
		public const byte BUTTON_OKANDCANCEL = 2;
	}

	public class UIMsgButtonGroup
	{
		public const byte OK = 2;
	}

	public class UIMsgEvent
	{
		public const int Review = 6;
	}

	public class UIMsgEvents
	{
		public const byte CONFIRM_ABANDON_MISSION = 83;
		public const byte WAITING_SW_VOID = 84;
	}

	public class UIMsgNotification
	{
		public const byte ShowMithrilNotEnough = 3;
	}

	public const byte TYPE_HAS_ONE_BUTTON = 1;
	public const byte TYPE_OK_CANCEL = 2;
	public const byte TYPE_REVIEW = 3;
	public const byte TYPE_HAS_NO_BUTTON = 7;
	public const byte TYPE_CHOICE = 8;
	public const byte TYPE_BUSY = 9;

	public UILabel m_Information;
	public GameObject[] m_ButtonGroups;
	public int EventId;
	public byte MsgType;

	protected UIMsgListener mListener;

	public void Show(UIMsgListener listener, string text, byte type, int eventId)
	{
		mListener = listener;
		EventId = eventId;
		MsgType = type;
		m_Information.text = text;
		int group = -1;
		if (type == TYPE_HAS_ONE_BUTTON)
		{
			group = 0;
		}
		else if (type == TYPE_OK_CANCEL || type == TYPE_CHOICE)
		{
			group = 1;
		}
		else if (type == TYPE_REVIEW)
		{
			group = 2;
		}
		for (int i = 0; i < m_ButtonGroups.Length; i++)
		{
			m_ButtonGroups[i].SetActive(i == group);
		}
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		mListener = null;
	}

	public void HandleEvent(UIMsg.UIMsgButton eventID)
	{
		if (mListener != null)
		{
			mListener.OnMsgButtonClick(this, eventID);
		}
	}
}
