/*
 * Holds one player's online loadout as arrays of ids: avatar parts, weapons, items, PvP and award
 * skills, and avatar colours, plus a void id. The default constructor builds a starting loadout.
 * The copy constructor deep-copies every array so the copy can be changed on its own.
 * GetFirstWeaponID reads the weapon slots.
 */
using UnityEngine;

public class OnlineCustomizeData
{
	public short[]					mAvatarIdArray;
	public int						mSwVoidId;
	public short[]					mWeaponIdArray;
	public short[]					mItemIdArray;
	public short[]					mPvpSkillIdArray;
	public short[]					mAwardSkillIdArray;
	public AvatarColorData[]		mAvatarColorArray;
	public SwVoidResponseData		swVoidData;

	/// <summary>
	/// Each avatar part starts at id 1. Weapon slot 0 starts at id 1 and the other two slots at 0.
	/// All three item slots start at 0, both skill lists are empty, and there is one colour entry
	/// fewer than there are avatar parts.
	/// </summary>
	public OnlineCustomizeData()
	{
		mAvatarIdArray = new short[Global.AVATAR_PART_NUM];
		for (int i = 0; i < Global.AVATAR_PART_NUM; ++i) {
			mAvatarIdArray[i] = 1;
		}

		mSwVoidId = 0;

		mWeaponIdArray = new short[3];
		mWeaponIdArray[0] = 1;
		for( int i=1; i<3; i++)
		{
			mWeaponIdArray[i] = 0;
		}

		mItemIdArray = new short[3];
		for (int i = 0; i < 3; ++i) {
			mItemIdArray[i] = 0;
		}

		mPvpSkillIdArray = new short[0];
		mAwardSkillIdArray = new short[0];

		mAvatarColorArray = new AvatarColorData[Global.AVATAR_PART_NUM-1];
		for (int i = 0; i < Global.AVATAR_PART_NUM-1; ++i) {
			mAvatarColorArray[i] = new AvatarColorData();
		}
	}

	/// <summary>
	/// Each array is copied at the source's length, and each colour goes through AvatarColorData's
	/// copy constructor. A null array in data throws NullReferenceException.
	/// </summary>
	public OnlineCustomizeData(OnlineCustomizeData data)
	{
		mAvatarIdArray = new short[data.mAvatarIdArray.Length];
		for (int i = 0; i < mAvatarIdArray.Length; ++i) {
			mAvatarIdArray[i] = data.mAvatarIdArray[i];
		}

		mSwVoidId = data.mSwVoidId;

		mWeaponIdArray = new short[data.mWeaponIdArray.Length];
		for (int i = 0; i < mWeaponIdArray.Length; ++i) {
			mWeaponIdArray[i] = data.mWeaponIdArray[i];
		}

		mItemIdArray = new short[data.mItemIdArray.Length];
		for (int i = 0; i < mItemIdArray.Length; ++i) {
			mItemIdArray[i] = data.mItemIdArray[i];
		}

		mPvpSkillIdArray = new short[data.mPvpSkillIdArray.Length];
		for( int i=0; i<mPvpSkillIdArray.Length; ++i)
		{
			mPvpSkillIdArray[i] = data.mPvpSkillIdArray[i];
		}

		mAwardSkillIdArray = new short[data.mAwardSkillIdArray.Length];
		for( int i=0; i<mAwardSkillIdArray.Length; ++i)
		{
			mAwardSkillIdArray[i] = data.mAwardSkillIdArray[i];
		}

		mAvatarColorArray = new AvatarColorData[data.mAvatarColorArray.Length];
		for (int i = 0; i < mAvatarColorArray.Length; ++i) {
			mAvatarColorArray[i] = new AvatarColorData(data.mAvatarColorArray[i]);
		}
	}

	public bool IsPvp { get; set; }

	/// <summary>
	/// Returns the first positive weapon id in slot order, or 1 if none is positive: {0, 5, 3}
	/// gives 5, and {0, 0, 0} gives 1.
	/// </summary>
	public short GetFirstWeaponID()
	{
		short first = 1;
		for( int i=0; i<mWeaponIdArray.Length; i++)
		{
			if( mWeaponIdArray[i] > 0)
			{
				first = mWeaponIdArray[i];
				break;
			}
		}
		return first;
	}
}
