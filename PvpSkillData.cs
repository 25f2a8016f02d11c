/*
 * Loads PVP skill definitions from the PVP_SKILL data sheets and lets a player equip them.
 * PvpSkill holds the fields every kind shares, plus a SkillGroup that each subclass fills in
 * LoadConfig(row) from its own sheet. TakeOn binds that group to a PlayerSkill and TakeOff unbinds
 * it. On construction, PvpSkillManager builds one dictionary per kind (perks, kill streaks, mutant
 * skills, prestige skills) by walking the sheet rows, then answers lookups and returns fresh lists
 * from them. MutantSkill also offers static helpers that read one cell straight from its table by
 * id.
 */
using System.Collections.Generic;

public abstract class PvpSkill
{
	protected int mId;
	protected int mUnlockLevel;
	protected string mName;
	protected string mIconName;
	protected int mExternalId;
	protected string mDescription;

	abstract public void LoadConfig(int row);
	abstract public EPvpSkillType GetPvpSkillType();

	/// <summary>
	/// Static skills gathered by LoadConfig; TakeOn and TakeOff apply or remove them together.
	/// </summary>
	protected SkillGroup mSkillGroup = new SkillGroup();
	
	protected PvpSkill()
	{
	}

	/// <summary>
	/// Binds the group to playerSkill first, then stamps this skill's icon on each advanced skill
	/// in the group, so the icon set is whatever LoadConfig read.
	/// </summary>
	public void TakeOn(PlayerSkill playerSkill)
	{
		mSkillGroup.InitToPlayerSkill(playerSkill);

		List<AdvancedSkill> advSkills = mSkillGroup.GetAdvancedSkills();
		foreach (AdvancedSkill advSkill in advSkills)
		{
			advSkill.SetIconName(mIconName);
		}
	}

	/// <summary>
	/// Reverses TakeOn by unbinding the group from its player skill.
	/// </summary>
	public void TakeOff()
	{
		mSkillGroup.UninitFromPlayerSkill();
	}

	public int GetId()						{ return mId; }
	public string GetIconName()				{ return mIconName; }
	public int GetUnlockLevel()				{ return mUnlockLevel; }
	/// <summary>
	/// mName and mDescription hold localization keys that are looked up on every call, so the text
	/// follows the current language.
	/// </summary>
	public string GetName()					{ return LocalizationManager.GetInstance().GetString(mName); }
	public int GetExternalID()				{ return mExternalId; }
	public virtual string GetDescription()	{ return LocalizationManager.GetInstance().GetString(mDescription); }
	/// <summary>
	/// Returns an empty string unless a subclass overrides it.
	/// </summary>
	public virtual string GetMessage() { return string.Empty; }
}





public class Perk : PvpSkill
{
	#region 枚举定义
	/// <summary>
	/// Column indexes of the perk sheet, in order. Members from ASSAULT_BOOTH through
	/// RADAR_INVISIBLE must share their names with SkillsType members, because LoadConfig parses
	/// the column name into a SkillsType.
	/// </summary>
	public enum EPerkColumn
	{
		ID = 0,
		TYPE,
		UNLOCK,
		NAME,
		SKILL_INFO_ID,
		ASSAULT_BOOTH,
		SHOTGUN_BOOTH,
		RPG_BOOTH,
		SWORD_BOOTH,
		SNIPER_BOOTH,
		PISTOL_BOOTH,
		ASSAULT_ACC,
		SHOTGUN_ACC,
		RPG_ACC,
		SWORD_ACC,
		SNIPER_ACC,
		PISTOL_ACC,
		ASSAULT_DEFENCE,
		SHOTGUN_DEFENCE,
		RPG_DEFENCE,
		SWORD_DEFENCE,
		SNIPER_DEFENCE,
		PISTOL_DEFENCE,
		REBIRTH_COOLDOWN_DECREASE,
		ASS_ATTACK,
		RECOVERY_BOOTH,
		HP_RECOVERY_WHEN_MAKE_KILL,
		KILL_STREAK_DECREASE,
		KILL_STREAK_ASSIST,
		RADAR_RANGE_ENLARGE,
		RADAR_INVISIBLE,
		ICON,
		DESCRIPTION,
	}

