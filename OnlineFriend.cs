/*
 * Keeps a friend's profile: name, experience, portrait and title ids, counters, last login,
 * loadout, void data and achievement state. It is filled either field by field through the setters
 * or in one pass from OnlineFriendResponseData. GetFriendSkill turns the stored loadout into a
 * PlayerSkill using the local user's armor and skill tables.
 */
using UnityEngine;
using System;

public class OnlineFriend
{
	private int						mUserId;
	private string					mName;
	private int						mExp;
	private int						mPrestige;
	private FriendType				mPortraitType;
	private long					mPortraitId;
	private string					mTwitterName;
	private int						mMaxCount;
	private int						mTitleId;
	private int						mFrameType;
	private int						mMissionNum;
	private int						mWeaponNum;
	private int						mEquipNum;
	private int						mSwVoidNum;
	private int						mTotalPlayTime;
	private DateTime				mLastLoginTime;
	/// <summary>
	/// These initializers give a friend built with the empty constructor a default loadout, void
	/// and achievement state, so the getters return objects even before any setter runs.
	/// </summary>
	private OnlineCustomizeData		mCustomize = new OnlineCustomizeData();
	private SwVoidSavedata			mSwVoidData = new SwVoidSavedata();
	private AchievementState		mAchievement = new AchievementState();
	public SocialPlayer				SocialPlayer;

	public OnlineFriend()
	{
	}

	/// <summary>
	/// Copies the parsed fields. mFrameType comes from the response's mTitleFrameId, and the byte
	/// prestige and title values widen to int.
	/// </summary>
	public OnlineFriend(OnlineFriendResponseData data)
	{
		mUserId = data.mUserId;
		mName = data.mName;
		mExp = data.mExp;
		mPrestige = data.mPrestige;
		mPortraitType = data.mPortraitType;
		mPortraitId = data.mPortraitId;
		mTwitterName = data.mTwitterName;
		mTitleId = data.mTitleId;
		mFrameType = data.mTitleFrameId;

		mMaxCount = data.mMaxCount;
		mMissionNum = data.mMissionNum;
		mWeaponNum = data.mWeaponNum;
		mEquipNum = data.mEquipNum;
		mSwVoidNum = data.mSwVoidNum;
		mTotalPlayTime = data.mTotalPlayTime;
		mLastLoginTime = data.mLastLoginTime;

		// The loadout is deep-copied. Void data is rebuilt from the response only when a void id
		// is set, so a friend with void id 0 keeps the empty SwVoidSavedata from the initializer.
		mCustomize = new OnlineCustomizeData(data.mCustomize);
		if( mCustomize.mSwVoidId != 0)
		{
			mSwVoidData = new SwVoidSavedata(data.mSwVoid);
		}
		// The achievement state is assigned as received, not rebuilt like the loadout.
		mAchievement = data.mAchievement;

		// Runs last because the lookup needs the portrait type, id and Twitter name assigned
		// above.
		SocialPlayer = SocialManager.GetInstance().GetSocialPlayer(mPortraitType, mPortraitId, mTwitterName);
	}

	public void SetUserId( int userId)
	{
		mUserId = userId;
	}
	public int GetUserId()
	{
		return mUserId;
	}

	public void SetName( string name)
	{
		mName = name;
	}
	public string GetName()
	{
		return mName;
	}

	public void SetExp( int exp)
	{
		mExp = exp;
	}
	public int GetExp()
	{
		return mExp;
	}

	public void SetProtraitType( FriendType type)
	{
		mPortraitType = type;
	}
	public FriendType GetPortraitType()
	{
		return mPortraitType;
	}

	public void SetPortraitId( long id)
	{
		mPortraitId = id;
	}
	public long GetPortraitId()
	{
		return mPortraitId;
	}

	public void SetTwitterName( string name)
	{
		mTwitterName = name;
	}
	public string GetTwitterName()
	{
		return mTwitterName;
	}

	public void SetMaxCount( int maxCount)
	{
		mMaxCount = maxCount;
	}
	public int GetMaxCount()
	{
		return mMaxCount;
	}

	public void SetMissionNum( int num)
	{
		mMissionNum = num;
	}
	public int GetMissionNum()
	{
		return mMissionNum;
	}

	public void SetWeaponNum( int num)
	{
		mWeaponNum = num;
	}
	public int GetWeaponNum()
	{
		return mWeaponNum;
	}

