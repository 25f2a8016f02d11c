/*
 * Drives a pop-up picker for one integer setting: OpenSelection builds one RoomSetTemplate row per
 * offered value, OnButtonClick moves the highlight between rows, and ConfirmCurrent copies the
 * highlighted value into the label and closes the pop-up. Choosing takes two clicks: the first
 * click on a row highlights it, and a second click on the highlighted row confirms it. Init and
 * OpenSelection both destroy any rows left from an earlier opening, so the pop-up can be reopened
 * with a different list. GetValue returns the last confirmed or initialised value.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomSetSelection : MonoBehaviour
{
	public UILabel		Value;
	public GameObject	SelectionObj;
	public UISprite		BlackBack;
	public GameObject	RoomSetTemplateObj;
	public GameObject	SelectionGrid;

	List<RoomSetTemplate> mSelections = new List<RoomSetTemplate>();
	RoomSetTemplate mCurrentSelection;

	public int	DefaultValue;
	int			mSelectedValue;

	bool		mIsSelectionOpen;

	/// <summary>
	/// Row spacing in local units; it also sets how tall the dark backing is for each row.
	/// </summary>
	int			mBackWidthStep = 70;

	// Use this for initialization
	void Awake ()
	{
		mSelectedValue = DefaultValue;
		Value.text = mSelectedValue.ToString();
		SelectionObj.SetActive(false);
	}
	
	/// <summary>
	/// Closes the pop-up without confirming and drops its rows. The given value becomes the shown
	/// value, replacing DefaultValue from Awake.
	/// </summary>
	public void Init(int currentValue)
	{
		mIsSelectionOpen = false;

		SelectionObj.SetActive(false);

		foreach(RoomSetTemplate tmp in mSelections)
		{
			UIEventListener.Get(tmp.gameObject).onClick -= OnButtonClick;	
			// Listeners are removed and rows destroyed before Clear, so no handler is left on a
			// destroyed object.
			GameObject.DestroyImmediate(tmp.gameObject);	
		}
		mSelections.Clear();
		mCurrentSelection = null;

		mSelectedValue = currentValue;
		Value.text = mSelectedValue.ToString();
	}

	public void OpenSelection(List<int> selections)
	{
		SelectionObj.SetActive(true);
		// The backing grows with the list: 3 values give a height of 210.
		BlackBack.height = selections.Count * mBackWidthStep;

		// Rows are placed around index count/2. With 3 rows at +70, 0 and -70 the centre is 0.
		// With 4 rows at +140, +70, 0 and -70 the centre is +35, so the backing moves up by half a
		// step.
		if(selections.Count % 2 == 0)
		{
			BlackBack.transform.localPosition = Vector3.zero + Vector3.up * mBackWidthStep / 2.0f;
		}
		else
		{
			BlackBack.transform.localPosition = Vector3.zero;
		}

		foreach(RoomSetTemplate tmp in mSelections)
		{
			UIEventListener.Get(tmp.gameObject).onClick -= OnButtonClick;	
			GameObject.DestroyImmediate(tmp.gameObject);	
		}
		mSelections.Clear();
		mCurrentSelection = null;

		int middle = selections.Count / 2;
		for(int i = 0; i < selections.Count; i ++)
		{
			GameObject tmp = Instantiate(RoomSetTemplateObj) as GameObject;
			tmp.SetActive(true);
			tmp.transform.parent = SelectionGrid.transform;
			tmp.transform.localPosition = Vector3.zero - Vector3.up * (i - middle) * mBackWidthStep;
			tmp.transform.localRotation = Quaternion.identity;
			tmp.transform.localScale = Vector3.one;

			UIEventListener.Get(tmp).onClick += OnButtonClick;

			RoomSetTemplate rst = tmp.GetComponent<RoomSetTemplate>();
			rst.Init(selections[i]);
			// Only the row that matches the current value starts highlighted. If none matches,
			// mCurrentSelection stays null and confirming keeps the old value.
			if(selections[i] == mSelectedValue)
			{
				rst.SetHighlight(true);
				mCurrentSelection = rst;
			}
			mSelections.Add(rst);
		}

		mIsSelectionOpen = true;
	}

	/// <summary>
	/// Ignores clicks from objects that are not current rows. The first matching row ends the
	/// search.
	/// </summary>
	void OnButtonClick(GameObject go)
	{
		foreach(RoomSetTemplate tmp in mSelections)
		{
			if(go == tmp.gameObject)
			{
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

				if(tmp == mCurrentSelection)
				{
					ConfirmCurrent();
				}
				else
				{
					if(mCurrentSelection != null)
					{
						mCurrentSelection.SetHighlight(false);
					}
					mCurrentSelection = tmp;
					mCurrentSelection.SetHighlight(true);
				}
				break;	
			}
		}
	}

	public void ConfirmCurrent()
	{
		// A null selection leaves mSelectedValue unchanged, but the label still refreshes and the
		// pop-up still closes.
		if(mCurrentSelection != null)
		{
			mSelectedValue = mCurrentSelection.GetValue();
		}
		Value.text = mSelectedValue.ToString();
		SelectionObj.SetActive(false);

		mIsSelectionOpen = false;
	}

	public int GetValue()
	{
		return mSelectedValue;
	}
}
