/*
 * One equipment piece. LoadConfig fills its fields from the equipment table row given at
 * construction and sets the owned level. Price and mithril are stored encoded through AntiCracking
 * and decoded on every read. The skill group is built lazily from the skill id. A level of 0 or
 * Weapon.UNLOCKED_LEVEL means not owned. TakeOn attaches the skill group to a PlayerSkill, and
 * GetSkill sums one skill type across it.
 */
using UnityEngine;

public class Armor
{
	protected int mRowID;
	protected int mUniqueID;
	protected short mArmorID;
	protected BodyType mArmorType;
	protected int mLevel;
	protected string mBuyVersion;

	protected string mName;
	protected string mDescription;
	protected string _mPrice;
	protected string _mMithril;
	protected LevelID mUnlockLevel;
	protected int mUnlockPVPLevel;
	protected byte mSetElement;
	protected byte mSuitId;
	protected int mSkillId;
	protected SkillGroup mSkillGroup;

	public Armor(int rowID)
	{
		mRowID = rowID;
	}

	/// <summary>
	/// Columns read: 0 name, 1 unique id, 2 body type, 6 price, 7 mithril, 8 to 10 unlock level, 11
	/// armor id, 12 PVP unlock level, 13 set element, 14 suit id, 15 description, 16 skill id;
	/// columns 3 to 5 are not read.
	/// </summary>
	public void LoadConfig(byte ownedState)
	{
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.EQUIPMENT);
		mName = table.GetString(mRowID, 0);
		mUniqueID = table.GetInt(mRowID, 1);
		mArmorType = (BodyType)table.GetInt(mRowID, 2);
		Price = table.GetInt(mRowID, 6);
		Mithril = table.GetInt(mRowID, 7);
		mUnlockLevel.Difficult = (EDifficultMode)table.GetInt(mRowID, 8);
		mUnlockLevel.StageID = (byte)table.GetInt(mRowID, 9);
		mUnlockLevel.SubStageID = (byte)table.GetInt(mRowID, 10);
		mArmorID = table.GetShort(mRowID, 11);
		mUnlockPVPLevel = table.GetInt(mRowID, 12);
		mSetElement = (byte)table.GetInt(mRowID, 13);
		mSuitId = (byte)table.GetInt(mRowID, 14);
		mDescription = table.GetString(mRowID, 15);
		mSkillId = table.GetInt(mRowID, 16);
		// Clearing the group makes the next GetSkillGroup rebuild it from the newly loaded skill
		// id.
		mSkillGroup = null;
		// Assigns the field, not Level, so loading does not stamp a buy version.
		mLevel = ownedState;
	}

	public int Level
	{
		get { return mLevel; }
		set
		{
			mLevel = value;
			// Only the first owning assignment stamps the current record version; later level
			// changes keep it.
			if (value > 0 && value != Weapon.UNLOCKED_LEVEL && mBuyVersion == null)
			{
				mBuyVersion = Record120.mVersion;
			}
		}
	}

	public int Price
	{
		get { return AntiCracking.DecryptBufferStr(_mPrice, "zhuangbeijiage"); }
		set { _mPrice = AntiCracking.CryptBufferStr(value, "zhuangbeijiage"); }
	}

	public int Mithril
	{
		get { return AntiCracking.DecryptBufferStr(_mMithril, "zhuangbeijiage"); }
		set { _mMithril = AntiCracking.CryptBufferStr(value, "zhuangbeijiage"); }
	}

	public string Name
	{
		get { return mName; }
	}

	public string Description
	{
		get { return mDescription; }
	}

	public LevelID UnlockLevel
	{
		get { return mUnlockLevel; }
	}

	public int UnlockPVPLevel
	{
		get { return mUnlockPVPLevel; }
	}

	public byte SetElement
	{
		get { return mSetElement; }
	}

	public byte SuitId
	{
		get { return mSuitId; }
	}

	public short GetArmorID()
	{
		return mArmorID;
	}

	public int GetUniqueID()
	{
		return mUniqueID;
	}

	public BodyType GetArmorType()
	{
		return mArmorType;
	}

	public bool IsOwned()
	{
		return mLevel > 0 && mLevel != Weapon.UNLOCKED_LEVEL;
	}

	/// <summary>
	/// Sets level and version together, bypassing the version stamping in Level.
	/// </summary>
	public void IrregularSetLevel(int level, string version)
	{
		mLevel = level;
		mBuyVersion = version;
	}

	public string GetBuyVersion()
	{
		return mBuyVersion;
	}

	public void SetBuyVersion(string version)
	{
		mBuyVersion = version;
	}

	public SkillGroup GetSkillGroup()
	{
		if (mSkillGroup == null)
		{
			mSkillGroup = new SkillGroup();
			mSkillGroup.source = "Armor " + mUniqueID;
			if (mSkillId != 0)
			{
				// A skill id of 0 leaves the group empty, so GetSkill returns 0 for every type.
				mSkillGroup.InitSkillInfo(mSkillId);
			}
		}
		return mSkillGroup;
	}

	public int GetSkill(SkillsType skillsType)
	{
		float value = 0;
		foreach (AdvancedSkill advancedSkill in GetSkillGroup().GetAdvancedSkills())
		{
			foreach (Skill skill in advancedSkill.GetSkills())
			{
				if (skill.skillType == skillsType)
				{
					value += skill.data;
				}
			}
		}
		// The float sum is truncated toward zero: 2.5 + 1.2 gives 3.
		return (int)value;
	}

	public void TakeOn(PlayerSkill playerSkill)
	{
		GetSkillGroup().InitToPlayerSkill(playerSkill);
	}
}