	public void SetEquipNum( int num)
	{
		mEquipNum = num;
	}
	public int GetEquipNum()
	{
		return mEquipNum;
	}

	public void SetSwVoidNum( int num)
	{
		mSwVoidNum = num;
	}
	public int GetSwVoidNum()
	{
		return mSwVoidNum;
	}

	/// <summary>
	/// Stores a deep copy, so later edits to the caller's object don't reach this friend.
	/// GetCustomize, by contrast, returns the stored object itself, so edits to what it returns
	/// change this friend.
	/// </summary>
	public void SetCustomize( OnlineCustomizeData data)
	{
		mCustomize = new OnlineCustomizeData(data);
	}
	public OnlineCustomizeData GetCustomize()
	{
		return mCustomize;
	}

	public void SetSwVoidData( SwVoidSavedata data)
	{
		mSwVoidData = data;
	}
	public SwVoidSavedata GetSwVoidData()
	{
		return mSwVoidData;
	}

	public void SetAchievement( AchievementState achievement)
	{
		mAchievement = achievement;
	}
	public AchievementState GetAchievement()
	{
		return mAchievement;
	}

	public int GetPrestige()
	{
		return mPrestige;
	}
	public void SetPrestige( int prestige)
	{
		mPrestige = prestige;
	}

	public int GetFrameType()
	{
		return mFrameType;
	}
	public void SetFrameType( int frameType)
	{
		mFrameType = frameType;
	}

	public int GetTitleId()
	{
		return mTitleId;
	}
	public void SetTitleId( int id)
	{
		mTitleId = id;
	}

	public int GetTotalPlayTime()
	{
		return mTotalPlayTime;
	}
	public void SetTotalPlayTime( int time)
	{
		mTotalPlayTime = time;
	}

	public DateTime GetLastLoginTime()
	{
		return mLastLoginTime;
	}
	public void SetLastLoginTime( DateTime date)
	{
		mLastLoginTime = date;
	}

	/// <summary>
	/// Builds a fresh skill set from the friend's loadout. Each avatar part's armor is fetched from
	/// the local user state by part index and id and put on. Then each PvP perk and kill-streak id
	/// the skill manager knows is put on, and unknown ids are skipped.
	/// </summary>
	public PlayerSkill GetFriendSkill()
	{
        PlayerSkill friendSkill = new PlayerSkill();
        UserState userState = GameApp.GetInstance().GetUserState();

		friendSkill.Clear();
        friendSkill.CreateSkills();
        // Only the first four avatar parts record their element and suit. Any further parts still
        // apply their armor but leave no entry here.
        byte[] elementId = new byte[4];
        byte[] suitId = new byte[4];
        for (int i = 0; i < mCustomize.mAvatarIdArray.Length; ++i)
        {
			Armor armor = userState.GetArmor(i, mCustomize.mAvatarIdArray[i]);
            armor.TakeOn(friendSkill);
            if (i < elementId.Length)
            {
                elementId[i] = armor.SetElement;
            }
            if (i < suitId.Length)
            {
                suitId[i] = armor.SuitId;
            }
        }

		// The constructors never leave these arrays null, but a caller can assign null to the
		// public fields, and these checks allow for that.
		if( mCustomize.mPvpSkillIdArray != null)
		{
			for( int i=0; i<mCustomize.mPvpSkillIdArray.Length; i++)
			{
				PvpSkill skill = userState.GetPvpSkillManager().GetPerkById( mCustomize.mPvpSkillIdArray[i]);
				if( skill != null)
				{
					skill.TakeOn(friendSkill);
				}
			}
		}

		if( mCustomize.mAwardSkillIdArray != null)
		{
			for (int i = 0; i < mCustomize.mAwardSkillIdArray.Length; i++)
			{
				PvpSkill skill = userState.GetPvpSkillManager().GetKillStreakById(mCustomize.mAwardSkillIdArray[i]);
				if (skill != null)
				{
					skill.TakeOn(friendSkill);
				}
			}
		}

        // Writes the friend's element and suit sets into the local user's mCurrentArmorSet before
        // InitArmorSet applies it to friendSkill. After this returns, the local user's current
        // armor set holds the friend's sets.
        userState.mCurrentArmorSet.SetElementSets(elementId, suitId);
        userState.mCurrentArmorSet.InitArmorSet(friendSkill);
        return friendSkill;
	}
}
