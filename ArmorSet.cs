/*
 * Holds the element and suit bytes of the four armor parts and turns them into an id that picks a
 * row of the EQUIPMENT data table. The row comes from the SUIT sheet when all four parts share one
 * nonzero suit id, and from ARMOR_SET_LIST otherwise. FindText reads the name or description
 * column of that row. InitArmorSet builds the row's skill group and puts it on a PlayerSkill,
 * taking the previous group off first.
 */
using UnityEngine;

public class ArmorSet
{
	public const int SET_PART_NUM = 4;

	protected byte[] mElementSets = new byte[SET_PART_NUM];
	protected byte[] mSuitIds = new byte[SET_PART_NUM];
	protected SkillGroup mSkillGroup;

	/// <summary>
	/// Copies the first SET_PART_NUM bytes of each array, so both arrays must hold at least four
	/// entries.
	/// </summary>
	public void SetElementSets(byte[] elementId, byte[] suitId)
	{
		for (int i = 0; i < SET_PART_NUM; i++)
		{
			mElementSets[i] = elementId[i];
			mSuitIds[i] = suitId[i];
		}
	}

	public byte[] GetElementSets()
	{
		return mElementSets;
	}

	public byte[] GetSuitIds()
	{
		return mSuitIds;
	}

	public string GetName(byte[] suitElements = null, byte[] suitIds = null)
	{
		return FindText(suitElements, suitIds, 1);
	}

	public string GetDescription(byte[] suitElements = null, byte[] suitIds = null)
	{
		return FindText(suitElements, suitIds, 2);
	}

	public void InitArmorSet(PlayerSkill playerSkill)
	{
		// The old group is taken off before it is replaced, so a changed set doesn't leave its
		// skills on the player.
		if (mSkillGroup != null)
		{
			mSkillGroup.UninitFromPlayerSkill();
		}
		bool isSuit;
		int id = GetSetId(mElementSets, mSuitIds, out isSuit);
		mSkillGroup = GetSkillGropById((short)id, isSuit);
		if (mSkillGroup != null)
		{
			mSkillGroup.InitToPlayerSkill(playerSkill);
		}
	}

	public SkillGroup GetSkillGropById(short id, bool isSuitID)
	{
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, isSuitID ? DataSheetName.SUIT : DataSheetName.ARMOR_SET_LIST);
		// The loop stops before the table's last row. Only a row whose column 3 is nonzero yields
		// a group, and that value is passed to InitSkillInfo.
		for (int i = 0; i < table.Count - 1; i++)
		{
			if (table.GetInt(i, 0) == id && table.GetInt(i, 3) != 0)
			{
				SkillGroup group = new SkillGroup();
				group.source = (isSuitID ? "Suit " : "Set ") + id;
				group.InitSkillInfo(table.GetInt(i, 3));
				return group;
			}
		}
		return null;
	}

	/// <summary>
	/// Example: suit ids {5,5,5,5} give a suit and return 5. Suit ids {0,0,0,0} with elements
	/// {1,2,3,4} give the set id 1234, one decimal digit per part.
	/// </summary>
	protected int GetSetId(byte[] suitElements, byte[] suitIds, out bool isSuit)
	{
		isSuit = suitIds[0] != 0;
		int setId = 0;
		for (int i = 0; i < SET_PART_NUM; i++)
		{
			if (suitIds[i] != suitIds[0])
			{
				isSuit = false;
			}
			setId = setId * 10 + suitElements[i];
		}
		return isSuit ? suitIds[0] : setId;
	}

	protected string FindText(byte[] suitElements, byte[] suitIds, int column)
	{
		// Null arguments fall back to the stored arrays. When no row matches, an empty string is
		// returned.
		if (suitElements == null)
		{
			suitElements = mElementSets;
		}
		if (suitIds == null)
		{
			suitIds = mSuitIds;
		}
		bool isSuit;
		int id = GetSetId(suitElements, suitIds, out isSuit);
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, isSuit ? DataSheetName.SUIT : DataSheetName.ARMOR_SET_LIST);
		for (int i = 0; i < table.Count - 1; i++)
		{
			if (table.GetInt(i, 0) == id)
			{
				return table.GetString(i, column);
			}
		}
		return string.Empty;
	}
}
