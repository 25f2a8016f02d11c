/*
 * Types dialogue into a label one character per interval, playing a sound for each character. It
 * then waits a set time and sends a named message to a callback object. SetText starts typing, and
 * Update drives both the typing and the closing wait from wall-clock DateTime. TextEnd shows the
 * whole text at once. IsPrintingText and IsDialogClose report the two phases.
 */
using UnityEngine;
using System;

/// <summary>
/// UI文字訊息
/// </summary>
public class UIWord : MonoBehaviour
{
	/// <summary>
	/// 對話文字
	/// </summary>
	[SerializeField]
	private UILabel m_DialogLabel;

	/// <summary>
	/// 文字速度
	/// </summary>
	[SerializeField]
	private float m_WordSpeed = 0.02f;

	/// <summary>
	/// 文字停滯時間
	/// </summary>
	[SerializeField]
	private float m_DialogDuration = 2f;

	/// <summary>
	/// 回撥物件，當對話結束
	/// </summary>
	[SerializeField]
	private GameObject m_CallBackWhenDialogEnd;

	/// <summary>
	/// 回撥函式
	/// </summary>
	[SerializeField]
	private string m_Function;

	/// <summary>
	/// 是否正在刷字
	/// </summary>
	private bool mIsRefreshDialog;

	/// <summary>
	/// 對話是否關閉
	/// </summary>
	private bool mIsCloseDialog;

	/// <summary>
	/// 輸入文字
	/// </summary>
	private string mDialogText;

	/// <summary>
	/// 目前刷字數
	/// </summary>
	private int mIndexInDialog;

	/// <summary>
	/// 上次更新時間
	/// </summary>
	private DateTime mLastUpdateTime;

	/// <summary>
	/// 喚醒函式
	/// </summary>
	private void Awake()
	{
		// 根據語系把字速作調整
		switch(GameApp.GetInstance().GetUserState().GetUserLanguage())
		{
		case EUserLanguage.CHINESE_SIMPLIFIED:
		case EUserLanguage.CHINESE_TRADITIONAL:
			break;
		default:
			// Languages other than the two Chinese ones type ten times faster: 0.02 s becomes
			// 0.002 s per character, in practice one per frame because Update adds at most one
			// character.
			m_WordSpeed *= 0.1f;
			break;
		}
	}

	/// <summary>
	/// 更新函式
	/// </summary>
	private void Update()
	{
		// 文字刷新判斷
		if (mIsRefreshDialog)
		{
			// Wall-clock time, so typing speed does not follow Time.timeScale.
			TimeSpan diffTime = DateTime.Now - mLastUpdateTime;
			if (diffTime.TotalSeconds > m_WordSpeed)
			{
				// 音效
				AudioManager.GetInstance().PlaySound(AudioName.MENU_MISSION_TEXT);
				m_DialogLabel.text += mDialogText[mIndexInDialog];
				mLastUpdateTime = DateTime.Now;
				mIndexInDialog++;

				// 刷字到了文字長度
				if (mIndexInDialog > mDialogText.Length - 1)
				{
					// After the last character, the time is reset so the closing wait starts now.
					mIsRefreshDialog = false;
					mLastUpdateTime = DateTime.Now;
				}
			}
		}
		// 文字已經刷完
		else
		{
			// The flag makes the callback fire only once per text.
			if (!mIsCloseDialog)
			{
				TimeSpan diffTime = DateTime.Now - mLastUpdateTime;
				if (diffTime.TotalSeconds > m_DialogDuration)
				{
					mIsCloseDialog = true;
					if (m_CallBackWhenDialogEnd != null)
					{
						// With DontRequireReceiver, a missing method on the callback object raises
						// no error.
						m_CallBackWhenDialogEnd.SendMessage(m_Function, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}

	/// <summary>
	/// 快速結束刷字
	/// </summary>
	public void TextEnd()
	{
		// mLastUpdateTime is left alone, so the closing wait counts from the last typed character.
		m_DialogLabel.text = mDialogText;
		mIsRefreshDialog = false;
	}

	/// <summary>
	/// 設定刷字文字
	/// </summary>
	/// <param name="text">Text.</param>
	public void SetText(string text)
	{
		// Null or empty text is ignored, and the current dialog and its state stay as they are.
		if (!string.IsNullOrEmpty(text))
		{
			mIsCloseDialog = false;
			mIsRefreshDialog = true;
			mDialogText = text;
			mIndexInDialog = 0;
			mLastUpdateTime = DateTime.Now;
			m_DialogLabel.text = string.Empty;
		}
	}

	/// <summary>
	/// 是否正在刷字
	/// </summary>
	/// <returns><c>true</c>, if printing text was ised, <c>false</c> otherwise.</returns>
	public bool IsPrintingText()
	{
		return mIsRefreshDialog;
	}

	/// <summary>
	/// 對話是否關閉
	/// </summary>
	/// <returns><c>true</c>, if dialog close was ised, <c>false</c> otherwise.</returns>
	public bool IsDialogClose()
	{
		return mIsCloseDialog;
	}
}
