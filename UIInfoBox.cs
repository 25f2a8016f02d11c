/*
 * Shows a short stack of timed notices in child content slots, newest at the top. Awake gathers
 * the slots, AddInfo pushes a notice, Update drops notices older than ShowTime, and Refresh maps
 * notice i onto slot i.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInfoBox : MonoBehaviour
{
	private class Info
	{
		public string StrInfo1;
		public string StrInfo2;
		public string IconString;
		public float AddTime;
	}

	public float ShowTime = 3f;

	private List<UIInfoBoxContent> mContents = new List<UIInfoBoxContent>();
	private List<Info> mInfoList = new List<Info>();

	void Awake()
	{
		// Passing true also finds inactive slots, which matters because Refresh deactivates the
		// slots it leaves empty.
		foreach (UIInfoBoxContent content in GetComponentsInChildren<UIInfoBoxContent>(true))
		{
			if (content.mUIInfoBox == this)
			{
				mContents.Add(content);
			}
		}
		Refresh();
	}

	void Update()
	{
		int count = mInfoList.Count;
		// Expiry uses Time.time, so a paused time scale keeps notices on screen.
		mInfoList.RemoveAll(delegate(Info info) { return Time.time - info.AddTime > ShowTime; });
		if (count != mInfoList.Count)
		{
			Refresh();
		}
	}

	public void AddInfo(string strInfo1, string strInfo2, string iconString = "")
	{
		Info info = new Info();
		info.StrInfo1 = strInfo1;
		info.StrInfo2 = strInfo2;
		info.IconString = iconString;
		info.AddTime = Time.time;
		mInfoList.Insert(0, info);
		// At least one notice is kept even when no slot was found; extra notices are trimmed from
		// the oldest end.
		int max = Mathf.Max(1, mContents.Count);
		if (mInfoList.Count > max)
		{
			mInfoList.RemoveRange(max, mInfoList.Count - max);
		}
		Refresh();
	}

	private void Refresh()
	{
		for (int i = 0; i < mContents.Count; i++)
		{
			if (i < mInfoList.Count)
			{
				mContents[i].gameObject.SetActive(true);
				mContents[i].SetInfo(mInfoList[i].StrInfo1, mInfoList[i].StrInfo2, mInfoList[i].IconString);
			}
			else
			{
				mContents[i].gameObject.SetActive(false);
			}
		}
	}
}
