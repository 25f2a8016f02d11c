/*
 * Describes an inventory item whose data come from one row of the equipment items table.
 * LoadConfig must run first, because the getters and TakeOn read the fields it fills. TakeOn
 * builds the item's skill group once from the loaded skill id and applies it to a player's skills.
 */
using UnityEngine;

public class Item
{
	public enum ItemType
	{
		Potion,
		Flask
	}

	protected int mRowID;
	protected short mItemID;
	protected ItemType mItemType;
	protected string mName;
	protected string mIconName;
	protected string mDescription;
	protected string mBuffDesc;
	protected float mEquipCount;
	protected bool mHpRestore;
	protected int mSkillId;
	protected int mCount;
	protected SkillGroup mSkillGroup;

	public Item(int rowID)
	{
		mRowID = rowID;
	}

	/// <summary>
	/// Reads columns 0 to 8 of row mRowID in order. The count is stored as given, without the clamp
	/// that SetCount applies.
	/// </summary>
	public void LoadConfig(int count)
	{
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.ITEMS);
		mName = table.GetString(mRowID, 0);
		mItemID = table.GetShort(mRowID, 1);
		mItemType = (ItemType)table.GetInt(mRowID, 2);
		mIconName = table.GetString(mRowID, 3);
		mDescription = table.GetString(mRowID, 4);
		mBuffDesc = table.GetString(mRowID, 5);
		mEquipCount = table.GetFloat(mRowID, 6);
		mHpRestore = table.GetBoolean(mRowID, 7);
		mSkillId = table.GetInt(mRowID, 8);
		mCount = count;
	}

	public short GetItemID()
	{
		return mItemID;
	}

	public ItemType GetItemType()
	{
		return mItemType;
	}

	public string GetItemName()
	{
		return mName;
	}

	public string GetIconName()
	{
		return mIconName;
	}

	public string GetItemDescription()
	{
		return mDescription;
	}

	public string GetBuffDesc()
	{
		return mBuffDesc;
	}

	public float GetEquipCount()
	{
		return mEquipCount;
	}

	public bool IsHpRestore()
	{
		return mHpRestore;
	}

	public int GetSkillId()
	{
		return mSkillId;
	}

	public int GetCount()
	{
		return mCount;
	}

	public void SetCount(int count)
	{
		// Keeps the count between 0 and Global.ITEM_MAX_COUNT; AddCount(-5) on a count of 3 leaves
		// 0.
		mCount = Mathf.Clamp(count, 0, Global.ITEM_MAX_COUNT);
	}

	public void AddCount(int count)
	{
		SetCount(mCount + count);
	}

	public void TakeOn(PlayerSkill playerSkill)
	{
		// The skill group is created once and reused, so later calls only reapply it.
		if (mSkillGroup == null)
		{
			mSkillGroup = new SkillGroup();
			mSkillGroup.source = "Item " + mItemID;
			mSkillGroup.InitSkillInfo(mSkillId);
		}
		mSkillGroup.InitToPlayerSkill(playerSkill);
	}
}