	/// <summary>
	/// NUM equals the number of types listed before it.
	/// </summary>
	public enum EPerkType
	{
		ATTACK	 = 0,
		DEFENCE  = 1,
		GENERAL	 = 2,
		NUM      = 3
	}
	#endregion

	private EPerkType mPerkType;

	public Perk() : base()
	{
	}

	override public void LoadConfig(int row)
	{
		GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_PERK);
		
		// With no table, the perk keeps its default fields and an empty group.
		if (gameDataTable != null)
		{
			mId = gameDataTable.GetInt(row, (int)EPerkColumn.ID);

			// Labels the group with the perk id, e.g. "Perk 12".
			mSkillGroup.source = "Perk " + mId;

			// The sheet stores the type 1-based: TYPE 1 becomes ATTACK, 2 becomes DEFENCE and 3
			// becomes GENERAL. A 0 would become -1, which matches no named type.
			mPerkType = (EPerkType)(gameDataTable.GetInt(row, (int)EPerkColumn.TYPE) - 1);
			mUnlockLevel = gameDataTable.GetInt(row, (int)EPerkColumn.UNLOCK);
			mName = gameDataTable.GetString(row, (int)EPerkColumn.NAME);
			mIconName = gameDataTable.GetString(row, (int)EPerkColumn.ICON);
			mDescription = gameDataTable.GetString(row, (int)EPerkColumn.DESCRIPTION);

			// A blank cell leaves mExternalId at its default, and a value of 0 also skips
			// InitSkillInfo.
			if (gameDataTable.GetString(row, (int)EPerkColumn.SKILL_INFO_ID) != string.Empty)
			{
				mExternalId = gameDataTable.GetInt(row, (int)EPerkColumn.SKILL_INFO_ID);

				if (mExternalId != 0)
				{
					mSkillGroup.InitSkillInfo(mExternalId);
				}
			}

			// - 基本技能 - //
			for (EPerkColumn column = EPerkColumn.ASSAULT_BOOTH; column < EPerkColumn.ICON; ++column)
			{
				// Walks every stat column from ASSAULT_BOOTH up to, but not including, ICON; blank
				// cells and zero values add nothing. For example, 0.1 under ASSAULT_ACC becomes
				// AddStaticSkill(SkillsType.ASSAULT_ACC, 0.1).
				if (gameDataTable.GetString(row, (int)column) != string.Empty)
				{
					float skillValue = gameDataTable.GetFloat(row, (int)column);
					if (skillValue != 0.0f)
					{
						// Enum.Parse throws ArgumentException if a column name has no matching
						// SkillsType member.
						SkillsType type = (SkillsType)System.Enum.Parse(typeof(SkillsType), column.ToString());
						mSkillGroup.AddStaticSkill(type, skillValue);
					}
				}
			}
		}
	}
	
	public override EPvpSkillType GetPvpSkillType()
	{
		return EPvpSkillType.PERK;
	}
	
	public EPerkType GetPerkType() { return mPerkType; }
}





public class PrestigeSkill : PvpSkill
{
	#region 枚举定义
	/// <summary>
	/// Only columns 1 to 4 carry stats. PRESTIGE at 0 is skipped, and COUNT bounds the loop.
	/// </summary>
	public enum EPrestigeColumn
	{
		PRESTIGE = 0,
		FINAL_RES,
		FINAL_DAMAGE,
		SPEED_BOOTH,
		FINAL_PVP_HP_RATE,
		COUNT
	}
	#endregion

	/// <summary>
	/// Set once any stat column of the row holds a nonzero value; stays false for a row of blanks
	/// and zeros.
	/// </summary>
	private bool hasSkill = false;

	public PrestigeSkill() : base()
	{
	}

