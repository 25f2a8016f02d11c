/*
 * Runs the loadout page's tabs: one co-op tab plus one VS tab per online customize slot, cloned
 * from a hidden template. The user state holds a single current customize object. Selecting a VS
 * tab copies that slot into it and keeps a snapshot of the co-op data in mSingleCustomize. Leaving
 * the tab or hiding the page writes the edits back into the slot and restores the snapshot.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadoutPageScript : MonoBehaviour
{
	public const int COOP_TAB_ID = -1;

	public LoadoutTabScript CoopTabScript;
	public LoadoutTabScript VsTabTemplate;
	public UIGrid TabGrid;
	public GameObject CustomizeButton;
	public GameObject SkillButton;
	public UILabel LoadoutInfo;

	[HideInInspector]
	public List<LoadoutTabScript> VsTabScriptList = new List<LoadoutTabScript>();

	/// <summary>
	/// Either COOP_TAB_ID or an index into VsTabScriptList; that index is also passed as the online
	/// customize slot id.
	/// </summary>
	private int mSelectedTab = COOP_TAB_ID;
	/// <summary>
	/// Non-null only while a VS tab's data sits in the current customize; it holds the co-op data
	/// to put back.
	/// </summary>
	private OnlineCustomizeData mSingleCustomize;

	void Awake()
	{
		VsTabTemplate.gameObject.SetActive(false);
		UIEventListener.Get(CoopTabScript.gameObject).onClick += OnTabClick;
		UIEventListener.Get(CustomizeButton).onClick += OnButtonClick;
		UIEventListener.Get(SkillButton).onClick += OnButtonClick;
		OnlinePlayer player = GameApp.GetInstance().GetUserState().GetOnlinePlayer();
		// With no online player, no VS tabs are built and the page starts on the co-op tab.
		int count = player == null ? 0 : player.GetOnlineCustomizeSize();
		for (int i = 0; i < count; i++)
		{
			GameObject obj = Instantiate(VsTabTemplate.gameObject) as GameObject;
			obj.name = "VsTab" + i;
			obj.transform.parent = TabGrid.transform;
			obj.SetActive(true);
			LoadoutTabScript tab = obj.GetComponent<LoadoutTabScript>();
			tab.LabelNumber.text = (i + 1).ToString();
			UIEventListener.Get(obj).onClick += OnTabClick;
			VsTabScriptList.Add(tab);
		}
		TabGrid.Reposition();
		mSelectedTab = VsTabScriptList.Count > 0 ? 0 : COOP_TAB_ID;
	}

	public bool IsCoopTabSelected()
	{
		return mSelectedTab == COOP_TAB_ID;
	}

	public int GetSelectedVSTabId()
	{
		return mSelectedTab;
	}

	public void ShowLoadoutPage()
	{
		gameObject.SetActive(true);
		SelectTab(mSelectedTab);
	}

	public void HideLoadoutPage()
	{
		// Saving must come first, because restoring clears mSingleCustomize. After that,
		// SaveCurrentCustomize would do nothing and the VS edits would be lost.
		SaveCurrentCustomize();
		RestoreSingleCustomize();
		gameObject.SetActive(false);
	}

	public void SelectTab(int tab)
	{
		// Saving before the copy below stores edits to the previously selected VS tab in its own
		// slot instead of overwriting them.
		SaveCurrentCustomize();
		OnlineCustomizeData current = GameApp.GetInstance().GetUserState().GetCurrentCustomize();
		if (tab == COOP_TAB_ID)
		{
			RestoreSingleCustomize();
		}
		else
		{
			// The snapshot is taken only on the first switch away from co-op. Moving from VS tab 0
			// to tab 1 therefore keeps the co-op data rather than tab 0's.
			if (mSingleCustomize == null)
			{
				mSingleCustomize = new OnlineCustomizeData(current);
			}
			CopyCustomize(GameApp.GetInstance().GetUserState().GetOnlinePlayer().GetOnlineCustomizeById(tab), current);
			GameApp.GetInstance().GetUserState().SetCurrentCustomizeDataID(tab);
		}
		mSelectedTab = tab;
		GameApp.GetInstance().GetUserState().playerSkill.init(current, GameApp.GetInstance().GetUserState());
		if (tab == COOP_TAB_ID)
		{
			CoopTabScript.OnSelected();
		}
		else
		{
			CoopTabScript.OnDeselected();
		}
		for (int i = 0; i < VsTabScriptList.Count; i++)
		{
			// With COOP_TAB_ID (-1) no index matches, so every VS tab is deselected.
			if (i == tab)
			{
				VsTabScriptList[i].OnSelected();
			}
			else
			{
				VsTabScriptList[i].OnDeselected();
			}
		}
		RefreshLoadout();
	}

	public void SaveCurrentCustomize()
	{
		// Without the snapshot, the current customize still holds co-op data, which must not be
		// written into a VS slot.
		if (mSelectedTab != COOP_TAB_ID && mSingleCustomize != null)
		{
			UserState userState = GameApp.GetInstance().GetUserState();
			userState.GetOnlinePlayer().SetOnlineCustomizeArray(mSelectedTab, userState.GetCurrentCustomize());
		}
	}

	public void RefreshLoadout()
	{
		OnlineCustomizeData current = GameApp.GetInstance().GetUserState().GetCurrentCustomize();
		// Example: weapons {3,7}, no items and skill {2} give "3,7||2".
		LoadoutInfo.text = JoinIds(current.mWeaponIdArray) + "|" + JoinIds(current.mItemIdArray) + "|" + JoinIds(current.mPvpSkillIdArray);
	}

	private static string JoinIds(short[] ids)
	{
		string text = string.Empty;
		for (int i = 0; i < ids.Length; i++)
		{
			text += (i > 0 ? "," : "") + ids[i];
		}
		return text;
	}

	public void ReadyToLeaveCustomize()
	{
		LeaveCustomize();
	}

	public void LeaveCustomize()
	{
		if (CustomizeUIScript.mInstance != null)
		{
			CustomizeUIScript.mInstance.gameObject.SetActive(false);
		}
		SaveCurrentCustomize();
		RefreshLoadout();
	}

	private void RestoreSingleCustomize()
	{
		if (mSingleCustomize != null)
		{
			CopyCustomize(mSingleCustomize, GameApp.GetInstance().GetUserState().GetCurrentCustomize());
			mSingleCustomize = null;
		}
	}

	/// <summary>
	/// Overwrites these fields of `to` in place, so code holding the current customize sees the new
	/// loadout. Fields not listed keep their old values.
	/// </summary>
	private static void CopyCustomize(OnlineCustomizeData from, OnlineCustomizeData to)
	{
		OnlineCustomizeData data = new OnlineCustomizeData(from);
		to.mAvatarIdArray = data.mAvatarIdArray;
		to.mSwVoidId = data.mSwVoidId;
		to.mWeaponIdArray = data.mWeaponIdArray;
		to.mItemIdArray = data.mItemIdArray;
		to.mPvpSkillIdArray = data.mPvpSkillIdArray;
		to.mAwardSkillIdArray = data.mAwardSkillIdArray;
		to.mAvatarColorArray = data.mAvatarColorArray;
	}

	private void OnTabClick(GameObject go)
	{
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
		if (go == CoopTabScript.gameObject)
		{
			SelectTab(COOP_TAB_ID);
			return;
		}
		for (int i = 0; i < VsTabScriptList.Count; i++)
		{
			if (go == VsTabScriptList[i].gameObject)
			{
				SelectTab(i);
			}
		}
	}

	private void OnButtonClick(GameObject go)
	{
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		if (go == CustomizeButton)
		{
			if (CustomizeUIScript.mInstance == null)
			{
				GameObject prefab = Resources.Load("UI/Menu/Bag/Prefab/CustomizeUI") as GameObject;
				Instantiate(prefab);
			}
			// The instance is checked again because it can still be unset after the load and
			// instantiate step.
			if (CustomizeUIScript.mInstance != null)
			{
				CustomizeUIScript.mInstance.gameObject.SetActive(true);
				CustomizeUIScript.mInstance.Show();
			}
		}
		else if (go == SkillButton)
		{
			LoadoutUIScript.Instance.OpenSkillPage();
		}
	}
}
