/*
 * Loadout page that lists every PvP perk and kill-streak skill as clickable copies of a hidden
 * template, showing which ones the player's rank locks and which are chosen. Choices are written
 * straight into the customize data for the tab selected on the loadout page: the co-op tab uses
 * the current customize, and any other tab uses the online customize with that id. ShowSkillPage
 * rebuilds the whole list each time it runs. A click toggles an id, then refreshes this page and
 * the loadout page.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillPageScript : MonoBehaviour
{
	public const int MAX_PERK_COUNT = 3;
	public const int MAX_KILL_STREAK_COUNT = 3;

	public LoadoutSkillScript SkillTemplate;
	public UIGrid PerkGrid;
	public UIGrid KillStreakGrid;
	public GameObject BackButton;

	private List<LoadoutSkillScript> mSkillList = new List<LoadoutSkillScript>();

	void Awake()
	{
		// The template only serves as the source for Instantiate, so it stays hidden.
		SkillTemplate.gameObject.SetActive(false);
		UIEventListener.Get(BackButton).onClick += OnButtonClick;
	}

	public void ShowSkillPage()
	{
		gameObject.SetActive(true);
		// Old entries are destroyed before the rebuild so that repeated opens don't stack
		// duplicates.
		foreach (LoadoutSkillScript skill in mSkillList)
		{
			Destroy(skill.gameObject);
		}
		mSkillList.Clear();
		PvpSkillManager manager = GameApp.GetInstance().GetUserState().GetPvpSkillManager();
		foreach (PvpSkill skill in manager.GetAllPerk())
		{
			AddSkill(skill, PerkGrid);
		}
		foreach (PvpSkill skill in manager.GetAllKillStreak())
		{
			AddSkill(skill, KillStreakGrid);
		}
		// Grids are repositioned only after all their children have been added.
		PerkGrid.Reposition();
		KillStreakGrid.Reposition();
		Refresh();
	}

	public void HideSkillPage()
	{
		gameObject.SetActive(false);
	}

	private void AddSkill(PvpSkill skill, UIGrid grid)
	{
		GameObject obj = Instantiate(SkillTemplate.gameObject) as GameObject;
		obj.name = "Skill" + skill.GetId();
		obj.transform.parent = grid.transform;
		obj.SetActive(true);
		LoadoutSkillScript script = obj.GetComponent<LoadoutSkillScript>();
		script.SetSkill(skill);
		UIEventListener.Get(obj).onClick += OnSkillClick;
		mSkillList.Add(script);
	}

	private void Refresh()
	{
		OnlineCustomizeData current = GetSelectedCustomize();
		int rank = GameApp.GetInstance().GetUserState().GetRank().rankID;
		foreach (LoadoutSkillScript script in mSkillList)
		{
			// A skill is locked while the rank ID is below its unlock level, so rank 5 with unlock
			// level 6 is locked.
			if (rank < script.Skill.GetUnlockLevel())
			{
				script.SetLocked();
			}
			else
			{
				script.SetUnlocked();
			}
			// Perks are checked against the perk id array, and every other type against the award
			// array.
			short[] ids = script.Skill.GetPvpSkillType() == EPvpSkillType.PERK ? current.mPvpSkillIdArray : current.mAwardSkillIdArray;
			if (System.Array.IndexOf(ids, (short)script.Skill.GetId()) >= 0)
			{
				script.SetSelected();
			}
			else
			{
				script.SetUnselected();
			}
		}
	}

	private void OnSkillClick(GameObject go)
	{
		LoadoutSkillScript script = go.GetComponent<LoadoutSkillScript>();
		if (script.IsLocked())
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			return;
		}
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
		OnlineCustomizeData current = GetSelectedCustomize();
		if (script.Skill.GetPvpSkillType() == EPvpSkillType.PERK)
		{
			current.mPvpSkillIdArray = Toggle(current.mPvpSkillIdArray, (short)script.Skill.GetId(), MAX_PERK_COUNT);
		}
		else
		{
			current.mAwardSkillIdArray = Toggle(current.mAwardSkillIdArray, (short)script.Skill.GetId(), MAX_KILL_STREAK_COUNT);
		}
		Refresh();
		if (LoadoutUIScript.Instance != null)
		{
			LoadoutUIScript.Instance.LoadoutPage.RefreshLoadout();
		}
	}

	private OnlineCustomizeData GetSelectedCustomize()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		int tab = LoadoutUIScript.Instance.LoadoutPage.GetSelectedVSTabId();
		return tab == LoadoutPageScript.COOP_TAB_ID ? userState.GetCurrentCustomize() : userState.GetOnlinePlayer().GetOnlineCustomizeById(tab);
	}

	private static short[] Toggle(short[] ids, short id, int max)
	{
		// Removes the id if present; otherwise adds it only while fewer than max are chosen, so at
		// the cap a click on a new skill changes nothing. A new array is returned, and the caller
		// must assign it back.
		List<short> list = new List<short>(ids);
		if (list.Contains(id))
		{
			list.Remove(id);
		}
		else if (list.Count < max)
		{
			list.Add(id);
		}
		return list.ToArray();
	}

	private void OnButtonClick(GameObject go)
	{
		if (go == BackButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			LoadoutUIScript.Instance.OpenLoadoutPage();
		}
	}
}