	override public EPvpSkillType GetPvpSkillType()
	{
		return EPvpSkillType.PRESTIGE_SKILL;
	}

	override public void LoadConfig(int row)
	{
		GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_PRESTIGE_SKILL);

		if (gameDataTable != null)
		{
			// Prestige rows have no id column, so the row index labels the group and also keys the
			// skill in PvpSkillManager.
			mSkillGroup.source = "Prestige " + row;
			
			// The column index doubles as the enum value. Column 2, for instance, parses as
			// FINAL_DAMAGE, which must also exist in SkillsType.
			for (int column = 1; column < (int)EPrestigeColumn.COUNT; ++column)
			{
				if (gameDataTable.GetString(row, column) != null
					&& gameDataTable.GetString(row, column) != string.Empty)
				{
					float skillValue = gameDataTable.GetFloat(row, column);
					if (skillValue != 0.0f)
					{
						SkillsType type = (SkillsType)System.Enum.Parse(typeof(SkillsType), ((EPrestigeColumn)column).ToString());
						mSkillGroup.AddStaticSkill(type, skillValue);
						hasSkill = true;
					}
				}
			}
		}
	}

	public bool GetHasSkill()
	{
		return hasSkill;
	}
}





public class MutantSkill : PvpSkill
{
	#region 枚举定义
	public enum EMutantColumn
	{
		ID = 0,
		BossIndex,
		Order,
		Name,
		Damage,
		CD,
		Score,
		IconName,
		Description,
		SkillType,
		SKillId,
		SkillInfoId,
	}
	#endregion
	
	protected byte	mOrder;
	protected int	mBossIndex;
	protected int	mScore;
	protected float mCD;

	public MutantSkill() : base()
	{
	}

	/// <summary>
	/// Copies only descriptive fields and adds nothing to mSkillGroup.
	/// </summary>
	override public void LoadConfig(int row)
	{
		GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_MUTANT_SKILL);
		
		mId = gameDataTable.GetInt(row, (int)EMutantColumn.ID);
		// Stored as a byte, so Order values are meant to fit 0–255. In C#'s default unchecked
		// context a larger value keeps only its low 8 bits, e.g. 300 becomes 44.
		mOrder = (byte)gameDataTable.GetInt(row, (int)EMutantColumn.Order);
		mBossIndex = gameDataTable.GetInt(row, (int)EMutantColumn.BossIndex);
		mName = gameDataTable.GetString(row, (int)EMutantColumn.Name);
		mCD = gameDataTable.GetFloat(row, (int)EMutantColumn.CD);
		mScore = gameDataTable.GetInt(row, (int)EMutantColumn.Score);
		mIconName = gameDataTable.GetString(row, (int)EMutantColumn.IconName);
		mDescription = gameDataTable.GetString(row, (int)EMutantColumn.Description);
	}

	override public EPvpSkillType GetPvpSkillType()
	{
		return EPvpSkillType.MUTANT_SKILL;
	}

	public int		GetBossIndex() { return mBossIndex; }
	public float	GetCD() { return mCD; }
	public int		GetScore() { return mScore; }
	public byte		GetOrder() { return mOrder; }

    /// <summary>
    /// The static helpers treat ids as row + 1, so id 5 reads row 4. Id 0 returns false or 0
    /// without touching the table.
    /// </summary>
    public static bool isActiveBuff(int id)
    {
        if (id == 0)
        {
            return false;
        }

        GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_MUTANT_SKILL);

        int row = id - 1;

        string SkillType = gameDataTable.GetString(row, (int)EMutantColumn.SkillType);

        // Only a SkillType cell of exactly "0" marks an active buff; other text, such as "00" or "
        // 0", does not.
        if (SkillType == "0")
        {
            return true;
        }

        return false;
    }

    public static float GetCdOfActiveBuff(int id)
    {
        if (id == 0)
        {
            return 0;
        }

        GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_MUTANT_SKILL);

        int row = id - 1;
        return gameDataTable.GetFloat(row, (int)EMutantColumn.CD);
    }

    public static int GetSkillId(int id)
    {
        if (id == 0)
        {
            return 0;
        }

        GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_MUTANT_SKILL);

        int row = id - 1;

        return gameDataTable.GetInt(row, (int)EMutantColumn.SKillId);
    }

    public static int GetSkillInfoId(int id)
    {
        if (id == 0)
        {
            return 0;
        }

        GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_MUTANT_SKILL);

        int row = id - 1;

        return gameDataTable.GetInt(row, (int)EMutantColumn.SkillInfoId);
    }

}

