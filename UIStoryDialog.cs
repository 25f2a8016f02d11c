/*
 * Plays a list of story lines, each in either the left or the right bubble. The manager passes the
 * list under the bundle key. ShowDialog stores the list and activates the object, whose OnEnable
 * then shows entry 0. The skip button or the end of the list removes the screen through
 * GameUIManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStoryDialog : GameUI 
{
	public const string BUNDLE_KEY_STORY_DIALOG = "StoryDialog";

	[SerializeField]
	private GameObject m_DialogSkipButton;
	
	[SerializeField]
	private UIDialogBubble m_LeftUIDialogBubble;

	[SerializeField]
	private UIDialogBubble m_RightUIDialogBubble;

	private List<UIDialogData> mDialogList = new List<UIDialogData>();
	private int mIndexInList;

	void Awake()
	{
		if (m_DialogSkipButton != null)
		{
			AddButtonListener(m_DialogSkipButton);
		}

		// Stays inactive until ShowDialog receives a non-empty list.
		gameObject.SetActive(false);
	}

	protected override void OnInit(GameUIBundle bundle)
	{
		base.OnInit(bundle);
		if (bundle != null)
		{
			object obj = bundle.Get(BUNDLE_KEY_STORY_DIALOG);
			if (obj != null)
			{
				ShowDialog((List<UIDialogData>)obj);
			}
		}
	}
	
	void OnEnable()
	{
		mIndexInList = 0;
		ShowDialog(mIndexInList);
	}
	
	private void NextDialog()
	{
		mIndexInList++;
		if (mIndexInList > mDialogList.Count - 1)
		{
			CloseDialog();
		}
		else
		{
			ShowDialog(mIndexInList);
		}
	}

	private void ShowDialog(int index)
	{
		// Only an AvatarPos of exactly Left uses the left bubble; any other value uses the right
		// one.
		if (mDialogList[index].AvatarPos.Equals("Left"))
		{
			m_RightUIDialogBubble.gameObject.SetActive(false);
			m_LeftUIDialogBubble.ShowDialog(mDialogList[index]);
		}
		else
		{
			m_LeftUIDialogBubble.gameObject.SetActive(false);
			m_RightUIDialogBubble.ShowDialog(mDialogList[index]);
		}
	}

	public void ShowDialog(List<UIDialogData> dataList)
	{
		if (dataList != null && dataList.Count > 0)
		{
			mDialogList = dataList;
			gameObject.SetActive(true);
		}
	}

	protected override void OnClickThumb (GameObject go)
	{
		base.OnClickThumb (go);
		
		if (go.Equals(m_DialogSkipButton))
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			CloseDialog();
		}
	}

	private void CloseDialog()
	{
		// Removal is only queued and takes effect in the manager's next Update.
		GameUIManager.GetInstance().RemoveUI(this);
	}
}
