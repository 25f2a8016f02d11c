/*
 * Manages the material inventory, the per-type, per-level progression tables and the online reward
 * flow for the "void" equipment, with every table read through GameDataManager. Table rows are
 * found by arithmetic on ids, types and levels, so the enum orders and id ranges here must match
 * the data sheets. Level-up checks and consumes materials before it rolls attribute gains. A
 * single lazily created instance holds the in-mission drop schedule and the first-boss flag.
 * TryGetRandomDropFromOnline sets that flag, and TryGetRewardFromOnline and CheckDropMaterial
 * later read the state it leaves behind.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwVoidDataManager {

	#region singleton instance

	/// <summary>
	/// Public backing field for the lazy singleton; GetInstance creates it on first use and returns
	/// the same object afterwards.
	/// </summary>
	public static SwVoidDataManager mInstance;

	#endregion

	#region singleton function

	/// <summary>
	/// Lazily creates the single instance; the static helpers below reach the per-mission drop
	/// state and the first-boss flag through this.
	/// </summary>
	public static SwVoidDataManager GetInstance()
	{
		if (mInstance == null) 
		{
			mInstance = new SwVoidDataManager();
		}
		return mInstance;
	}

	public SwVoidDataManager()
	{
	}

	#endregion

	#region other enums

	/// <summary>
	/// Result of TryGetRewardFromOnline: NO_REWARD when not logged in, FIRST_BOSS for the locally
	/// granted first-boss reward, WAITING after a request was sent, and NO_CONNECT when offline;
	/// GOT is not produced in this class.
	/// </summary>
	public enum ESwVoidGetRewardState
	{
		NO_REWARD,
		FIRST_BOSS,
		WAITING,
		NO_CONNECT,
		GOT
	};

	#endregion

	#region instance methods

	#region material operation

	/// <summary>
	/// Number of row slots per material group in the material sheet, used to turn a hundreds-based
	/// id into a flat row index.
	/// </summary>
	private const int MaterialGroupLen = 7;

	/// <summary>
	/// Strips hundreds to get the group and keeps the remainder as the 1-based slot, e.g. id 203
	/// gives group 2, i 3, row 2*7+3-1 = 16.
	/// </summary>
	public static int GetMaterialRowIndexById(short id)
	{
		int i = id;
		int group = 0;
		while (i >= 100)
		{
			i -= 100;
			++group;
		}

		return group * MaterialGroupLen + i - 1;
	}

	/// <summary>
	/// Same flat index as GetMaterialRowIndexById but from the enum, e.g. GEM_H1 (101) gives group
	/// 1, slot 0, row 7.
	/// </summary>
	public static int GetMaterialRowIndexByType(ESwVoidMaterialType type)
	{
		return GetMaterialGroup(type) * MaterialGroupLen + GetMaterialIdInGroup(type);
	}

	/// <summary>
	/// Groups follow the enum's hundreds ranges: 1-7 is group 0, 101-107 group 1, 201-207 group 2,
	/// and anything from 301 up falls into group 3.
	/// </summary>
	public static int GetMaterialGroup(ESwVoidMaterialType type)
	{
		if (type < ESwVoidMaterialType.GEM_H1)
			return 0;
		if (type < ESwVoidMaterialType.MINERAL_N1)
			return 1;
		if (type < ESwVoidMaterialType.MINERAL_H1)
			return 2;
		return 3;                                                                                               //; yes, only 4 group
	}

	/// <summary>
	/// Gives the 0-based slot inside a group, e.g. MINERAL_N3 (203) starts at 202, becomes 102 and
	/// then 2; subtraction stops once the value is 7 or less.
	/// </summary>
	public static int GetMaterialIdInGroup(ESwVoidMaterialType type)
	{
		int cur = (int)type - 1;

		while (cur > (int)ESwVoidMaterialType.GEM_N7)
		{
			cur -= 100;
		}

		return cur;
	}

	/// <summary>
	/// Adds to the user's stock, creating the entry when the id is absent, so a first drop of a
	/// material needs no prior setup.
	/// </summary>
	public static void AddMaterial(short materialId, short number)
	{
		UserState user = GameApp.GetInstance().GetUserState();
		if( user.swVoidMaterialList.ContainsKey(materialId) )
		{
			user.swVoidMaterialList[materialId] += number;
		}
		else
		{
			user.swVoidMaterialList.Add(materialId, number);
		}
	}

	/// <summary>
	/// Builds the ids of one group's first SWVOID_MATERIAL_COLOR_SIZE colours, e.g. rareId 1 gives
	/// 101 to 105.
	/// </summary>
	public static short[] GetMaterialIdsInGroup(int rareId)
	{
		short[] result = new short[SWVOID_MATERIAL_COLOR_SIZE];

		for (int i = 0; i < SWVOID_MATERIAL_COLOR_SIZE; ++i)
		{
			result[i] = GetMaterialIdByGroupAndColor(rareId, i);
		}

		return result;
	}

	/// <summary>
	/// Inverse of the hundreds encoding: group times 100 plus the 1-based colour, e.g. (2, 0) gives
	/// 201.
	/// </summary>
	public static short GetMaterialIdByGroupAndColor(int rareId, int colorId)
	{
		return (short)(rareId * 100 + colorId + 1);
	}

	/// <summary>
	/// Subtracts from an existing entry through the indexer, so the id must already be in
	/// swVoidMaterialList; CheckMaterial calls this only after its stock check passed.
	/// </summary>
	public static void UseMaterial(short materialId, short number)
	{
		UserState user = GameApp.GetInstance().GetUserState();
		user.swVoidMaterialList[materialId] -= number;
	}

	/// <summary>
	/// Linear scan of the material sheet by ID column; returns the empty string when no row has
	/// that id.
	/// </summary>
	public static string GetMaterialIconName(short materialId)
	{
		GameDataTable materialListTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_MATERIAL);
		for (int i = 0; i < materialListTable.Count; ++i)
		{
			int id = materialListTable.GetInt(i, (int)ESwVoidMaterialColumn.ID);
			if (id == materialId)
			{
				return materialListTable.GetString(i, (int)ESwVoidMaterialColumn.ICON);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Same scan as the icon lookup, but prefixes the sheet's rarity text with "item_"; unmatched
	/// ids return an empty string without the prefix.
	/// </summary>
	public static string GetMaterialRarityName(short materialId)
	{
		GameDataTable materialListTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_MATERIAL);
		for (int i = 0; i < materialListTable.Count; ++i)
		{
			int id = materialListTable.GetInt(i, (int)ESwVoidMaterialColumn.ID);
			if (id == materialId)
			{
				return "item_" + materialListTable.GetString(i, (int)ESwVoidMaterialColumn.RARITY);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Scans by id and localizes the NAME cell; empty when the id is not in the sheet.
	/// </summary>
	public static string GetMaterialName(short materialId)
	{
		GameDataTable materialListTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_MATERIAL);
		for (int i = 0; i < materialListTable.Count; ++i)
		{
			int id = materialListTable.GetInt(i, (int)ESwVoidMaterialColumn.ID);
			if (id == materialId)
			{
				return LocalizationManager.GetInstance().GetString(materialListTable.GetString(i, (int)ESwVoidMaterialColumn.NAME));
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Scans by id and localizes the DES cell; empty when the id is not in the sheet.
	/// </summary>
	public static string GetMaterialDes(short materialId)
	{
		GameDataTable materialListTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_MATERIAL);
		for (int i = 0; i < materialListTable.Count; ++i)
		{
			int id = materialListTable.GetInt(i, (int)ESwVoidMaterialColumn.ID);
			if (id == materialId)
			{
				return LocalizationManager.GetInstance().GetString(materialListTable.GetString(i, (int)ESwVoidMaterialColumn.DES));
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Row stride per type in the compose, active skill and upgrade sheets: each type or attribute
	/// owns this many consecutive level rows.
	/// </summary>
	public const int SWVOID_MAX_LEVEL = 6;
	/// <summary>
	/// Highest level the SOLDIER description case offers a next-level preview below; the other
	/// description cases compare against a literal 4.
	/// </summary>
	public const int SWVOID_CURRENT_MAX_LEVEL = 4;

	//-----------------------SwVoid Data ---------------------------------

	public static void GetMaterialAfterMission(int mode, int level, bool hasExtraSkill)
	{
		// Awards one material per drop row: three rows, or four with the extra skill. The first
		// row is mode*28 + (level-1)*4, e.g. mode 1, level 2 starts at 32 and reads rows 32-34.
		GameDataTable materialDropTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_MATERIAL_DROP);
		GameDataTable materialListTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_MATERIAL);

		int cur = mode * 28 + (level - 1) * 4;
		for (int i = 0, count = hasExtraSkill ? 4 : 3; i < count; ++i)
		{
			// Rate columns are taken in material order so the index returned by
			// GetMaterialRandomIndex lines up with the id columns.
			int[] rates = new int[] { 
				materialDropTable.GetInt(cur, (int)ESwVoidMaterialDropColumn.MATERIAL_1_RATE), 
				materialDropTable.GetInt(cur, (int)ESwVoidMaterialDropColumn.MATERIAL_2_RATE),
				materialDropTable.GetInt(cur, (int)ESwVoidMaterialDropColumn.MATERIAL_3_RATE),
				materialDropTable.GetInt(cur, (int)ESwVoidMaterialDropColumn.MATERIAL_4_RATE)
			};
			// Maps the chosen slot k to its id column: 2*k+4 gives 4, 6, 8 or 10, which are
			// MATERIAL_1 to MATERIAL_4 in ESwVoidMaterialDropColumn.
			int index = 2 * GetMaterialRandomIndex(rates) + 4;
			short materialId = (short)materialDropTable.GetInt(cur, index);
			AddMaterial(materialId, 1);
			++cur;
		}
	}

	/// <summary>
	/// Rolls 0-99 and walks cumulative rates, e.g. rates {50,30,20,0} and a roll of 65 pass 50,
	/// then stop at 80 and return index 1; if the rates sum below the roll, the last index is used.
	/// </summary>
	private static int GetMaterialRandomIndex(int[] rates)
	{
		int totalRate = Random.Range(0, 100);
		int iMaterial = 0;

		for (int iGroup = 0; iGroup < rates.Length; iGroup++)
		{
			iMaterial += rates[iGroup];
			if (totalRate < iMaterial)
			{
				return iGroup;
			}
		}

		return rates.Length - 1;
	}

	public static bool CheckMaterial(byte type, byte nextlevel, UserState userState)
	{
		//these arrays represent the number of need material or the id of this material.
		bool bCouldLevelUp = true;

		// Reads the requirement row for the target level, compares four needed amounts with the
		// user's stock, and consumes them only when every slot is satisfied, so a failed check
		// leaves the inventory untouched.
		GameDataTable swVoidComposeTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_COMPOSE_TABLE);
		int row = SwVoidDataManager.GetSwVoidRowByTypeAndLevel(type, nextlevel);

		short[] aNeedNum =
		{
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_1_NUM),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_2_NUM),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_3_NUM),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_4_NUM)
		};
		short[] aNeedId =
		{
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_1),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_2),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_3),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_4)
		};

		// Slots with a zero amount or a zero id count as zero owned; a zero amount then passes
		// since 0 <= 0, while a nonzero amount on id 0 fails.
		short[] aExistNum = new short[aNeedId.Length];

		for (int i = 0; i < aNeedId.Length; ++i)
		{
			if (aNeedNum[i] == 0 || aNeedId[i] == 0)
			{
				aExistNum[i] = 0;
			}
			else
			{
				aExistNum[i] = userState.GetMaterialNumber(aNeedId[i]);
			}
		}

		for (int i = 0; i < aNeedId.Length; i++)
		{
			if (aNeedNum[i] <= aExistNum[i])
			{
				continue;
			}
			else
			{
				bCouldLevelUp = false;
			}
		}

		if (bCouldLevelUp)                                                          //; could level up
		{
			// Each slot with a nonzero id is deducted, including slots whose amount is zero.
			for (int i = 0; i < aNeedId.Length; i++)                                //; remove material
			{
				if (aNeedId[i] != 0)
				{
					UseMaterial(aNeedId[i], aNeedNum[i]);
				}
			}
		}

		return bCouldLevelUp;
	}

	/// <summary>
	/// Reads the same four amount columns CheckMaterial uses, for display without touching the
	/// inventory.
	/// </summary>
	public static short[] GetMaterialNeedNum(byte type, byte level)
	{
		GameDataTable swVoidComposeTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_COMPOSE_TABLE);
		int row = SwVoidDataManager.GetSwVoidRowByTypeAndLevel(type, level);

		short[] aNeedNum =
		{
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_1_NUM),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_2_NUM),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_3_NUM),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_4_NUM)
		};

		return aNeedNum;
	}

	/// <summary>
	/// Reads the four id columns in the same order as GetMaterialNeedNum, so index i of both arrays
	/// describes one requirement.
	/// </summary>
	public static short[] GetMaterialNeedId(byte type, byte level)
	{
		GameDataTable swVoidComposeTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_COMPOSE_TABLE);
		int row = SwVoidDataManager.GetSwVoidRowByTypeAndLevel(type, level);

		short[] aNeedId =
		{
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_1),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_2),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_3),
			swVoidComposeTable.GetShort(row, (int)ESwVoidComposeTableColumn.MATERIAL_4)
		};

		return aNeedId;
	}

	/// <summary>
	/// Row = type*6 + level-1, e.g. type 2, level 3 is row 14; level is 1-based, so type 0 with
	/// level 0 gives -1.
	/// </summary>
	public static int GetSwVoidRowByTypeAndLevel(byte type, byte level)
	{
		int cur = 0;
		cur = (int)(type * SWVOID_MAX_LEVEL + level - 1);

		return cur;
	}

	public static void CreateAttribute(SwVoidSavedata newSwVoid)
	{
		//random attribute
		byte[] aId = new byte[2];
		// Rolls SWVOID_ATTRIBUTES distinct ids in 1..12, since Random.Range with ints excludes
		// COUNT_INCLUDE_NONE. A duplicate of an earlier id repeats the draw, and each accepted id
		// gets its level-1 value.
		short[] aValue = new short[2];

		for (int i = 0; i < SWVOID_ATTRIBUTES; ++i)                //two attributes
		{
			bool bIsRepeat = true;
			do
			{
				bIsRepeat = false;
				aId[i] = (byte)Random.Range(1, (int)ESwVoidAttribute.COUNT_INCLUDE_NONE); ;    //1~12 attribute

				//compare with previous result
				for (int j = 0; j < i; j++)
				{
					if (aId[i] == aId[j])
					{
						bIsRepeat = true;
					}
				}
				if (!bIsRepeat)
				{
					aValue[i] = SwVoidDataManager.GetRandomInAttributeUpgrade(aId[i], 1);
					newSwVoid.SetAttribute(aId[i], aValue[i]);
				}
			}
			while (bIsRepeat);
		}
	}

	/// <summary>
	/// Attribute slots per item; the fixed-size arrays in CreateAttribute and the upgrade loops
	/// depend on this being 2.
	/// </summary>
	public const int SWVOID_ATTRIBUTES = 2;
	public const int SWVOID_PASSIVE_SKILLS = 2;
	/// <summary>
	/// Also serves as the stage multiplier in GetMaterialDrops ids.
	/// </summary>
	public const int SWVOID_COUNT_LIMIT = 10;

	/// <summary>
	/// One-step level-up: consumes materials for level+1, raises the level, then adds a roll for
	/// the new level to each attribute and refreshes the text.
	/// </summary>
	public static void TryLevelUp(SwVoidSavedata swVoid)
	{
		if (!swVoid.isMaxLevel())
		{
			if (CheckMaterial(swVoid.GetTypeInByte(), (byte)(swVoid.GetLevel() + 1), GameApp.GetInstance().GetUserState()))         //; test whether material is enough
			{
				swVoid.LevelUp();                                                                   //; Level up

				//attribute upgrade
				for (int i = 0; i < SWVOID_ATTRIBUTES; ++i)
				{
					short value = swVoid.GetAttributeValue(i);                                      //; old attribute value
					// GetLevel is read after LevelUp, so the roll uses the upgrade row of the
					// level just reached.
					value += SwVoidDataManager.GetRandomInAttributeUpgrade(swVoid.GetAttributeId(i), swVoid.GetLevel());      //; get new attribute value 
					swVoid.ChangeAttributeValue(i, value);
				}

				swVoid.RefreshAttributeDes();                     //; refresh attribute description
			}
		}
	}

	/// <summary>
	/// Consumes the materials now but only returns the rolled gains for level+1 and leaves the item
	/// unchanged. It returns null when the item is at max level or lacks materials, and otherwise
	/// RealLevelUp is expected to apply the array.
	/// </summary>
	public static short[] TryPreLevelUp(SwVoidSavedata swVoid)
	{
		if (!swVoid.isMaxLevel())
		{
			if (CheckMaterial(swVoid.GetTypeInByte(), (byte)(swVoid.GetLevel() + 1), GameApp.GetInstance().GetUserState()))         //; test whether material is enough
			{
				short[] newAttributeValue = new short[SWVOID_ATTRIBUTES];
				//attribute upgrade
				for (int i = 0; i < SWVOID_ATTRIBUTES; ++i)
				{
					newAttributeValue[i] = SwVoidDataManager.GetRandomInAttributeUpgrade(swVoid.GetAttributeId(i), (byte)(swVoid.GetLevel() + 1));      //; get new attribute value 
				}
				return newAttributeValue;
			}
		}
		return null;
	}

	/// <summary>
	/// Applies a gain array from TryPreLevelUp, which needs at least SWVOID_ATTRIBUTES entries; it
	/// does no material check, and unlike TryLevelUp it also reinitializes the skill group.
	/// </summary>
	public static void RealLevelUp(SwVoidSavedata swVoid, short[] upgradeValue)
	{
		swVoid.LevelUp();                                                                   //; Level up

		//attribute upgrade
		for (int i = 0; i < SWVOID_ATTRIBUTES; ++i)
		{
			short value = swVoid.GetAttributeValue(i);                                      //; old attribute value
			value += upgradeValue[i];												      //; get new attribute value 
			swVoid.ChangeAttributeValue(i, value);
		}

		swVoid.RefreshAttributeDes();                     //; refresh attribute description
		swVoid.InitSkillGroup();
	}

	/// <summary>
	/// Returns the raw name key from the compose sheet; only a negative row, i.e. type 0 with level
	/// 0, short-circuits to empty.
	/// </summary>
	public static string GetOriginNameFromIndex(ESwVoidType type, byte level)
	{
		string name;
		int row = SwVoidDataManager.GetSwVoidRowByTypeAndLevel((byte)type, level);

		if (row < 0)
		{
			return string.Empty;
		}

		GameDataTable swVoidComposeTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_COMPOSE_TABLE);
		name = swVoidComposeTable.GetString(row, (int)ESwVoidComposeTableColumn.NAME);

		return name;
	}

	public static string GetFinalNameFromIndex(ESwVoidType type, byte level)
	{
		// Localizes the key and appends the level, e.g. level 3 yields the localized name followed
		// by " LV3".
		string name = LocalizationManager.GetInstance().GetString(GetOriginNameFromIndex(type, level)) + " LV" + level;
		return name;
	}

	/// <summary>
	/// True only when the compose row's AVAILABLE cell is exactly 1; any other value means
	/// unavailable.
	/// </summary>
	public static bool GetAvailable(ESwVoidType type, byte level)
	{
		int available;
		int row = SwVoidDataManager.GetSwVoidRowByTypeAndLevel((byte)type, level);
		GameDataTable swVoidComposeTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_COMPOSE_TABLE);
		available = swVoidComposeTable.GetInt(row, (int)ESwVoidComposeTableColumn.AVAILABLE);

		if (available == 1)
			return true;
		else
			return false;
	}


	//SwVoid Attribute Upgrade
	public static short GetRandomInAttributeUpgrade(byte attributeId, byte level)
	{
		// Attributes are 1-based with six level rows each, e.g. attribute 3 at level 2 uses row
		// 13. The +1 makes the integer Random.Range include the max.
		int row = (attributeId - 1) * SwVoidDataManager.SWVOID_MAX_LEVEL + level - 1;
		int iMinValue = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_UPGRADE_ATTRIBUTE).GetShort(row, (int)ESwVoidUpgradeAttributeColumn.UPGRADE_MIN);
		int iMaxValue = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_UPGRADE_ATTRIBUTE).GetShort(row, (int)ESwVoidUpgradeAttributeColumn.UPGRADE_MAX);
		short rv = (short)UnityEngine.Random.Range(iMinValue, iMaxValue + 1);
		return rv;
	}

	/// <summary>
	/// True only when the value equals that level's UPGRADE_MAX exactly, using the same row formula
	/// as the roll.
	/// </summary>
	public static bool IsAttributeMax(byte attributeId, byte level, short value)
	{
		int row = (attributeId - 1) * SwVoidDataManager.SWVOID_MAX_LEVEL + level - 1;
		int iMaxValue = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_UPGRADE_ATTRIBUTE).GetShort(row, (int)ESwVoidUpgradeAttributeColumn.UPGRADE_MAX);
		return value == iMaxValue;
	}

	/// <summary>
	/// Produces text like "Name + ( 2 - 5 )%" from the min and max of the attribute's level row.
	/// </summary>
	public static string GetDescriptionOfAttribueUpgrade(byte attributeId, byte level)
	{
		int row = (attributeId - 1) * SwVoidDataManager.SWVOID_MAX_LEVEL + level - 1;                       //; calc the row in the data table.
		short iMinValue = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_UPGRADE_ATTRIBUTE).GetShort(row, (int)ESwVoidUpgradeAttributeColumn.UPGRADE_MIN);
		short iMaxValue = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_UPGRADE_ATTRIBUTE).GetShort(row, (int)ESwVoidUpgradeAttributeColumn.UPGRADE_MAX);

		string result = string.Empty;
		result += SwVoidDataManager.GetAttributeNameFromId(attributeId);
		result += " + ( ";
		result += iMinValue;
		result += " - ";
		result += iMaxValue;
		result += " )%";

		return result;
	}

	public static string GetAttributeNameFromId(byte id)
	{
		// Uses the attribute id as the row and the numeric value of BULLET_DAMAGE, i.e. 1, as the
		// column of the attribute sheet, then localizes the cell.
		return LocalizationManager.GetInstance().GetString(GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_ATTRIBUTE).GetString(id, (int)ESwVoidAttribute.BULLET_DAMAGE));
	}


	//SwVoid Passive Skill Granted
	public static short[][] sortedPassiveSkill;
	/// <summary>
	/// Builds a cached two-bucket list of passive skill ids on first call: rows with TYPE 1 go to
	/// bucket 0, any other non-empty TYPE to bucket 1, and blank TYPE rows are skipped. The first
	/// pass counts so the second can fill exact-size arrays.
	/// </summary>
	public static void SortPassiveSkill()
	{
		// Once built, the cache is kept for the process lifetime, so later changes to the sheet
		// are not picked up.
		if (sortedPassiveSkill == null)
		{
			int type1Count = 0;
			int type2Count = 0;
			GameDataTable passiveSkillListTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_PASSIVE_SKILL);
			for (int i = 0; i < passiveSkillListTable.RowList.Count; ++i)
			{
				if (passiveSkillListTable.GetString(i, (int)ESwVoidPassiveSkillColumn.TYPE) != string.Empty)
				{
					if (passiveSkillListTable.GetInt(i, (int)ESwVoidPassiveSkillColumn.TYPE) == 1)
						type1Count++;
					else
						type2Count++;
				}
			}
			sortedPassiveSkill = new short[2][];
			sortedPassiveSkill[0] = new short[type1Count];
			sortedPassiveSkill[1] = new short[type2Count];

			int indexI = 0;
			int indexII = 0;
			for (int i = 0; i < passiveSkillListTable.RowList.Count; ++i)
			{
				if (passiveSkillListTable.GetString(i, (int)ESwVoidPassiveSkillColumn.TYPE) != string.Empty)
				{
					if (passiveSkillListTable.GetInt(i, (int)ESwVoidPassiveSkillColumn.TYPE) == 1)
					{
						sortedPassiveSkill[0][indexI] = passiveSkillListTable.GetShort(i, (int)ESwVoidPassiveSkillColumn.ID);
						indexI++;
					}
					else
					{
						sortedPassiveSkill[1][indexII] = passiveSkillListTable.GetShort(i, (int)ESwVoidPassiveSkillColumn.ID);
						indexII++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Picks one random id from each bucket, so each new item gets one skill of type 1 and one of
	/// the other type; both buckets must be non-empty for the index to be valid.
	/// </summary>
	public static void CreatePassiveSkill(SwVoidSavedata newSwVoid)
	{
		SortPassiveSkill();
		short[] aPassiveSkill = new short[2];

		aPassiveSkill[0] = sortedPassiveSkill[0][UnityEngine.Random.Range(0, sortedPassiveSkill[0].Length)];
		aPassiveSkill[1] = sortedPassiveSkill[1][UnityEngine.Random.Range(0, sortedPassiveSkill[1].Length)];

		newSwVoid.SetPassiveSkill(aPassiveSkill);
	}

	/// <summary>
	/// One-to-one mapping of the twelve attributes onto skill types; unknown ids log an error and
	/// fall back to SKILL_NONE.
	/// </summary>
	public static SkillsType GetSkillTypeFromAttributeId(byte attrId)
	{
		switch (attrId)
		{
			case (byte)ESwVoidAttribute.BULLET_DAMAGE:
				return SkillsType.BULLET_DAMAGE;
			case (byte)ESwVoidAttribute.ENERGY_DAMAGE:
				return SkillsType.ENERGY_DAMAGE;
			case (byte)ESwVoidAttribute.EXPLOSIVE_DAMAGE:
				return SkillsType.EXPLOSION_DAMAGE;
			case (byte)ESwVoidAttribute.MELEE_DAMAGE:
				return SkillsType.MELEE_DAMAGE;
			case (byte)ESwVoidAttribute.ALL_DAMAGE:
				return SkillsType.ALL_DAMAGE;
			case (byte)ESwVoidAttribute.COOL_DOWN:
				return SkillsType.COOL_DOWN_SPEEDUP;
			case (byte)ESwVoidAttribute.BULLET_RES:
				return SkillsType.BULLET_RES;
			case (byte)ESwVoidAttribute.ENERGY_RES:
				return SkillsType.ENERGY_RES;
			case (byte)ESwVoidAttribute.EXPLOSIVE_RES:
				return SkillsType.EXPLOSION_RES;
			case (byte)ESwVoidAttribute.MELEE_RES:
				return SkillsType.MELEE_RES;
			case (byte)ESwVoidAttribute.ALL_RES:
				return SkillsType.ALL_RES;
			case (byte)ESwVoidAttribute.LIFE_UP:
				return SkillsType.HP_UP_RATE;
			default:
				Debug.LogError("The attribute is not defined in skill type");
				return SkillsType.SKILL_NONE;
		}
	}

	/// <summary>
	/// Passive ids 1-8 map by offset to skill type values 65-72, e.g. id 3 becomes 67; anything
	/// else is SKILL_NONE.
	/// </summary>
	public static SkillsType GetSkillTypeFromPassiveSkillId(short passiveSkillId)
	{
		switch (passiveSkillId)
		{
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
				return (SkillsType)(64 + passiveSkillId);
			default:
				return SkillsType.SKILL_NONE;
		}
	}

	/// <summary>
	/// Looks up the row as id-1, which relies on passive skill rows being ordered by 1-based id
	/// with no gaps.
	/// </summary>
	public static int GetPassiveSkillIdInfoId(short skillId)
	{
		GameDataTable passiveSkillTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_PASSIVE_SKILL);
		return passiveSkillTable.GetShort(skillId - 1, (int)ESwVoidPassiveSkillColumn.SKILL_INFO_ID);
	}

	//SwVoid Actice Skill granted
	public static string GetDescriptionOfSwVoid(ESwVoidType type, byte level, UserState mUserState, bool noNextLevel = false)
	{
		// Fills the localized description template for the type's active skill with cooldown and
		// computed values, adding next-level text unless the level is 4 or higher or noNextLevel
		// is set. Types without a case return an empty string.
		GameDataTable swVoidComposeTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_COMPOSE_TABLE);
		int row = SwVoidDataManager.GetSwVoidRowByTypeAndLevel((byte)type, level);

		string originDesc = swVoidComposeTable.GetString(row, (int)ESwVoidComposeTableColumn.DESCRIPTION);
		string resultDesc = string.Empty;
		string nextLevelDesc = string.Empty;

		switch (type)
		{
			case ESwVoidType.DEMOMAN:
				{
					// Flat VALUE2 plus VALUE3 times the first battle weapon's Dps, truncated to
					// int, e.g. 100 + 0.5*400 = 300.
					int value1 = GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.VALUE2);
					value1 += (int)(GetSwVoidParameterFloat(type, level, ESwVoidActiveSkillColumn.VALUE3) * mUserState.GetBattleWeapons()[0].Dps);
					int cd = GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.CD);
					if (level < 4 && !noNextLevel)
					{
						int value2 = GetSwVoidParameterInt(type, (byte)(level + 1), ESwVoidActiveSkillColumn.VALUE2);
						value2 += (int)(GetSwVoidParameterFloat(type, (byte)(level + 1), ESwVoidActiveSkillColumn.VALUE3) * mUserState.GetBattleWeapons()[0].Dps);
						nextLevelDesc = LocalizationManager.GetInstance().GetString("LOC_VOID_NEXT_LEVEL", value2);
					}

					// Argument order is the template's contract: cooldown, damage, a 0
					// placeholder, next-level text, then empty slots.
					resultDesc = LocalizationManager.GetInstance().GetString(originDesc, cd, value1, 0, nextLevelDesc, string.Empty, string.Empty, string.Empty);
					break;
				}
			case ESwVoidType.MEDIC:
				{
					string attDes = string.Empty;
					// Percentage of the boosted HP: 0.01 * VALUE3 * HP_BOOTH * (HP_UP_RATE + 1),
					// e.g. 0.01*50*1000*(1+1) = 1000.
					int value3 = (int)(0.01f * GetSwVoidParameterFloat(type, level, ESwVoidActiveSkillColumn.VALUE3) * mUserState.playerSkill.GetSkill(SkillsType.HP_BOOTH) * (mUserState.playerSkill.GetSkill(SkillsType.HP_UP_RATE) + 1));
					int value1 = GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.VALUE1);
					value1 += (int)(GetSwVoidParameterFloat(type, level, ESwVoidActiveSkillColumn.VALUE2) * mUserState.playerSkill.GetSkill(SkillsType.HP_BOOTH) * (mUserState.playerSkill.GetSkill(SkillsType.HP_UP_RATE) + 1));
					int cd = GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.CD);
					if (level < 4 && !noNextLevel)
					{
						int value4 = (int)(0.01f * GetSwVoidParameterFloat(type, (byte)(level + 1), ESwVoidActiveSkillColumn.VALUE3) * mUserState.playerSkill.GetSkill(SkillsType.HP_BOOTH) * (mUserState.playerSkill.GetSkill(SkillsType.HP_UP_RATE) + 1));
						nextLevelDesc = LocalizationManager.GetInstance().GetString("LOC_VOID_NEXT_LEVEL", value4);

						int value2 = GetSwVoidParameterInt(type, (byte)(1 + level), ESwVoidActiveSkillColumn.VALUE1);
						value2 += (int)(GetSwVoidParameterFloat(type, (byte)(1 + level), ESwVoidActiveSkillColumn.VALUE2) * mUserState.playerSkill.GetSkill(SkillsType.HP_BOOTH) * (mUserState.playerSkill.GetSkill(SkillsType.HP_UP_RATE) + 1));
						attDes = LocalizationManager.GetInstance().GetString("LOC_VOID_NEXT_LEVEL", value2);
					}

					// MEDIC passes the percentage value before the flat-plus-scaled value, and
					// both next-level texts, into the template.
					resultDesc = LocalizationManager.GetInstance().GetString(originDesc, cd, value3, value1, nextLevelDesc, attDes, string.Empty, string.Empty);
					break;
				}
			case ESwVoidType.SOLDIER:
				{
					// Same damage formula as DEMOMAN, but the preview limit here is
					// SWVOID_CURRENT_MAX_LEVEL.
					int value1 = GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.VALUE2);
					value1 += (int)(GetSwVoidParameterFloat(type, level, ESwVoidActiveSkillColumn.VALUE3) * mUserState.GetBattleWeapons()[0].Dps);
					int cd = GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.CD);
					if (level < SWVOID_CURRENT_MAX_LEVEL && !noNextLevel)
					{
						int value2 = GetSwVoidParameterInt(type, (byte)(level + 1), ESwVoidActiveSkillColumn.VALUE2);
						value2 += (int)(GetSwVoidParameterFloat(type, (byte)(level + 1), ESwVoidActiveSkillColumn.VALUE3) * mUserState.GetBattleWeapons()[0].Dps);
						nextLevelDesc = LocalizationManager.GetInstance().GetString("LOC_VOID_NEXT_LEVEL", value2);
					}

					resultDesc = LocalizationManager.GetInstance().GetString(originDesc, cd, value1, 0, nextLevelDesc, string.Empty, string.Empty, string.Empty);
					break;
				}
			case ESwVoidType.SCOUT:
				{
					// SCOUT shows VALUE4 and cooldown raw, and a weapon-scaled VALUE2/VALUE3
					// damage; its previews cover VALUE4, cooldown and damage of the next level.
					int value1 = GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.VALUE4);
					int cd = GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.CD);
					int value2 = GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.VALUE2);
					value2 += (int)(GetSwVoidParameterFloat(type, level, ESwVoidActiveSkillColumn.VALUE3) * mUserState.GetBattleWeapons()[0].Dps);

					string attDes = string.Empty;
					string attDes2 = string.Empty;
					if (level < 4 && !noNextLevel)
					{
						int value4 = GetSwVoidParameterInt(type, (byte)(level + 1), ESwVoidActiveSkillColumn.VALUE4);
						attDes2 = LocalizationManager.GetInstance().GetString("LOC_VOID_NEXT_LEVEL", value4);
						int value3 = GetSwVoidParameterInt(type, (byte)(level + 1), ESwVoidActiveSkillColumn.CD);
						attDes = LocalizationManager.GetInstance().GetString("LOC_VOID_NEXT_LEVEL", value3);
						int value5 = GetSwVoidParameterInt(type, (byte)(level + 1), ESwVoidActiveSkillColumn.VALUE2);
						value5 += (int)(GetSwVoidParameterFloat(type, (byte)(level + 1), ESwVoidActiveSkillColumn.VALUE3) * mUserState.GetBattleWeapons()[0].Dps);
						nextLevelDesc = LocalizationManager.GetInstance().GetString("LOC_VOID_NEXT_LEVEL", value5);
					}

					// The template order here is cooldown, VALUE4, damage, then the VALUE4,
					// cooldown and damage previews.
					resultDesc = LocalizationManager.GetInstance().GetString(originDesc, cd, value1, value2, attDes2, attDes, nextLevelDesc, string.Empty);
					break;
				}
			case ESwVoidType.HEAVY:
				{
					int cd = GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.CD);

					// Both HEAVY values scale a table percentage by boosted HP and divide by 100,
					// e.g. 20*1000*2/100 = 400; VALUE2 is read as int and VALUE6 as float.
					int value1 = (int)(GetSwVoidParameterInt(type, level, ESwVoidActiveSkillColumn.VALUE2) * mUserState.playerSkill.GetSkill(SkillsType.HP_BOOTH) * (mUserState.playerSkill.GetSkill(SkillsType.HP_UP_RATE) + 1) / 100f);
					int value2 = (int)(GetSwVoidParameterFloat(type, level, ESwVoidActiveSkillColumn.VALUE6) * mUserState.playerSkill.GetSkill(SkillsType.HP_BOOTH) * (mUserState.playerSkill.GetSkill(SkillsType.HP_UP_RATE) + 1) / 100f);

					string attDes = string.Empty;
					string attDes2 = string.Empty;
					if (level < 4 && !noNextLevel)
					{
						int value4 = (int)(GetSwVoidParameterFloat(type, (byte)(level + 1), ESwVoidActiveSkillColumn.VALUE6) * mUserState.playerSkill.GetSkill(SkillsType.HP_BOOTH) * (mUserState.playerSkill.GetSkill(SkillsType.HP_UP_RATE) + 1) / 100f);
						attDes2 = LocalizationManager.GetInstance().GetString("LOC_VOID_NEXT_LEVEL", value4);
						int value3 = (int)(GetSwVoidParameterInt(type, (byte)(level + 1), ESwVoidActiveSkillColumn.VALUE2) * mUserState.playerSkill.GetSkill(SkillsType.HP_BOOTH) * (mUserState.playerSkill.GetSkill(SkillsType.HP_UP_RATE) + 1) / 100f);
						attDes = LocalizationManager.GetInstance().GetString("LOC_VOID_NEXT_LEVEL", value3);
					}

					// The previews are passed as the VALUE2 text first and the VALUE6 text second,
					// the reverse of their computation order.
					resultDesc = LocalizationManager.GetInstance().GetString(originDesc, cd, value1, value2, attDes, attDes2, string.Empty, string.Empty);
					break;
				}
		}

		return resultDesc;
	}

	/// <summary>
	/// Icon name comes from the compose row for this type and level.
	/// </summary>
	public static string GetIconNameOfSwVoid(ESwVoidType type, byte level)
	{
		GameDataTable swVoidComposeTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_COMPOSE_TABLE);
		int row = SwVoidDataManager.GetSwVoidRowByTypeAndLevel((byte)type, level);

		return swVoidComposeTable.GetString(row, (int)ESwVoidComposeTableColumn.ICON_NAME);
	}

	/// <summary>
	/// The passive skill lookups below all use id-1 as the row, like GetPassiveSkillIdInfoId.
	/// </summary>
	public static string GetNameOfPassiveSkill(short passiveSkillId)
	{
		GameDataTable passiveSkillTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_PASSIVE_SKILL);
		return passiveSkillTable.GetString(passiveSkillId - 1, (int)ESwVoidPassiveSkillColumn.PASSIVE_SKILL_NAME);
	}

	public static string GetIconNameOfPassiveSkill(short passiveSkillId)
	{
		GameDataTable passiveSkillTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_PASSIVE_SKILL);
		return passiveSkillTable.GetString(passiveSkillId - 1, (int)ESwVoidPassiveSkillColumn.ICON_NAME);
	}

	public static string GetDescriptionOfPassiveSkill(short passiveSkillId)
	{
		GameDataTable passiveSkillTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_PASSIVE_SKILL);
		return passiveSkillTable.GetString(passiveSkillId - 1, (int)ESwVoidPassiveSkillColumn.DESCRIPTION);
	}

	/// <summary>
	/// Finds the first drop row whose ID equals mode*1000 + stage*10 + subStage, e.g. mode 1, stage
	/// 2, sub 3 gives 1023, and collects its nonzero MATERIAL1-4 cells.
	/// </summary>
	public static List<short> GetMaterialDrops(EDifficultMode difficultMode, int stageId, int subStageId)
	{
		var result = new List<short>();
		var materialDropLocationTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST,
			DataSheetName.SWVOID_MATERIAL_DROP_TRASH);

		// The last row of the sheet is not examined, and an unmatched id returns an empty list.
		for (var i = 0; i < materialDropLocationTable.Count - 1; i++)
		{
			var id = (int)difficultMode * 1000 + stageId * SWVOID_COUNT_LIMIT + subStageId;
			if (materialDropLocationTable.GetInt(i, (int)ESwVoidMaterialDropTrashColumn.ID) == id)
			{
				// Iterates the enum values directly, so MATERIAL1 to MATERIAL4 must stay
				// consecutive column indices.
				for (var j = ESwVoidMaterialDropTrashColumn.MATERIAL1;
					j <= ESwVoidMaterialDropTrashColumn.MATERIAL4;
					j++)
				{
					var sjTmp = materialDropLocationTable.GetShort(i, (int)j);

					if (sjTmp != 0)
					{
						result.Add(sjTmp);
					}
				}
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Column order of the compose sheet; values are cast straight to column indices, so reordering
	/// breaks every compose lookup.
	/// </summary>
	public enum ESwVoidComposeTableColumn
	{
		ID = 0,
		NAME,
		AVAILABLE,
		TYPE,
		ITEM_LEVEL,
		UNLOCK_MODE,
		UNLOCK_LEVEL,
		REQUIREMENT,
		MATERIAL_1,
		MATERIAL_1_NUM,
		MATERIAL_2,
		MATERIAL_2_NUM,
		MATERIAL_3,
		MATERIAL_3_NUM,
		MATERIAL_4,
		MATERIAL_4_NUM,
		ACTIVE_SKILL,
		ICON_NAME,
		DESCRIPTION
	};

	public enum ESwVoidMaterialColumn
	{
		ID = 0,
		NAME,
		RARITY,
		ICON,
		DES
	};
	/// <summary>
	/// The id columns sit at 4, 6, 8, 10 with each rate right after, which the 2*k+4 formula in
	/// GetMaterialAfterMission depends on.
	/// </summary>
	public enum ESwVoidMaterialDropColumn
	{
		ID = 0,
		MODE,
		LEVEL,
		ITEM_ORDER,
		MATERIAL_1,
		MATERIAL_1_RATE,
		MATERIAL_2,
		MATERIAL_2_RATE,
		MATERIAL_3,
		MATERIAL_3_RATE,
		MATERIAL_4,
		MATERIAL_4_RATE
	};
	public enum ESwVoidMaterialDropTrashColumn
	{
		ID = 0,
		MODE,
		LEVEL,
		STAGE,
		MATERIAL1,
		MATERIAL2,
		MATERIAL3,
		MATERIAL4,
		RARE_MATERIAL,
	};

	/// <summary>
	/// Hundreds digit is the group (0-3) and units are the 1-based colour, matching
	/// GetMaterialIdByGroupAndColor and the group helpers.
	/// </summary>
	public enum ESwVoidMaterialType
	{
		GEM_N1 = 1, GEM_N2, GEM_N3, GEM_N4, GEM_N5, GEM_N6, GEM_N7,
		GEM_H1 = 101, GEM_H2, GEM_H3, GEM_H4, GEM_H5, GEM_H6, GEM_H7,
		MINERAL_N1 = 201, MINERAL_N2, MINERAL_N3, MINERAL_N4, MINERAL_N5, MINERAL_N6, MINERAL_N7,
		MINERAL_H1 = 301, MINERAL_H2, MINERAL_H3, MINERAL_H4, MINERAL_H5, MINERAL_H6, MINERAL_H7
	};

	public enum ESwVoidStaticColumn	//'sw_static' table
	{
		ID = 0,
		DESC,
		VALUE,
	};

	public enum ESwVoidSlotPriceColumn	//'sw_slot_price' table
	{
		COUNT = 0,
		PRICE
	};

	/// <summary>
	/// Same hundreds-per-type scheme, with six levels in each block.
	/// </summary>
	public enum ESwVoidTypeIndex
	{
		TYPE1_LV1 = 1, TYPE1_LV2, TYPE1_LV3, TYPE1_LV4, TYPE1_LV5, TYPE1_LV6,
		TYPE2_LV1 = 101, TYPE2_LV2, TYPE2_LV3, TYPE2_LV4, TYPE2_LV5, TYPE2_LV6,
		TYPE3_LV1 = 201, TYPE3_LV2, TYPE3_LV3, TYPE3_LV4, TYPE3_LV5, TYPE3_LV6,
		TYPE4_LV1 = 301, TYPE4_LV2, TYPE4_LV3, TYPE4_LV4, TYPE4_LV5, TYPE4_LV6,
		TYPE5_LV1 = 401, TYPE5_LV2, TYPE5_LV3, TYPE5_LV4, TYPE5_LV5, TYPE5_LV6,
		TYPE6_LV1 = 501, TYPE6_LV2, TYPE6_LV3, TYPE6_LV4, TYPE6_LV5, TYPE6_LV6
	};

	public enum ESwVoidActiveSkillColumn
	{
		ID = 0,
		NAME,
		SKILL_TYPE,
		VALUE1,
		VALUE2,
		VALUE3,
		VALUE4,
		VALUE5,
		VALUE6,
		CD,
		ICON_NAME,
		DESC
	};

	public enum ESwVoidPassiveSkillColumn
	{
		ID = 0,
		TYPE,
		PASSIVE_SKILL_NAME,
		SKILL_INFO_ID,
		ICON_NAME,
		DESCRIPTION
	};

	/// <summary>
	/// Ids start at 1 so upgrade rows can use attributeId-1; COUNT_INCLUDE_NONE is the exclusive
	/// upper bound for random rolls.
	/// </summary>
	public enum ESwVoidAttribute
	{
		NONE = 0,
		BULLET_DAMAGE = 1,
		ENERGY_DAMAGE,
		EXPLOSIVE_DAMAGE,
		MELEE_DAMAGE,
		ALL_DAMAGE,
		COOL_DOWN,
		BULLET_RES,
		ENERGY_RES,
		EXPLOSIVE_RES,
		MELEE_RES,
		ALL_RES,
		LIFE_UP,
		COUNT_INCLUDE_NONE
	};

	/// <summary>
	/// Requests the mission's drop schedule, clearing the first-boss flag each call. In the
	/// qualifying case the flag is set and a response is synthesized locally; otherwise a socket or
	/// WWW request is chosen by server connection, or NotRegistedInfo runs when not logged in.
	/// </summary>
	public static void TryGetRandomDropFromOnline(
				EDifficultMode difficultMode, byte stage, byte subStage,
				bool isCoopMode)
	{
		// Resetting here means a stale flag from a previous mission cannot leak into this one's
		// reward step.
		GetInstance().firstTimeToFightBoss = false;

		//先考虑第一次给玩家发奖励的情况
		//匹配情况：高手模式，关卡1，BOSS：仅 1 关卡式，不是联机模式
		//候直接给玩家发相应材料就OK了
		if (EDifficultMode.MASTER == difficultMode
				&& 0 == stage && 6 == subStage && false == isCoopMode)
		{
			// The flag is set only when the user object exists and the normal mode's unlocked
			// stage id is below 1.
			UserState user = GameApp.GetInstance().GetUserState();
			if (null != user)
			{
				//只需判定普通模式即可
				if (user.GetNormalMissionState().GetUnlockedStageId() < 1)
				{
					//小于1就说明还没有解锁过“关卡2”，猜测是首次挑战这个关卡，可以给予奖励
					GetInstance().firstTimeToFightBoss = true;
				}
			}
		}

		// The synthesized response has empty round and type arrays, so only the boss drops come
		// from the static table.
		if (true == GetInstance().firstTimeToFightBoss)
		{
			//系统假装给玩家发了
			SwVoidOnlineProcess.SwVoidGetRandomDropResponse(
				new SwVoidGetRandomDropResponseData { result = SwErrorCode.SUCCESS, dropRoundArray = new short[0], dropTypeArray = new short[0], dropBossArray = SwVoidDataManager.GetFirstBossStaticMaterial() });
		}
		else if (GameApp.GetInstance().IsConnectedToInternet())
		{
			if (GameApp.GetInstance().GetUserState().HasLoginOnline())
			{
				if (GameApp.GetInstance().IsConnectedToServer())
				{
					// Direct server connection gets a socket request; otherwise the same data goes
					// over the WWW manager with the mode cast to byte.
					SwVoidGetRandomDropRequest request = new SwVoidGetRandomDropRequest(GameApp.GetInstance().GetUserState().SwVoidIdInUsing, difficultMode, stage, subStage);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
				else
				{
					SwVoidGetRandomDropWWWRequest request = new SwVoidGetRandomDropWWWRequest(GameApp.GetInstance().GetUserState().SwVoidIdInUsing, (byte)difficultMode, stage, subStage);
					GameApp.GetInstance().GetWWWManager().SendRequest(request);
				}
			}
			else
			{
				SwVoidOnlineProcess.NotRegistedInfo();
			}
		}
	}

	/// <summary>
	/// Claims the end-of-mission reward. The first-boss case hands the instance's dropBossArray to
	/// the response locally and clears it, so it is handed over once. Otherwise it sends a request
	/// and reports WAITING, NO_CONNECT or NO_REWARD.
	/// </summary>
	public static SwVoidDataManager.ESwVoidGetRewardState TryGetRewardFromOnline()
	{
		SwVoidDataManager.ESwVoidGetRewardState state;

		if (GetInstance().firstTimeToFightBoss == true)
		{
			//系统假装给玩家发了
			state = SwVoidDataManager.ESwVoidGetRewardState.FIRST_BOSS;
			// The flag itself stays set here; only the next TryGetRandomDropFromOnline clears it.
			SwVoidGetRewardResponseData rspData = new SwVoidGetRewardResponseData{ result = SwErrorCode.SUCCESS, materialTypeArray = GetInstance().dropBossArray};
			GetInstance().dropBossArray = null;
			SwVoidOnlineProcess.SwVoidGetRewardResponse(rspData);
		}
		else
		{
			UserState user = GameApp.GetInstance().GetUserState();
			if (user.HasLoginOnline())
			{
				if (GameApp.GetInstance().IsConnectedToInternet())
				{
					state = SwVoidDataManager.ESwVoidGetRewardState.WAITING;
					// Kill count and win state are read from the live game world, so this must run
					// before the world is torn down.
					int killNumber = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetKillsByAllPlayers();
					bool isWin = (GameState.GameOverUIWin == GameApp.GetInstance().GetGameWorld().State);
					if (GameApp.GetInstance().IsConnectedToServer())
					{
						SwVoidGetRewardAfterGameRequest request = new SwVoidGetRewardAfterGameRequest(user.SwVoidIdInUsing, user.GetSelectedDifficultMode(),
							killNumber, user.GetSelectedStageIndexGeneral(), user.GetSelectedSubStageIndex(), isWin);
						GameApp.GetInstance().GetNetworkManager().SendRequest(request);
					}
					else
					{
						SwVoidGetRewardWWWRequest request = new SwVoidGetRewardWWWRequest(user.SwVoidIdInUsing, killNumber, (byte)user.GetSelectedDifficultMode(),
							user.GetSelectedStageIndexGeneral(), user.GetSelectedSubStageIndex(),  isWin);
						GameApp.GetInstance().GetWWWManager().SendRequest(request);
					}
				}
				else
				{
					state = SwVoidDataManager.ESwVoidGetRewardState.NO_CONNECT;
				}
			}
			else
			{
				SwVoidOnlineProcess.NotRegistedInfo();
				state = SwVoidDataManager.ESwVoidGetRewardState.NO_REWARD;
			}
		}

		return state;
	}

	/// <summary>
	/// Asks the server for one more slot unless the current limit already meets the MaxSlot value
	/// in the static table, in which case a message is shown. When offline or not logged in,
	/// nothing happens and no message appears.
	/// </summary>
	public static void SendAddSlotRequest()
	{
		UserState user = GameApp.GetInstance().GetUserState();
		GameDataTable staticTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_STATIC);

		int maxSlot = user.swvoidCountLimit;
		if (maxSlot >= staticTable.GetInt((int)ESwVoidStaticRow.MaxSlot, (int)ESwVoidStaticColumn.VALUE))
		{
			UIMsgBox.instance.ShowConfirmMessage (
				LocalizationManager.GetInstance ().GetString ( "LOC_SWVOID_REACH_MAX_SLOT"));
		}
		else
		{
			byte nextSlotNumber = (byte)(user.swvoidCountLimit + 1);

			if (GameApp.GetInstance().IsConnectedToInternet() && user.HasLoginOnline())
			{
				// The UI is put into its waiting state before either request is sent.
				CustomizeUIScript.mInstance.WaitForSwVoid();
				if (GameApp.GetInstance().IsConnectedToServer())
				{
					SwVoidAddSlotRequest request = new SwVoidAddSlotRequest(nextSlotNumber);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
				else
				{
					SwVoidAddSlotWWWRequest request = new SwVoidAddSlotWWWRequest(nextSlotNumber);
					GameApp.GetInstance().GetWWWManager().SendRequest(request);
				}
			}
		}
	}

	/// <summary>
	/// Scans all rows but the last and keeps the price of the last row whose COUNT matches; returns
	/// 0 when none matches.
	/// </summary>
	public static int CostOfBuyNewSlot(int nextSlotNumber)
	{
		int iPrice = 0;
		GameDataTable slotPriceTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_SLOT_PRICE);
		for (int i = 0, iSize = slotPriceTable.Count; i < iSize - 1; ++i)                       //; In this scope : i is the index, not the row count in System Void table
		{
			if (nextSlotNumber == slotPriceTable.GetInt(i, (int)ESwVoidSlotPriceColumn.COUNT))  //; Be careful, this table might be transfered to description data.
			{
				iPrice = slotPriceTable.GetInt(i, (int)ESwVoidSlotPriceColumn.PRICE);
			}
		}

		return iPrice;

	}

	/// <summary>
	/// Sends the chest purchase with the normalized wish list; nothing is sent when offline or not
	/// logged in.
	/// </summary>
	public static void SendIapChestRequest(IapScript.IapPackageType chestType)
	{
		if (GameApp.GetInstance().IsConnectedToInternet() && GameApp.GetInstance().GetUserState().HasLoginOnline())
		{
			List<short> list = RecheckMaterialWishList();
			if (GameApp.GetInstance().IsConnectedToServer())
			{
				SwVoidIapChestRequest request = new SwVoidIapChestRequest(chestType, list);
				GameApp.GetInstance().GetNetworkManager().SendRequest(request);
			}
			else
			{
				SwVoidIapChestWWWRequest request = new SwVoidIapChestWWWRequest(chestType, list);
				GameApp.GetInstance().GetWWWManager().SendRequest(request);
			}
		}
	}

	public static void SendCheckServerRequest()
	{
		if (GameApp.GetInstance().IsConnectedToInternet() && GameApp.GetInstance().GetUserState().HasLoginOnline())
		{
			if (GameApp.GetInstance().IsConnectedToServer())
			{
				SwVoidCheckServerRequest request = new SwVoidCheckServerRequest();
				GameApp.GetInstance().GetNetworkManager().SendRequest(request);
			}
			else
			{
				SwVoidCheckServerWWWRequest request = new SwVoidCheckServerWWWRequest();
				GameApp.GetInstance().GetWWWManager().SendRequest(request);
			}
		}
	}

	/// <summary>
	/// make sure: all item are selected or none is selected in each group.
	/// </summary>
	private static List<short> RecheckMaterialWishList()
	{
		// For each of the four groups it adds the wished ids, or all five colour ids when none are
		// wished, e.g. wishes on 102 and 104 add just those, while an unwished group 2 adds
		// 201-205.
		UserState user = GameApp.GetInstance().GetUserState();
		List<short> result = new List<short>();
		for (int rareId = 0; rareId < SWVOID_MATERIAL_GROUP_SIZE; ++rareId)
		{
			bool hasWish = false;
			foreach (short id in GetMaterialIdsInGroup(rareId))
			{
				if (user.GetMaterialWish(id))
				{
					hasWish = true;
					result.Add(id);
				}
			}

			if (!hasWish)
			{
				foreach (short id in GetMaterialIdsInGroup(rareId))
				{
					result.Add(id);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Sums every stored count into an int; negative counts would reduce the total.
	/// </summary>
	public static int CalcAllMaterialCount()
	{
		int result = 0;
		UserState user = GameApp.GetInstance().GetUserState();
		Dictionary<short, short> list = user.swVoidMaterialList;
		foreach (KeyValuePair<short, short> pair in list)
		{
			result += pair.Value;
		}
		return result;
	}

	/// <summary>
	/// A null map or one with no true entry means nothing new.
	/// </summary>
	public static bool HasNewMaterial()
	{
		UserState user = GameApp.GetInstance().GetUserState();
		Dictionary<short, bool> list = user.swVoidMaterialIsNewList;
		return list != null && list.ContainsValue(true);
	}

	/// <summary>
	/// Colours per group used for wishes and chest lists, smaller than MaterialGroupLen's seven row
	/// slots.
	/// </summary>
	public const int SWVOID_MATERIAL_COLOR_SIZE = 5;
	public const int SWVOID_MATERIAL_GROUP_SIZE = 4;

	/// <summary>
	/// if none selected, return true.
	/// if all selected, return true.
	/// Or return false
	/// </summary>
	public static bool IsAllOrNoWishInGroup(int rareId)
	{
		// noWish ends true only when every id in the group is wished, and in that case all of them
		// are cleared. The result is true when every id was wished (and is now cleared) or none
		// was, and false for a partial selection.
		bool hasWish = false;
		bool noWish = true;
		foreach (short id in GetMaterialIdsInGroup(rareId))
		{
			if (GameApp.GetInstance().GetUserState().GetMaterialWish(id))
			{
				hasWish = true;
			}
			else
			{
				noWish = false;
			}
		}

		if (noWish)
		{
			foreach (short id in GetMaterialIdsInGroup(rareId))
			{
				GameApp.GetInstance().GetUserState().SetMaterialWish(id, false);
			}
		}

		return noWish || !hasWish;
	}

	/// <summary>
	/// Returns a fixed display range per chest and group, e.g. SilverChest group 1 gives "128 -
	/// 192"; unlisted combinations give an empty string.
	/// </summary>
	public static string GetIapAmount(IapScript.IapPackageType type, int rareId)
	{
		string amount = string.Empty;
		if (type == IapScript.IapPackageType.CopperChest)
		{
			if (rareId == 0 || rareId == 2)
			{
				amount = 120 + " - " + 180;
			}
		}
		else if (type == IapScript.IapPackageType.SilverChest)
		{
			if (rareId == 0 || rareId == 2)
			{
				amount = 16 + " - " + 24;
			}
			else if (rareId == 1)
			{
				amount = 128 + " - " + 192;
			}
		}
		else if (type == IapScript.IapPackageType.GoldChest)
		{
			if (rareId == 0 || rareId == 2)
			{
				amount = 96 + " - " + 180;
			}
			else if (rareId == 1)
			{
				amount = 180 + " - " + 312;
			}
			else if (rareId == 3)
			{
				amount = 8 + " - " + 30;
			}
		}

		return amount;
	}

	#endregion

	#region members and methods to drop material during mission

	/// <summary>
	/// Kill counts at which mission drops fire, paired index by index with dropTypeArray; set by
	/// SetDropMaterialInfo.
	/// </summary>
	private short[] dropRoundArray = null;
	private short[] dropTypeArray = null;
	/// <summary>
	/// Boss drop ids, also handed out and cleared by TryGetRewardFromOnline in the first-boss case.
	/// </summary>
	private short[] dropBossArray = null;

	private byte arrayIndex = 0;
	/// <summary>
	/// Starts true so CheckDropMaterial does nothing until a schedule has been set.
	/// </summary>
	private bool noMaterialDrop = true;
	private int enemyKillCount = 0;

	private bool firstTimeToFightBoss;

	/// <summary>
	/// Called per enemy kill. When the running count equals the current round entry, the index
	/// advances and a drop effect is spawned. After the last entry the index wraps to 0 and the
	/// count is lowered by 500.
	/// </summary>
	public void CheckDropMaterial(Vector3 dropPosition)
	{
		if (noMaterialDrop)
		{
			return;
		}

		++enemyKillCount;

		if (dropRoundArray[arrayIndex] == enemyKillCount)
		{
			++arrayIndex;
			if (arrayIndex >= dropRoundArray.Length)
			{
				arrayIndex = 0;
				enemyKillCount -= 500;
			}

			DropMaterialEffect((ESwVoidMaterialType)dropTypeArray[arrayIndex], dropPosition);
		}
	}

	/// <summary>
	/// Spawns one effect per boss drop id at the same position; a null array spawns nothing.
	/// </summary>
	public void DropBossMaterial(Vector3 dropPosition)
	{
		if (null != dropBossArray)
		{
			for (int i = 0; i < dropBossArray.Length; ++i)
				DropMaterialEffect((ESwVoidMaterialType)dropBossArray[i], dropPosition);
		}
	}

	/// <summary>
	/// Purely visual: nothing spawns while offline, and the prefab is chosen by the id's last
	/// digit, e.g. 103 gives 3. Digits outside 1-5 spawn nothing.
	/// </summary>
	public static void DropMaterialEffect(ESwVoidMaterialType materialType, Vector3 dropPosition)
	{
		if (!GameApp.GetInstance().IsConnectedToInternet())
		{
			return;
		}

		int type = (int)materialType % 10;

		GameObject debrisTemplate = null;
		switch (type)
		{
			case 1:
				debrisTemplate = Resources.Load("SW2_Effect/sw2_debris02") as GameObject;
				break;
			case 2:
				debrisTemplate = Resources.Load("SW2_Effect/sw2_debris03") as GameObject;
				break;
			case 3:
				debrisTemplate = Resources.Load("SW2_Effect/sw2_debris01") as GameObject;
				break;
			case 4:
				debrisTemplate = Resources.Load("SW2_Effect/sw2_debris04") as GameObject;
				break;
			case 5:
				debrisTemplate = Resources.Load("SW2_Effect/sw2_debris05") as GameObject;
				break;
			default:
				break;
		}

		if (null != debrisTemplate)
		{
			GameObject debris = Object.Instantiate(debrisTemplate) as GameObject;
			debris.transform.position = dropPosition;
			// A random yaw around the up axis keeps stacked drops from looking identical.
			debris.transform.Rotate(Vector3.up, Random.Range(0f, 360f));
		}
	}

	/// <summary>
	/// Installs a new schedule and restarts counting. Null or empty round or type arrays disable
	/// drops, and with null arrays the boss array is not replaced.
	/// </summary>
	public void SetDropMaterialInfo(short[] dropRound, short[] dropType, short[] dropBossArray)
	{
		noMaterialDrop = false;

		if (null == dropRound || null == dropType)
		{
			noMaterialDrop = true;
			return;
		}

		dropRoundArray = dropRound;
		dropTypeArray = dropType;
		this.dropBossArray = dropBossArray;

		arrayIndex = 0;
		enemyKillCount = 0;

		if (null == dropRoundArray || 0 == dropRoundArray.Length
			|| null == dropTypeArray || 0 == dropTypeArray.Length)
		{
			noMaterialDrop = true;
		}
	}

	/// <summary>
	/// Disables per-kill drops without discarding the stored arrays.
	/// </summary>
	public void NoMaterialDrop()
	{
		noMaterialDrop = true;
	}

	#endregion

	#region new version for sw_void
	/// <summary>
	/// Row indices into the static sheet; every value is read from its VALUE column.
	/// </summary>
	public enum ESwVoidStaticRow	//'sw_static' table
	{
		MaterialDropRate = 0,
		MaterialDropRatePlus,
		FirstBossStaticMaterialId1,
		FirstBossStaticMaterialNum1,
		FirstBossStaticMaterialId2,
		FirstBossStaticMaterialNum2,
		RareDropRate,
		MaxSlot
	};

	public enum ESwVoidUpgradeAttributeColumn
	{
		ID = 0,
		ATTRIBUTE,
		ATTRIBUTE_LEVEL,
		AVAILABLE,
		UPGRADE_MIN,
		UPGRADE_MAX
	};

	/// <summary>
	/// The active skill sheet shares the compose sheet's type*6 + level-1 row layout, so one helper
	/// serves the float, int and string readers.
	/// </summary>
	public static float GetSwVoidParameterFloat(ESwVoidType type, byte level, ESwVoidActiveSkillColumn columnId)
	{
		int row = GetSwVoidRowByTypeAndLevel((byte)type, level);
		GameDataTable swVoidActiveSkillTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_ACTIVE_SKILL);
		return swVoidActiveSkillTable.GetFloat(row, (int)columnId);
	}

	public static int GetSwVoidParameterInt(ESwVoidType type, byte level, ESwVoidActiveSkillColumn columnId)
	{
		int row = GetSwVoidRowByTypeAndLevel((byte)type, level);
		GameDataTable swVoidActiveSkillTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_ACTIVE_SKILL);
		return swVoidActiveSkillTable.GetInt(row, (int)columnId);
	}

	public static string GetSwVoidParameterString(ESwVoidType type, byte level, ESwVoidActiveSkillColumn columnId)
	{
		int row = GetSwVoidRowByTypeAndLevel((byte)type, level);
		GameDataTable swVoidActiveSkillTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_ACTIVE_SKILL);
		return swVoidActiveSkillTable.GetString(row, (int)columnId);
	}
	#endregion

	#region first boss static material
	/// <summary>
	/// Expands two id/count pairs from the static sheet into a flat list, e.g. counts 3 and 2 give
	/// [id1, id1, id1, id2, id2]; zero counts give an empty array.
	/// </summary>
	public static short[] GetFirstBossStaticMaterial()
	{
		GameDataTable staticTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.SWVOID_LIST, DataSheetName.SWVOID_STATIC);
		short idM1 = staticTable.GetShort((int)ESwVoidStaticRow.FirstBossStaticMaterialId1, (int)ESwVoidStaticColumn.VALUE);
		short countM1 = staticTable.GetShort((int)ESwVoidStaticRow.FirstBossStaticMaterialNum1, (int)ESwVoidStaticColumn.VALUE);
		short idM2 = staticTable.GetShort((int)ESwVoidStaticRow.FirstBossStaticMaterialId2, (int)ESwVoidStaticColumn.VALUE);
		short countM2 = staticTable.GetShort((int)ESwVoidStaticRow.FirstBossStaticMaterialNum2, (int)ESwVoidStaticColumn.VALUE);

		short[] result = new short[countM1 + countM2];
		for (int i = 0; i < countM1; ++i)
		{
			result[i] = idM1;
		}

		for (int i = countM1; i < countM1 + countM2; ++i)
		{
			result[i] = idM2;
		}

		return result; 
	}
	#endregion

	#endregion
}