public class PvpSkillManager
{
	private Dictionary<int, Perk>			mPerkDictionary = new Dictionary<int, Perk>();
	private Dictionary<int, KillStreak>		mKillStreakDictionary = new Dictionary<int, KillStreak>();
	private Dictionary<int, MutantSkill>	mMutantSkillDictionary = new Dictionary<int, MutantSkill>();
	private Dictionary<int, PrestigeSkill>	mPrestigeSkillDictionary = new Dictionary<int, PrestigeSkill>();

	/// <summary>
	/// Loads every table at construction; a null table leaves that kind empty.
	/// </summary>
	public PvpSkillManager()
	{
		LoadConfig();
	}

	/// <summary>
	/// Rebuilds all four dictionaries from scratch, so calling it again discards earlier instances.
	/// </summary>
	public void LoadConfig()
	{
		mPerkDictionary = new Dictionary<int, Perk>();

		GameDataTable perkGameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_PERK);
		if (perkGameDataTable != null)
		{
			// Reads rows 0 through Count - 2, so the table's last row is never loaded. Rows with
			// id 0 are logged and skipped. A repeated id makes Dictionary.Add throw
			// ArgumentException, which stops the rest of the load.
			for (int row = 0; row < perkGameDataTable.Count - 1; row++)
			{
				int id = perkGameDataTable.GetInt(row, (int)Perk.EPerkColumn.ID);
				if(id!=0)
				{
					Perk perk = new Perk();
					perk.LoadConfig(row);
					mPerkDictionary.Add(id, perk);
				}
				else
                {
					UnityEngine.Debug.LogError("PerkId is 0, row = " + row);
                }
			}
		}
		

		mKillStreakDictionary = new Dictionary<int, KillStreak>();
		
