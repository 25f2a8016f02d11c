/*
 * Holds the player's achievement progress: one int counter per EAchievementType, completion flags
 * indexed by achievement id, per-weapon marks and per-stage survival kill records. Game events
 * call the public Add and Check methods. These either add to a counter through AddCounter or raise
 * it to a new maximum through SetCounterMax. Both then run CheckType, which scans the achievement
 * table for rows of that type and marks an id completed once its counter reaches the row's target.
 * LateInit rechecks every type without changing any counter. mBattleKills collects the current
 * battle's kills until SetInfiniteKillRecord or ResetPVPState clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementState
{
	public enum EAchievementType
	{
		REGISTER,
		MISSION,
		HERO_MISSION,
		TOTAL_CASH,
		ALL_STAR,
		ENEMY_KILLS,
		MISSION_PLAYED,
		MISSION_WON,
		WEAPON_USED,
		WEAPON_WIN_WITH,
		COMBAT_KILLS,
		ASSIST_KILLS,
		FIRST_BLOOD,
		DOUBLE_KILL,
		TRIPLE_KILL,
		MAX_COMBO,
		COMBO_WINS,
		CAPTURE_FLAG,
		DEFENCE,
		OCCUPATION,
		MAX_DAMAGE,
		VOID_MAT,
		VOID_UPGRADE_CANCELS,
		VOID_LEVEL5,
		GOOD_LUCK,
		GOOD_EQUIPMENT,
		SPIKES_50,
		IN_POINT_6,
		DODGE_SLASHER_WAVE,
		NEED_FOR_SPEED,
		NO_FIRE_DAMAGE,
		NO_KILL_STREAK,
		ROOF_KILL,
		TYPE_COUNT
	}

	public const int MAX_ACHIEVEMENT = 64;
	public const int MAX_WEAPON = 64;

	/// <summary>
	/// Sized by the TYPE_COUNT sentinel (33 entries), so a counter's index is its enum value and
	/// the enum order fixes the order counters are saved in.
	/// </summary>
	public int[] mCounters = new int[(int)EAchievementType.TYPE_COUNT];
	public bool[] mCompleted = new bool[MAX_ACHIEVEMENT];
	public bool[] mWeaponUsed = new bool[MAX_WEAPON];
	public bool[] mWeaponWinWith = new bool[MAX_WEAPON];
	/// <summary>
	/// Indexed by stage index; holds the best kill count from a survival sub-stage, with normal and
	/// heroic kept in separate arrays.
	/// </summary>
	public int[] mInfiniteKills = new int[Global.TOTAL_STAGE];
	public int[] mHeroInfiniteKills = new int[Global.TOTAL_STAGE];

	/// <summary>
	/// Consecutive wins so far. It is not among the saved arrays, so a new AchievementState starts
	/// it at 0.
	/// </summary>
	protected int mComboWins;
	protected int mBattleKills;

	public int GetCounter(EAchievementType type)
	{
		return mCounters[(int)type];
	}

	public bool IsCompleted(int id)
	{
		// An id outside 0..63 returns false instead of throwing.
		return id >= 0 && id < MAX_ACHIEVEMENT && mCompleted[id];
	}

	protected void AddCounter(EAchievementType type, int value)
	{
		mCounters[(int)type] += value;
		CheckType(type);
	}

	/// <summary>
	/// Keeps the larger value, for best-ever records. CheckType runs even when the value did not
	/// change.
	/// </summary>
	protected void SetCounterMax(EAchievementType type, int value)
	{
		if (value > mCounters[(int)type])
		{
			mCounters[(int)type] = value;
		}
		CheckType(type);
	}

	protected void CheckType(EAchievementType type)
	{
		// Table columns read here: 0 achievement id, 1 name for the log, 3 type name compared with
		// the enum's ToString, 4 target count. A missing table leaves completion unchanged.
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.ACHIEVEMENT, DataSheetName.ACHIEVEMENT_ALL);
		if (table == null)
		{
			return;
		}
		// The loop stops one row short of table.Count, so the table's last row is not checked.
		for (int i = 0; i < table.Count - 1; i++)
		{
			int id = table.GetInt(i, 0);
			// Skips ids outside 0..63, ids already completed and rows of other types. Nothing here
			// clears a completed flag.
			if (id < 0 || id >= MAX_ACHIEVEMENT || mCompleted[id] || table.GetString(i, 3) != type.ToString())
			{
				continue;
			}
			// Example: a MISSION row with target 5 completes once MISSION reaches 5, e.g. after
			// CheckAchievement_Mission(4).
			if (mCounters[(int)type] >= table.GetInt(i, 4))
			{
				mCompleted[id] = true;
				Debug.Log("Achievement completed: " + table.GetString(i, 1));
			}
		}
	}

	public void LateInit()
	{
		for (int i = 0; i < (int)EAchievementType.TYPE_COUNT; i++)
		{
			CheckType((EAchievementType)i);
		}
	}

	public void CheckAchievement_Register()
	{
		SetCounterMax(EAchievementType.REGISTER, 1);
	}

	public void CheckAchievement_Mission(int stageIndex)
	{
		// Stores the furthest stage as a 1-based count: stage index 0 gives 1. Replaying an
		// earlier stage never lowers it.
		SetCounterMax(EAchievementType.MISSION, stageIndex + 1);
	}

	public void CheckAchievement_HeroMission(int stageIndex)
	{
		SetCounterMax(EAchievementType.HERO_MISSION, stageIndex + 1);
	}

	public void AddTotalCash(int cash)
	{
		AddCounter(EAchievementType.TOTAL_CASH, cash);
	}

	public void AddAllStar()
	{
		AddCounter(EAchievementType.ALL_STAR, 1);
	}

	/// <summary>
	/// Only the win flag changes counters; the other arguments are not read.
	/// </summary>
	public void AddMissionPlayed(EDifficultMode difficultMode, int stageId, int subStageId, bool win)
	{
		AddCounter(EAchievementType.MISSION_PLAYED, 1);
		if (win)
		{
			AddCounter(EAchievementType.MISSION_WON, 1);
		}
	}

	public void AddWeaponUsed()
	{
		SetCounterMax(EAchievementType.WEAPON_USED, MarkBattleWeapons(mWeaponUsed));
	}

	public void AddWeaponWinWith()
	{
		SetCounterMax(EAchievementType.WEAPON_WIN_WITH, MarkBattleWeapons(mWeaponWinWith));
	}

	/// <summary>
	/// Sets the mark for each battle weapon's GunID, ignoring ids outside 0..63. It returns the
	/// total of set marks, including marks from earlier battles. Through SetCounterMax the counter
	/// therefore tracks how many distinct weapons were ever marked.
	/// </summary>
	protected int MarkBattleWeapons(bool[] marks)
	{
		foreach (Weapon weapon in GameApp.GetInstance().GetUserState().GetBattleWeapons())
		{
			if (weapon.GunID >= 0 && weapon.GunID < MAX_WEAPON)
			{
				marks[weapon.GunID] = true;
			}
		}
		int count = 0;
		foreach (bool mark in marks)
		{
			if (mark)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// The enemy argument is not read. Each call adds one kill to both the lifetime counter and
	/// this battle's mBattleKills.
	/// </summary>
	public void AddEnemyKills(Enemy enemy)
	{
		mBattleKills++;
		AddCounter(EAchievementType.ENEMY_KILLS, 1);
	}

	public void AddCombatKills()
	{
		AddCounter(EAchievementType.COMBAT_KILLS, 1);
	}

	public void AddAssistKills()
	{
		AddCounter(EAchievementType.ASSIST_KILLS, 1);
	}

	public void AddFBNum()
	{
		AddCounter(EAchievementType.FIRST_BLOOD, 1);
	}

	public void AddDoubleKill()
	{
		AddCounter(EAchievementType.DOUBLE_KILL, 1);
	}

	public void AddTripleKill()
	{
		AddCounter(EAchievementType.TRIPLE_KILL, 1);
	}

	public void CheckMaxCombo(int killCount)
	{
		SetCounterMax(EAchievementType.MAX_COMBO, killCount);
	}

	public void CheckComboWins(bool win)
	{
		// Example: win, win, loss, win gives 1, 2, 0, 1, and the counter keeps the best streak of
		// 2.
		mComboWins = win ? mComboWins + 1 : 0;
		SetCounterMax(EAchievementType.COMBO_WINS, mComboWins);
	}

	public void AddCaptureFlag()
	{
		AddCounter(EAchievementType.CAPTURE_FLAG, 1);
	}

	public void AddDefenceNum()
	{
		AddCounter(EAchievementType.DEFENCE, 1);
	}

	public void AddOccupationNum()
	{
		AddCounter(EAchievementType.OCCUPATION, 1);
	}

	public void CheckMaxDamage(int damage)
	{
		SetCounterMax(EAchievementType.MAX_DAMAGE, damage);
	}

	public void AddVoidMat(int length)
	{
		AddCounter(EAchievementType.VOID_MAT, length);
	}

	public void AddVoidUpgradeCancels()
	{
		AddCounter(EAchievementType.VOID_UPGRADE_CANCELS, 1);
	}

	public void CheckAchievement_VoidLevel5()
	{
		SetCounterMax(EAchievementType.VOID_LEVEL5, 1);
	}

	public void CheckAchievement_GOODLUCK()
	{
		SetCounterMax(EAchievementType.GOOD_LUCK, 1);
	}

	/// <summary>
	/// Counts owned weapons plus owned armor pieces across every armor list, then keeps the largest
	/// total seen.
	/// </summary>
	public void CheckAchievement_GoodEquipment()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		int owned = 0;
		foreach (Weapon weapon in userState.GetWeapons().Values)
		{
			if (weapon.IsOwned())
			{
				owned++;
			}
		}
		foreach (List<Armor> armors in userState.GetArmor())
		{
			foreach (Armor armor in armors)
			{
				if (armor.IsOwned())
				{
					owned++;
				}
			}
		}
		SetCounterMax(EAchievementType.GOOD_EQUIPMENT, owned);
	}

	public void CheckAchievement_50Spikes()
	{
		SetCounterMax(EAchievementType.SPIKES_50, 1);
	}

	public void CheckAchievement_6InPoint()
	{
		SetCounterMax(EAchievementType.IN_POINT_6, 1);
	}

	public void CheckAchievement_DodgeSlaserWave()
	{
		SetCounterMax(EAchievementType.DODGE_SLASHER_WAVE, 1);
	}

	public void CheckAchievement_NeedForSpeed()
	{
		SetCounterMax(EAchievementType.NEED_FOR_SPEED, 1);
	}

	public void CheckAchievement_NoFireDamage()
	{
		SetCounterMax(EAchievementType.NO_FIRE_DAMAGE, 1);
	}

	public void CheckAchievement_NoKillStreak()
	{
		SetCounterMax(EAchievementType.NO_KILL_STREAK, 1);
	}

	public void CheckAchievement_RoofKill()
	{
		SetCounterMax(EAchievementType.ROOF_KILL, 1);
	}

	public void ResetPVPState()
	{
		mBattleKills = 0;
	}

	public int[] GetInfiniteKills()
	{
		return mInfiniteKills;
	}

	public int[] GetHeroInfiniteKills()
	{
		return mHeroInfiniteKills;
	}

	/// <summary>
	/// Only a survival sub-stage with a stage index below TOTAL_STAGE updates a record. Heroic
	/// difficulty writes to mHeroInfiniteKills and other modes to mInfiniteKills, keeping the
	/// larger of the old record and this battle's kills. mBattleKills is cleared in every case.
	/// </summary>
	public void SetInfiniteKillRecord()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		int stage = userState.GetSelectedStageIndex();
		if (userState.GetSelectedSubStageIndex() == Global.SURVIVAL_SUB_STAGE_ID && stage < Global.TOTAL_STAGE)
		{
			int[] kills = userState.GetSelectedDifficultMode() == EDifficultMode.HEROIC ? mHeroInfiniteKills : mInfiniteKills;
			kills[stage] = Mathf.Max(kills[stage], mBattleKills);
		}
		mBattleKills = 0;
	}

	/// <summary>
	/// Both capture-the-flag modes map to CTF; any mode not listed maps to OTHER.
	/// </summary>
	public AchievementVSMode GetAchievementMode(Mode modePlay)
	{
		switch (modePlay)
		{
			case Mode.VS_FFA:
				return AchievementVSMode.FFA;
			case Mode.VS_TDM:
				return AchievementVSMode.TDM;
			case Mode.VS_CTF_TDM:
			case Mode.VS_CTF_FFA:
				return AchievementVSMode.CTF;
			case Mode.VS_KOTH:
				return AchievementVSMode.KOTH;
			case Mode.Domination:
				return AchievementVSMode.DOMINATION;
			case Mode.GIANT_BETRAYAL:
				return AchievementVSMode.GIANT_BETRAYAL;
		}
		return AchievementVSMode.OTHER;
	}
}
