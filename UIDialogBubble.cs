/*
 * Shows one speaker's lines in a bubble. ShowDialog sets the avatar and name, then deactivates and
 * reactivates the object so that OnEnable restarts at the first line, and starts an opening
 * animation that Update runs by growing the clip panel. The next button first finishes a line the
 * UIWord is still printing, then advances. After the last line the bubble can switch itself off,
 * and it sends m_Function to m_CallBackWhenDialogEnd.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDialogBubble : ComponentUI
{
	[SerializeField]
	private UILabel m_NameLabel;
	
	[SerializeField]
	private UISprite m_Avatar;
	
	[SerializeField]
	private UIWord m_UIWord;
	
	[SerializeField]
	private GameObject m_CallBackWhenDialogEnd;
	
	[SerializeField]
	private string m_Function;
	
	[SerializeField]
	private GameObject m_NextDialogButton;

	[SerializeField]
	private bool m_DisableWhenDialogEnd = true;

	public UIPanel 		m_DialogOpenPanel;
	public GameObject 	m_DialogOpenLines;
	public float 		m_PanelOpenHeight = 140;
	public float		m_OpenPanelDuration = 0.3f;

	private List<string> mDialogList = new List<string>();
	private int mIndexInList;
	private bool m_PanelOpening;

	void Awake()
	{
		if (m_NextDialogButton != null)
		{
			AddButtonListener(m_NextDialogButton);
		}
	}
	
	void OnEnable()
	{
		// An empty list means there is nothing to show, so enabling the bubble switches it
		// straight back off.
		if (mDialogList.Count == 0)
		{
			gameObject.SetActive(false);
		}
		else
		{
			mIndexInList = 0;
			m_UIWord.SetText(mDialogList[mIndexInList]);
		}
	}
	  
	private void NextDialog()
	{
		mIndexInList++;
		if (mIndexInList > mDialogList.Count - 1)
		{
			if (m_DisableWhenDialogEnd)
			{
				gameObject.SetActive(false);
			}
			
			if (m_CallBackWhenDialogEnd != null)
			{
				m_CallBackWhenDialogEnd.SendMessage(m_Function, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			m_UIWord.SetText(mDialogList[mIndexInList]);
		}
	}
	
	public void ShowDialog(UIDialogData data)
	{
		if (data != null)
		{
			mDialogList = data.DialogTextList;
			
			if (string.IsNullOrEmpty(data.AvatarName))
			{
				m_Avatar.gameObject.SetActive(false);
			}
			else
			{
				m_Avatar.gameObject.SetActive(true);
				m_Avatar.spriteName = data.AvatarName;
				m_Avatar.MakePixelPerfect();
			}
			
			if (m_NameLabel != null)
			{
				if (string.IsNullOrEmpty(data.SpeakerName))
				{
					m_NameLabel.gameObject.SetActive(false);
				}
				else
				{
					m_NameLabel.gameObject.SetActive(true);
					m_NameLabel.text = data.SpeakerName;
				}
			}

			gameObject.SetActive(false);

			// The off-then-on toggle forces OnEnable even when the bubble was already visible,
			// resetting the index to the first line of the new list.
			gameObject.SetActive(true);

			m_PanelOpening = true;
			m_DialogOpenLines.SetActive(true);
			UITweener[] uiTweenerList = m_DialogOpenLines.GetComponentsInChildren<UITweener>();
			foreach (UITweener uiTweener in uiTweenerList)
			{
				uiTweener.Reset();
				uiTweener.PlayForward();
			}
		}
	}

	protected override void OnClickThumb (GameObject go)
	{
		base.OnClickThumb (go);
		
		if (go.Equals(m_NextDialogButton))
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			if (m_UIWord.IsPrintingText())
			{
				m_UIWord.TextEnd();
			}
			else
			{
				NextDialog();
			}
		}
	}

	void OnDisable()
	{
		Vector4 vector = m_DialogOpenPanel.clipRange;
		// Resetting w to 1 makes the next opening animation start from a nearly closed height.
		vector.Set(vector.x, vector.y, vector.z, 1);
		m_DialogOpenPanel.clipRange = vector;
	}

	void Update ()
	{
		if (m_PanelOpening)
		{
			if (m_DialogOpenPanel.clipRange.w < m_PanelOpenHeight)
			{
				Vector4 vector = m_DialogOpenPanel.clipRange;
				// Grows w by m_PanelOpenHeight / m_OpenPanelDuration per real second, for example
				// 140 / 0.3 ≈ 467, so the panel reaches full height in about 0.3 s.
				vector.Set(vector.x, vector.y, vector.z, vector.w + RealTime.deltaTime * m_PanelOpenHeight / m_OpenPanelDuration);
				m_DialogOpenPanel.clipRange = vector;
			}
			else
			{
				m_DialogOpenLines.SetActive(false);
				m_PanelOpening = false;

				Vector4 vector = m_DialogOpenPanel.clipRange;
				vector.Set(vector.x, vector.y, vector.z, 0);
				m_DialogOpenPanel.clipRange = vector;
			}
		}
	}
}