		GameDataTable killStreakGameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_KILL_STREAK);
		if (killStreakGameDataTable != null)
		{
			for (int row = 0; row < killStreakGameDataTable.Count - 1; row++)
			{
				int id = killStreakGameDataTable.GetInt(row, (int)KillStreak.EKillStreakColumn.ID);
				if(id!=0)
				{
					KillStreak killStreak = new KillStreak();
					killStreak.LoadConfig(row);
					mKillStreakDictionary.Add(id, killStreak);
				}
				else
                {
					UnityEngine.Debug.LogError("KillStreakId is 0, row = " + row);
                }
			}
		}

		mMutantSkillDictionary = new Dictionary<int, MutantSkill>();

		GameDataTable mutantSkillGameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_MUTANT_SKILL);
		if (mutantSkillGameDataTable != null)
		{
			for (int row = 0; row < mutantSkillGameDataTable.Count - 1; row++)
			{
				// Perk.EPerkColumn.ID is column 0, the same index as EMutantColumn.ID.
				int id = mutantSkillGameDataTable.GetInt(row, (int)Perk.EPerkColumn.ID);
				if(id!=0)
				{
					MutantSkill mutantSkill = new MutantSkill();
					mutantSkill.LoadConfig(row);
					mMutantSkillDictionary.Add(id, mutantSkill);
				}
				else
                {
					UnityEngine.Debug.LogError("MutantSkillId is 0, row = " + row);
                }
			}
		}

		mPrestigeSkillDictionary = new Dictionary<int, PrestigeSkill>();
		
		GameDataTable prestigeSkillGameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.PVP_SKILL, DataSheetName.PVP_SKILL_PRESTIGE_SKILL);
		if (prestigeSkillGameDataTable != null)
		{
			for (int row = 0; row < prestigeSkillGameDataTable.Count - 1; row++)
			{
				// Every loaded row is added, even when GetHasSkill is false, and
				// GetPrestigeSkillById expects a row index.
				PrestigeSkill prestigeSkill = new PrestigeSkill();
				prestigeSkill.LoadConfig(row);
				mPrestigeSkillDictionary.Add(row, prestigeSkill);
			}
		}
	}
	

	/// <summary>
	/// Each list-returning method builds a new list, so callers can change it without affecting the
	/// dictionaries; item order follows dictionary enumeration.
	/// </summary>
	public List<PvpSkill> GetAllPerk()
	{
		List<PvpSkill> perkPvpSkills = new List<PvpSkill>();

		foreach (Perk perk in mPerkDictionary.Values)
		{
			perkPvpSkills.Add(perk);
		}

		return perkPvpSkills;
	}

	/// <summary>
	/// A perk whose TYPE cell fell outside 1–3 never matches any named type here.
	/// </summary>
	public List<PvpSkill> GetPerkByType(Perk.EPerkType type)
	{
		List<PvpSkill> perkPvpSkills = new List<PvpSkill>();

		foreach (Perk perk in mPerkDictionary.Values)
		{
			if (perk.GetPerkType() == type)
			{
				perkPvpSkills.Add(perk);
			}
		}

		return perkPvpSkills;
	}

	/// <summary>
	/// Returns null rather than throwing for an unknown id; the other ById lookups work the same
	/// way.
	/// </summary>
	public PvpSkill GetPerkById(int id)
	{
		if (mPerkDictionary.ContainsKey(id))
		{
			return mPerkDictionary[id];
		}

		return null;
	}

	public List<PvpSkill> GetAllKillStreak()
	{
		List<PvpSkill> killStreakPvpSkills = new List<PvpSkill>();
		
		foreach (KillStreak killStreak in mKillStreakDictionary.Values)
		{
			killStreakPvpSkills.Add(killStreak);
		}
		
		return killStreakPvpSkills;
	}

	public PvpSkill GetKillStreakById(int id)
	{
		if (mKillStreakDictionary.ContainsKey(id))
		{
			return mKillStreakDictionary[id];
		}

		return null;
	}

	/// <summary>
	/// A linear scan that returns the first kill streak whose external id matches, or null. If ids
	/// repeat, which one wins depends on dictionary enumeration order.
	/// </summary>
	public PvpSkill GetKillStreakByExternalId(int id)
	{
		foreach (PvpSkill killstreak in mKillStreakDictionary.Values)
		{
			if (killstreak.GetExternalID() == id)
			{
				return killstreak;
			}
		}

		return null;
	}

	public List<MutantSkill> GetAllMutantSkill()
	{
		List<MutantSkill> mutantSkillPvpSkills = new List<MutantSkill>();
		
		foreach (MutantSkill mutantSkill in mMutantSkillDictionary.Values)
		{
			mutantSkillPvpSkills.Add(mutantSkill);
		}
		
		return mutantSkillPvpSkills;
	}

	public MutantSkill GetMutantSkillById(int id)
	{
		if (mMutantSkillDictionary.ContainsKey(id))
		{
			return mMutantSkillDictionary[id];
		}

		return null;
	}

	public List<PrestigeSkill> GetAllPrestigeSkill()
	{
		List<PrestigeSkill> prestigeSkillPvpSkills = new List<PrestigeSkill>();
		
		foreach (PrestigeSkill prestigeSkill in mPrestigeSkillDictionary.Values)
		{
			prestigeSkillPvpSkills.Add(prestigeSkill);
		}
		
		return prestigeSkillPvpSkills;
	}

	public PrestigeSkill GetPrestigeSkillById(int id)
	{
		if (mPrestigeSkillDictionary.ContainsKey(id))
		{
			return mPrestigeSkillDictionary[id];
		}
		
		return null;
	}
}
