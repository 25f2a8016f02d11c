/*
 * Holds one integer for a picker row and shows it in a label. When highlighted, it shows the
 * highlight sprite and wraps the number in an NGUI colour tag that "[-]" closes.
 */
using UnityEngine;

public class RoomSetTemplate : MonoBehaviour
{
	public UISprite		Highlight;
	public UILabel		Value;

	int					mValue;
	bool				mIsHighlight;

	string				mHighlightValueColor = "[4dff2b]";

	/// <summary>
	/// Always starts the row unhighlighted, whatever state it had before.
	/// </summary>
	public void Init(int value)
	{
		mValue = value;
		mIsHighlight = false;

		Value.text = mValue.ToString();
		Highlight.gameObject.SetActive(false);
	}

	public void SetHighlight(bool isHighlight)
	{
		mIsHighlight = isHighlight;

		Highlight.gameObject.SetActive(isHighlight);

		if(isHighlight)
		{
			Value.text = mHighlightValueColor + mValue.ToString() + "[-]" ;
		}
		else
		{
			Value.text = mValue.ToString();
		}
	}

	public bool IsHighlight()
	{
		return mIsHighlight;
	}

	public int GetValue()
	{
		return mValue;
	}
}
