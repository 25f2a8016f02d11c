/*
 * Holds one player's saved state: currency, equipment, customization, mission progress, settings,
 * online account, friends, promotion timers and materials. Init resets every field to the
 * constructor defaults by reflection, then rebuilds equipment from the data tables and grants the
 * starting cash and mithril. The equipment getters build those tables lazily while they are still
 * null. Most avatar, weapon and item queries read through the current customization, which is
 * either the single-player one itself or an object built from an online loadout.
 * SaveTrialAndPushData and LoadTrialAndPushData must write and read the same field sequence.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

public class UserState
{
	/// <summary>
	/// Starting cash and mithril that Init gives a new save.
	/// </summary>
	public const int INIT_CASH = 2000;
	public const int INIT_MITHRIL = 20;
	/// <summary>
	/// Length of mTutorials, so valid tutorial indexes run from 0 to 17.
	/// </summary>
	public const int TUTORIAL_NUM = 18;
	/// <summary>
	/// Hours from ConfirmTrialWeapon until the trial weapon's buy offer runs out.
	/// </summary>
	public const int TRIAL_WEAPON_BUY_HOURS = 24;
	/// <summary>
	/// Rolling window used by CheckWeaponUpgradePushDate, counted from the last reset and not by
	/// calendar day.
	/// </summary>
	public const int UPGRADE_PUSH_INTERVAL_HOURS = 24;

	public bool bInit;
	public string readVersion = string.Empty;

	protected string mSaveIdentity = string.Empty;
	protected int mSaveNum;
	/// <summary>
	/// _mCash and _mMithril hold the amounts only in the string form produced by
	/// AntiCracking.CryptBufferStr. Assign them through SetCash and SetMithril so that reads
	/// decrypt them with the matching key.
	/// </summary>
	protected string _mCash;
	protected string _mMithril;
	/// <summary>
	/// Only lowered by UseEnegy, which floors it at 0.
	/// </summary>
	protected float mEnegy;

	/// <summary>
	/// mWeapons, mArmors and mItems stay null until InitEquipments runs, and their getters call it
	/// on first use. Weapons are keyed by GunID and items by item id. mArmors holds one list per
	/// avatar part.
	/// </summary>
	protected Dictionary<int, Weapon> mWeapons;
	protected List<List<Armor>> mArmors;
	protected Dictionary<int, Item> mItems;
	protected List<Rank> mRankList = new List<Rank>();
	/// <summary>
	/// Both level maps use the key stage id * 100 plus a second number: the sub-stage here, the net
	/// index for VS. For example, stage 3 with sub-stage 5 gives 305, so the second number must
	/// stay below 100 for keys to stay distinct.
	/// </summary>
	protected Dictionary<int, LevelConfig> mLevelConfigs = new Dictionary<int, LevelConfig>();
	protected Dictionary<int, LevelConfig> mVSLevelConfigs = new Dictionary<int, LevelConfig>();

	protected OnlineCustomizeData mCustomizeData = new OnlineCustomizeData();
	/// <summary>
	/// Either the very object held in mCustomizeData, or a separate object built from an online
	/// loadout by LoadCurrentCustomize.
	/// </summary>
	protected OnlineCustomizeData mCurrentCustomize;
	protected int mCurrentCustomizeDataID;
	protected CustomizeColorData mCustomizeColorData = new CustomizeColorData();
	public ArmorSet mCurrentArmorSet = new ArmorSet();
	public PlayerSkill playerSkill = new PlayerSkill();
	protected PvpSkillManager mPvpSkillManager;

	protected MissionState mNormalMissionState = new MissionState(EDifficultMode.NORMAL);
	protected MissionState mHeroicMissionState = new MissionState(EDifficultMode.HEROIC);
	protected EDifficultMode mUnlockedDifficultMode;
	protected byte mSelectedStageIndex;
	/// <summary>
	/// Starts at sub-stage 1, not 0.
	/// </summary>
	protected byte mSelectedSubStageIndex = 1;
	protected EDifficultMode mSelectedDifficultMode;
	protected byte mSelectedNetIndex;

	public AchievementState Achievement = new AchievementState();
	public GameAnalysisManager AnalysisManager = new GameAnalysisManager();
	protected OperatingInfo mOperatingInfo = new OperatingInfo();
	public GraphicQuality mGraphicQuality = new GraphicQuality();

	public byte TouchInputSensitivity = 5;
	protected EUserLanguage mLanguage = EUserLanguage.ENGLISH;
	protected bool mPlaySound = true;
	protected bool mPlayMusic = true;
	protected float mSoundVolume = 1.0f;
	protected float mMusicVolume = 1.0f;
	protected bool mGravity = true;
	protected bool mItemHide = true;
	protected bool mSkipDialog;
	protected bool mAutoHide = true;
	protected bool mChangeSide;
	protected bool mSkipTutorial;
	protected bool mPVEAutoAim = true;
	protected bool mPVPAutoAim = true;
	protected bool mSteadyModeOn;
	protected bool mSmoothMoveOn;
	protected bool mLeftRevert;
	protected bool mRightRevert;
	protected bool[] mTutorials = new bool[TUTORIAL_NUM];

	protected int mOnlineUserId;
	protected string mOnlineEmail = string.Empty;
	protected string mOnlinePassword = string.Empty;
	protected string mOnlineNickname = string.Empty;
	protected bool mOnlineRegisted;
	protected bool mGuestRegisted;
	protected OnlinePlayer mOnlinePlayer;
	protected FriendType mFriendType;
	protected Dictionary<int, int> mFriendRemainDictionary = new Dictionary<int, int>();
	protected Dictionary<int, OnlineFriend> mFriendDictionary = new Dictionary<int, OnlineFriend>();
	protected List<OnlineFriend> mRequestList = new List<OnlineFriend>();
	protected string mServerAddress = string.Empty;
	protected int mVoidServerPort;
	protected int mFriendServerPort;
	protected bool mCompensateMaterial;
	protected int mTitleFrameId;

	protected bool mMultiColorUnlocked;
	protected bool mRookiePackBought;
	protected bool mExpertPackBought;
	protected bool mUnlockPackBought;
	protected bool mFirstIapSuccess;
	protected bool mFollowFacebook;
	protected bool mFollowTwitter;
	protected bool mHasGetFirstBossVoidMaterials;
	/// <summary>
	/// A value of -1 means counting has stopped; see ResetPlayTimesAfterIgnoreRating.
	/// </summary>
	protected int mPlayTimesAfterIgnoreRating;
	public int lastAnnouncementId;

	/// <summary>
	/// These reset markers start at construction time, so the first daily check only resets once
	/// the date or window moves past that moment.
	/// </summary>
	protected DateTime mPackagePushResetTime = DateTime.Now;
	protected int mLoseRookiePushTimes;
	protected bool mIsWinRookiePush;
	protected int mLoseExpertPushTimes;
	protected bool mIsWinExpertPush;

	protected short mTrialWeaponID;
	protected short mTrialWeaponBuyID;
	protected DateTime mTrialWeaponTimeLimit = DateTime.Now;
	protected int mTrialWeaponPushedTimes;
	protected bool mTodayCanTrial = true;
	protected bool mTodayTrialed;
	protected DateTime mTrialWeaponPushResetTime = DateTime.Now;
	/// <summary>
	/// A separately built weapon at the trial level, distinct from the owned entry in mWeapons for
	/// the same gun.
	/// </summary>
	protected Weapon mTrialWeapon;

	protected int mWeaponUpgradePushID;
	protected bool mTodayCanPushUpgrade = true;
	protected bool mTodayUpgradeHasPushed;
	protected DateTime mWeaponUpgradePushResetTime = DateTime.Now;

	/// <summary>
	/// DateTime.MinValue lets CanPushItem answer true before any push time has been recorded.
	/// </summary>
	protected DateTime mPushItemTime = DateTime.MinValue;
	protected int mPushItemInterval;

	/// <summary>
	/// Tick 0, so GetLastLoginTicks returns 0 until SetSyncRecordTime is called.
	/// </summary>
	protected DateTime mSyncRecordTime = new DateTime(0);
	protected double mTotalPlayTime;
	/// <summary>
	/// Realtime second from which GetTotalPlayTime counts time not yet added into mTotalPlayTime.
	/// </summary>
	protected float mPlayTimeMark;

	public int SwVoidIdInUsing;
	public Dictionary<int, SwVoidSavedata> swVoidList = new Dictionary<int, SwVoidSavedata>();
	public byte swvoidCountLimit = 1;
	public Dictionary<short, short> swVoidMaterialList = new Dictionary<short, short>();
	public List<short> swVoidMaterialWishList = new List<short>();
	public Dictionary<short, bool> swVoidMaterialIsNewList = new Dictionary<short, bool>();

	public EnemyType Boss1Type = EnemyType.NA;
	public EnemyType Boss2Type = EnemyType.NA;
	public EnemyType CoopBossType = EnemyType.NA;
	public int MainMissionRewardGold;
	public int MainMissionRewardMithril;
	public bool mReadyToShowRate;

	public UserState()
	{
		// Both references point at one object, so changes through the current customization land
		// in the single-player data.
		mCurrentCustomize = mCustomizeData;
	}

	public void Init()
	{
		// Every instance field, public or not, is overwritten with the value a newly constructed
		// UserState has. Collections and objects are taken over from that instance, and fields
		// without an initializer, such as mWeapons, become null again.
		UserState fresh = new UserState();
		foreach (FieldInfo field in typeof(UserState).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			field.SetValue(this, field.GetValue(fresh));
		}
		// A new random identity in "N" format: 32 hex digits without hyphens.
		mSaveIdentity = Guid.NewGuid().ToString("N");
		SetCash(INIT_CASH);
		SetMithril(INIT_MITHRIL);
		// Must run before the level loops below, because the reset left mWeapons and mArmors null.
		InitEquipments();
		foreach (Weapon weapon in mWeapons.Values)
		{
			// Only the gun in weapon slot 0 of the single-player customization starts owned at
			// level 1; every other gun starts at 0.
			weapon.Level = weapon.GunID == mCustomizeData.mWeaponIdArray[0] ? 1 : 0;
		}
		for (int part = 0; part < mArmors.Count; part++)
		{
			foreach (Armor armor in mArmors[part])
			{
				// For each part, only the armor worn in that part's avatar slot starts at level 1.
				armor.Level = armor.GetArmorID() == mCustomizeData.mAvatarIdArray[part] ? 1 : 0;
			}
		}
		mNormalMissionState.Init();
		mHeroicMissionState.Init();
		mGraphicQuality.Init();
		// Restarts play-time counting from now; mTotalPlayTime was reset to 0 by the field copy.
		mPlayTimeMark = Time.realtimeSinceStartup;
		mLanguage = GetSystemLanguage();
		// Runs after the mission states are reset, so unlocking follows the starting progress.
		UnlockEquipsByLevel();
		RefreshArmorSet();
	}

	public static EUserLanguage GetSystemLanguage()
	{
		// Only these six system languages map to their own setting; Chinese maps to simplified,
		// and anything else falls back to English.
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Chinese:
				return EUserLanguage.CHINESE_SIMPLIFIED;
			case SystemLanguage.French:
				return EUserLanguage.FRENCH;
			case SystemLanguage.German:
				return EUserLanguage.GERMAN;
			case SystemLanguage.Spanish:
				return EUserLanguage.SPANISH;
			case SystemLanguage.Korean:
				return EUserLanguage.KOREAN;
			case SystemLanguage.Japanese:
				return EUserLanguage.JAPANESE;
		}
		return EUserLanguage.ENGLISH;
	}

	public void InitEquipments()
	{
		mWeapons = new Dictionary<int, Weapon>();
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);
		// Reads rows 0 through Count-2, so the table's last row is not loaded. The row index
		// builds the weapon, and the weapon is stored under its GunID; a repeated GunID keeps the
		// later row.
		for (int i = 0; i < table.Count - 1; i++)
		{
			Weapon weapon = WeaponFactory.GetInstance().CreateWeapon((byte)i);
			weapon.LoadConfig(0);
			mWeapons[weapon.GunID] = weapon;
		}
		mArmors = new List<List<Armor>>();
		for (int part = 0; part < Global.AVATAR_PART_NUM; part++)
		{
			mArmors.Add(new List<Armor>());
		}
		table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.EQUIPMENT);
		for (int i = 0; i < table.Count - 1; i++)
		{
			Armor armor = new Armor(i);
			armor.LoadConfig(0);
			// An armor whose type index is beyond the part lists is not stored anywhere.
			if ((int)armor.GetArmorType() < mArmors.Count)
			{
				mArmors[(int)armor.GetArmorType()].Add(armor);
			}
		}
		mItems = new Dictionary<int, Item>();
		table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.ITEMS);
		for (int i = 0; i < table.Count - 1; i++)
		{
			Item item = new Item(i);
			item.LoadConfig(0);
			mItems[item.GetItemID()] = item;
		}
	}

	public void InitLevelName()
	{
		mLevelConfigs.Clear();
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.LEVEL, DataSheetName.LEVEL_NAME);
		for (int i = 0; i < table.Count - 1; i++)
		{
			// Columns 0 and 1 form the key, and ReadLevelConfig reads columns 2 to 4.
			mLevelConfigs[table.GetInt(i, 0) * 100 + table.GetInt(i, 1)] = ReadLevelConfig(table, i, 2);
		}
		mVSLevelConfigs.Clear();
		table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.LEVEL, DataSheetName.MULTI_LEVEL_NAME);
		for (int i = 0; i < table.Count - 1; i++)
		{
			mVSLevelConfigs[table.GetInt(i, 0) * 100 + table.GetInt(i, 1)] = ReadLevelConfig(table, i, 2);
		}
	}

	protected LevelConfig ReadLevelConfig(GameDataTable table, int row, int column)
	{
		LevelConfig config = new LevelConfig();
		config.levelName = table.GetString(row, column);
		config.locId = table.GetString(row, column + 1);
		config.mapName = table.GetString(row, column + 2);
		return config;
	}

	public void InitRank()
	{
		mRankList.Clear();
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.PVP_RANK);
		// Ranks stay in table order, which GetRank relies on when it scans them.
		for (int i = 0; i < table.Count - 1; i++)
		{
			Rank rank = new Rank(i);
			rank.LoadConfig();
			mRankList.Add(rank);
		}
	}

	public string GetSaveIdentity()
	{
		return mSaveIdentity;
	}

	public void SetSaveIdentity(string identity)
	{
		mSaveIdentity = identity;
	}

	public int GetSaveNum()
	{
		return mSaveNum;
	}

	public void SetSaveNum(int saveNum)
	{
		mSaveNum = saveNum;
	}

	public int GetCash()
	{
		// Decrypts with the same key that SetCash uses to encrypt.
		return AntiCracking.DecryptBufferStr(_mCash, "jinbi");
	}

	public void SetCash(int cash)
	{
		_mCash = AntiCracking.CryptBufferStr(cash, "jinbi");
	}

	public int GetMithril()
	{
		return AntiCracking.DecryptBufferStr(_mMithril, "miyin");
	}

	public void SetMithril(int mithril)
	{
		_mMithril = AntiCracking.CryptBufferStr(mithril, "miyin");
	}

	public void AddCash(int cashCount)
	{
		// The sum is computed in long so it cannot overflow int, then clamped to the range 0 to
		// Global.MAX_CASH. For example, 2000 cash plus -3000 stores 0.
		SetCash((int)Math.Max(0, Math.Min((long)GetCash() + cashCount, (long)Global.MAX_CASH)));
	}

	public void AddMithril(int mithrilCount)
	{
		// Clamped only at 0 from below.
		SetMithril(Mathf.Max(0, GetMithril() + mithrilCount));
	}

	public void Buy(int price)
	{
		// A zero or negative price, or too little cash, leaves cash unchanged, and the caller is
		// not told.
		if (price > 0 && GetCash() >= price)
		{
			SetCash(GetCash() - price);
		}
	}

	public void BuyWithMithril(int price)
	{
		if (price > 0 && GetMithril() >= price)
		{
			SetMithril(GetMithril() - price);
		}
	}

	public void WriteMithril(BytesBuffer buffer)
	{
		buffer.AddInt(GetMithril());
	}

	public void SetBonusMithril(int receiveBonusMithril)
	{
		AddMithril(receiveBonusMithril);
		// The analysis total gets the full amount even when AddMithril clamped the balance.
		AnalysisManager.mithrilInfo.OfficialMithril += receiveBonusMithril;
	}

	public void SetCompensateMithril(int receiveCompensateMithril)
	{
		// Compensation goes through the same path as bonus mithril, including the analysis total.
		SetBonusMithril(receiveCompensateMithril);
	}

	public void SetBonusGold(int receiveBonusGold)
	{
		AddCash(receiveBonusGold);
		AnalysisManager.goldInfo.OfficialGold += receiveBonusGold;
	}

	public void SetCompensateGold(int receiveCompensateGold)
	{
		SetBonusGold(receiveCompensateGold);
	}

	public void SetCompensateExp(int receiveCompensateExp)
	{
		AddExp(receiveCompensateExp);
	}

	public void SetCompensateMaterial(bool receiveCompensateMaterial)
	{
		mCompensateMaterial = receiveCompensateMaterial;
	}

	public void UseEnegy(float enegyConsume)
	{
		mEnegy = Mathf.Max(0, mEnegy - enegyConsume);
	}

	public int GetExp()
	{
		// Experience lives on the online player; without one it reads as 0 and AddExp does
		// nothing.
		return mOnlinePlayer != null ? mOnlinePlayer.GetExp() : 0;
	}

	public void AddExp(int exp)
	{
		if (mOnlinePlayer != null)
		{
			mOnlinePlayer.AddExp(exp);
		}
	}

	public List<Rank> GetRankList()
	{
		return mRankList;
	}

	public Rank GetRank()
	{
		return GetRank(GetExp());
	}

	public Rank GetRank(int currentEXP)
	{
		// Picks the last rank in list order whose exp threshold is reached, falling back to the
		// first rank or, with an empty list, a new Rank(0). For example, with thresholds 0, 100
		// and 300, an exp of 150 gives the second rank.
		Rank result = mRankList.Count > 0 ? mRankList[0] : new Rank(0);
		foreach (Rank rank in mRankList)
		{
			if (currentEXP >= rank.exp)
			{
				result = rank;
			}
		}
		return result;
	}

	public Dictionary<int, Weapon> GetWeapons()
	{
		if (mWeapons == null)
		{
			InitEquipments();
		}
		return mWeapons;
	}

	public List<List<Armor>> GetArmor()
	{
		if (mArmors == null)
		{
			InitEquipments();
		}
		return mArmors;
	}

	public Armor GetArmor(int partType, int id)
	{
		// Calling GetArmor() here also builds the equipment lists if they are still null, before
		// the range check.
		if (partType < 0 || partType >= GetArmor().Count)
		{
			return null;
		}
		foreach (Armor armor in mArmors[partType])
		{
			if (armor.GetArmorID() == id)
			{
				return armor;
			}
		}
		return null;
	}

	public Armor GetArmorByUniqueID(int uniqueID)
	{
		// Searches every part list in order and returns the first armor whose unique id matches,
		// or null.
		foreach (List<Armor> armors in GetArmor())
		{
			foreach (Armor armor in armors)
			{
				if (armor.GetUniqueID() == uniqueID)
				{
					return armor;
				}
			}
		}
		return null;
	}

	public Dictionary<int, Item> GetItems()
	{
		if (mItems == null)
		{
			InitEquipments();
		}
		return mItems;
	}

	public Item GetItemById(short id)
	{
		Item item;
		// Returns null when the id is not a known item.
		GetItems().TryGetValue(id, out item);
		return item;
	}

	public Item GetItemBySkill(int skillId)
	{
		// Returns the first match in dictionary enumeration order, or null.
		foreach (Item item in GetItems().Values)
		{
			if (item.GetSkillId() == skillId)
			{
				return item;
			}
		}
		return null;
	}

	public List<Item> GetFlaskItemList()
	{
		List<Item> flaskItems = new List<Item>();
		foreach (Item item in GetItems().Values)
		{
			// Only flasks with a count above 0 are listed.
			if (item.GetItemType() == Item.ItemType.Flask && item.GetCount() > 0)
			{
				flaskItems.Add(item);
			}
		}
		return flaskItems;
	}

	public OnlineCustomizeData GetCurrentCustomize()
	{
		return mCurrentCustomize;
	}

	public OnlineCustomizeData GetSingleCustomize()
	{
		return mCustomizeData;
	}

	public void SetSingleCustomize(OnlineCustomizeData data)
	{
		// The single-player data also becomes the current customization, and the armor set is
		// recomputed from it.
		mCustomizeData = data;
		mCurrentCustomize = data;
		RefreshArmorSet();
	}

	public int GetCurrentCustomizeDataID()
	{
		return mCurrentCustomizeDataID;
	}

	public void SetCurrentCustomizeDataID(int id)
	{
		mCurrentCustomizeDataID = id;
	}

	public void LoadCurrentCustomize(bool isSingle, ECharacter character)
	{
		// The single-player data is used when in single play, when offline, or when the chosen
		// loadout id is unknown. Otherwise a new object is built from the online loadout and
		// flagged as PvP.
		if (isSingle || mOnlinePlayer == null || mOnlinePlayer.GetOnlineCustomizeById(mCurrentCustomizeDataID) == null)
		{
			mCurrentCustomize = mCustomizeData;
		}
		else
		{
			mCurrentCustomize = new OnlineCustomizeData(mOnlinePlayer.GetOnlineCustomizeById(mCurrentCustomizeDataID));
			mCurrentCustomize.IsPvp = true;
		}
		RefreshArmorSet();
		// Skills are initialized after the armor set is refreshed, from the customization just
		// chosen.
		playerSkill.init(mCurrentCustomize, this);
	}

	public void SaveCurrentCustomize(bool isSingle, ECharacter character)
	{
		// In single play this stores the reference itself. Online, the loadout is written back
		// only if its id still exists.
		if (isSingle)
		{
			mCustomizeData = mCurrentCustomize;
		}
		else if (mOnlinePlayer != null && mOnlinePlayer.GetOnlineCustomizeById(mCurrentCustomizeDataID) != null)
		{
			mOnlinePlayer.SetOnlineCustomizeArray(mCurrentCustomizeDataID, mCurrentCustomize);
		}
	}

	public CustomizeColorData GetCustomizeColorData()
	{
		return mCustomizeColorData;
	}

	public void SetCustomizeColorData(CustomizeColorData data)
	{
		mCustomizeColorData = data;
	}

	public short[] GetAvatar()
	{
		return mCurrentCustomize.mAvatarIdArray;
	}

	public void SetAvatar(short[] avatars)
	{
		// Copies at most AVATAR_PART_NUM entries; a shorter array leaves the remaining parts
		// unchanged.
		for (int i = 0; i < Global.AVATAR_PART_NUM && i < avatars.Length; i++)
		{
			mCurrentCustomize.mAvatarIdArray[i] = avatars[i];
		}
		RefreshArmorSet();
	}

	public void SetAvatar(BodyType part, int currentEquipID)
	{
		// A part beyond the avatar slots is ignored, but the armor set is still refreshed.
		if ((int)part < Global.AVATAR_PART_NUM)
		{
			mCurrentCustomize.mAvatarIdArray[(int)part] = (short)currentEquipID;
		}
		RefreshArmorSet();
	}

	public void RefreshArmorSet()
	{
		// For each set part, the worn armor's element and suit id are collected. A slot whose
		// armor cannot be found keeps 0 in both arrays.
		byte[] elements = new byte[ArmorSet.SET_PART_NUM];
		byte[] suitIds = new byte[ArmorSet.SET_PART_NUM];
		for (int i = 0; i < ArmorSet.SET_PART_NUM; i++)
		{
			Armor armor = GetArmor(i, GetAvatar()[i]);
			if (armor != null)
			{
				elements[i] = armor.SetElement;
				suitIds[i] = armor.SuitId;
			}
		}
		mCurrentArmorSet.SetElementSets(elements, suitIds);
	}

	public float GetBestAvatarIndex()
	{
		// Returns the highest armor id among owned armor across the set parts, or 0 if none is
		// owned.
		int best = 0;
		for (int part = 0; part < ArmorSet.SET_PART_NUM; part++)
		{
			foreach (Armor armor in GetArmor()[part])
			{
				if (armor.IsOwned() && armor.GetArmorID() > best)
				{
					best = armor.GetArmorID();
				}
			}
		}
		return best;
	}

	public short[] GetBattleWeaponIDs()
	{
		return mCurrentCustomize.mWeaponIdArray;
	}

	public void SetBattleWeaponID(int i, int gunID)
	{
		if (i >= 0 && i < mCurrentCustomize.mWeaponIdArray.Length)
		{
			mCurrentCustomize.mWeaponIdArray[i] = (short)gunID;
		}
	}

	public List<Weapon> GetBattleWeapons()
	{
		List<Weapon> battleWeapons = new List<Weapon>();
		// Bag slots with no usable weapon are skipped, so list positions need not match bag
		// indexes.
		for (int i = 0; i < GetBattleWeaponIDs().Length; i++)
		{
			Weapon weapon = GetWeaponInBag(i);
			if (weapon != null)
			{
				battleWeapons.Add(weapon);
			}
		}
		return battleWeapons;
	}

	public Weapon GetWeaponInBag(int bagIndex)
	{
		short[] ids = GetBattleWeaponIDs();
		// While a trial is running today, bag slot 0 returns the trial weapon in place of the
		// equipped gun, provided that gun id exists in mWeapons.
		if (bagIndex == 0 && mTrialWeaponID > 0 && mTodayTrialed && GetWeapons().ContainsKey(mTrialWeaponID))
		{
			// The trial instance is rebuilt only when the trial gun changes, from the same data
			// row as the owned weapon, and set to Global.TRIAL_WEAPON_LEVEL.
			if (mTrialWeapon == null || mTrialWeapon.GunID != mTrialWeaponID)
			{
				mTrialWeapon = WeaponFactory.GetInstance().CreateWeapon(mWeapons[mTrialWeaponID].RowID);
				mTrialWeapon.LoadConfig(0);
				mTrialWeapon.IrregularSetLevel(Global.TRIAL_WEAPON_LEVEL, Record120.mVersion);
			}
			return mTrialWeapon;
		}
		// An id of 0 or an unknown id yields null.
		if (bagIndex >= 0 && bagIndex < ids.Length && ids[bagIndex] > 0 && GetWeapons().ContainsKey(ids[bagIndex]))
		{
			return mWeapons[ids[bagIndex]];
		}
		return null;
	}

	public int GetWeaponBagIndex(Weapon weapon)
	{
		short[] ids = GetBattleWeaponIDs();
		for (int i = 0; i < ids.Length; i++)
		{
			// Matches by reference, so during a trial the owned instance of the trial gun is not
			// found at slot 0.
			if (weapon != null && GetWeaponInBag(i) == weapon)
			{
				return i;
			}
		}
		return -1;
	}

	public short[] GetBattleItemIDs()
	{
		return mCurrentCustomize.mItemIdArray;
	}

	public int GetNullItemNum()
	{
		int nullItemCount = 0;
		foreach (short id in GetBattleItemIDs())
		{
			Item item = GetItemById(id);
			// A slot counts as empty when its id is 0, the item is unknown, or its count is 0.
			if (id == 0 || item == null || item.GetCount() == 0)
			{
				nullItemCount++;
			}
		}
		return nullItemCount;
	}

	public bool IsThereNullItem()
	{
		return GetNullItemNum() > 0;
	}

	public bool CanPushItem()
	{
		// True once mPushItemInterval seconds have passed since the last recorded push.
		return DateTime.Now >= mPushItemTime.AddSeconds(mPushItemInterval);
	}

	public void SetPushItemInterval(int pushItemIntermission)
	{
		mPushItemInterval = pushItemIntermission;
	}

	public void SetPushItemTime(DateTime now)
	{
		mPushItemTime = now;
	}

	public List<Weapon> GetWeaponListForUnLock()
	{
		List<Weapon> weaponsForUnlock = new List<Weapon>();
		foreach (Weapon weapon in GetWeapons().Values)
		{
			// Collects only weapons whose level equals exactly Weapon.UNLOCKED_LEVEL.
			if (weapon.Level == Weapon.UNLOCKED_LEVEL)
			{
				weaponsForUnlock.Add(weapon);
			}
		}
		return weaponsForUnlock;
	}

	public bool HaveWeaponToUpgrade()
	{
		foreach (Weapon weapon in GetWeapons().Values)
		{
			if (weapon.IsOwned() && weapon.Level < Global.MAX_LEVEL_WEAPONW)
			{
				return true;
			}
		}
		return false;
	}

	public void UnlockEquipsByLevel()
	{
		// Progress is the unlocked difficulty with the unlocked stage and sub-stage of that
		// difficulty's mission state.
		LevelID progress = new LevelID();
		progress.Difficult = mUnlockedDifficultMode;
		progress.StageID = (byte)GetUnlockedStageId();
		progress.SubStageID = (byte)GetUnlockedSubStageId();
		foreach (Weapon weapon in GetWeapons().Values)
		{
			// Only level 0 weapons change, so weapons with any other level keep their level.
			if (weapon.Level == 0 && weapon.UnlockLevel.IsBefore(progress))
			{
				weapon.Level = Weapon.UNLOCKED_LEVEL;
			}
		}
		foreach (List<Armor> armors in GetArmor())
		{
			foreach (Armor armor in armors)
			{
				if (armor.Level == 0 && armor.UnlockLevel.IsBefore(progress))
				{
					armor.Level = Weapon.UNLOCKED_LEVEL;
				}
			}
		}
	}

	public void EquippedWeaponUnlockPatch()
	{
		// Any equipped weapon or worn armor that is not owned is given level 1.
		foreach (Weapon weapon in GetBattleWeapons())
		{
			if (!weapon.IsOwned())
			{
				weapon.Level = 1;
			}
		}
		for (int part = 0; part < Global.AVATAR_PART_NUM; part++)
		{
			Armor armor = GetArmor(part, GetAvatar()[part]);
			if (armor != null && !armor.IsOwned())
			{
				armor.Level = 1;
			}
		}
	}

	public void UnlockAllLevel_Weapons_Equips()
	{
		// Marks both difficulties as unlocked up to the last activated stage and the boss
		// sub-stage, then raises every level 0 weapon and armor to Weapon.UNLOCKED_LEVEL.
		mUnlockedDifficultMode = EDifficultMode.HEROIC;
		mNormalMissionState.SetUnlockedStageId((byte)Global.TOTAL_ACTIVATED_STAGE);
		mNormalMissionState.SetUnlockedSubStageId((byte)Global.BOSS_SUB_STAGE_ID);
		mHeroicMissionState.SetUnlockedStageId((byte)Global.TOTAL_ACTIVATED_STAGE);
		mHeroicMissionState.SetUnlockedSubStageId((byte)Global.BOSS_SUB_STAGE_ID);
		foreach (Weapon weapon in GetWeapons().Values)
		{
			if (weapon.Level == 0)
			{
				weapon.Level = Weapon.UNLOCKED_LEVEL;
			}
		}
		foreach (List<Armor> armors in GetArmor())
		{
			foreach (Armor armor in armors)
			{
				if (armor.Level == 0)
				{
					armor.Level = Weapon.UNLOCKED_LEVEL;
				}
			}
		}
	}

	public void DeliverIAPItem(IAPName iAPName)
	{
		string packageType = iAPName == IAPName.ROOKIE ? "RookiePack" : "ExpertPack";
		// A pack already bought, or any name other than ROOKIE or SERGEANT, delivers nothing.
		// SERGEANT takes the rows labelled "ExpertPack".
		if ((iAPName == IAPName.ROOKIE && mRookiePackBought) || (iAPName == IAPName.SERGEANT && mExpertPackBought) || (iAPName != IAPName.ROOKIE && iAPName != IAPName.SERGEANT))
		{
			return;
		}
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_PACKAGE);
		for (int i = 0; table != null && i < table.Count; i++)
		{
			if (table.GetString(i, 3) == packageType)
			{
				// In each matching row, columns 4 to 9 hold armor unique ids, 10 to 12 gun ids,
				// and 13 to 15 item ids. Unowned armor and guns are set to level 1.
				for (int column = 4; column <= 9; column++)
				{
					Armor armor = GetArmorByUniqueID(table.GetInt(i, column));
					if (armor != null && !armor.IsOwned())
					{
						armor.IrregularSetLevel(1, Global.PACKAGE_UNLOCK_VERSION_STRING);
					}
				}
				for (int column = 10; column <= 12; column++)
				{
					Weapon weapon;
					if (GetWeapons().TryGetValue(table.GetInt(i, column), out weapon) && !weapon.IsOwned())
					{
						weapon.IrregularSetLevel(1, Global.PACKAGE_UNLOCK_VERSION_STRING);
					}
				}
				for (int column = 13; column <= 15; column++)
				{
					Item item = GetItemById((short)table.GetInt(i, column));
					if (item != null)
					{
						// Each listed item gains 20, owned or not.
						item.AddCount(20);
					}
				}
			}
		}
		// The bought flag is set even if no table row matched.
		if (iAPName == IAPName.ROOKIE)
		{
			mRookiePackBought = true;
		}
		else
		{
			mExpertPackBought = true;
		}
	}

	public EDifficultMode GetSelectedDifficultMode()
	{
		return mSelectedDifficultMode;
	}

	public void SetSelectedDifficultMode(EDifficultMode difficultMode)
	{
		mSelectedDifficultMode = difficultMode;
	}

	public byte GetSelectedStageIndex()
	{
		return mSelectedStageIndex;
	}

	public void SetSelectedStageIndex(int index)
	{
		mSelectedStageIndex = (byte)index;
	}

	public byte GetSelectedSubStageIndex()
	{
		return mSelectedSubStageIndex;
	}

	public void SetSelectedSubStageIndex(int index)
	{
		mSelectedSubStageIndex = (byte)index;
	}

	public byte GetSelectedStageIndexGeneral()
	{
		return mSelectedStageIndex;
	}

	public int GetSelectedSubStageIndexGeneral()
	{
		// The final boss sub-stage reports as the boss sub-stage; every other index passes through
		// unchanged.
		return mSelectedSubStageIndex == Global.BOSS_FINAL_SUB_STAGE_ID ? Global.BOSS_SUB_STAGE_ID : mSelectedSubStageIndex;
	}

	public byte GetSelectedNetIndex()
	{
		return mSelectedNetIndex;
	}

	public void SetSelectedNetIndex(byte index)
	{
		mSelectedNetIndex = index;
	}

	public LevelConfig GetLevelConfig(int mapID, int subStageID)
	{
		LevelConfig config;
		// Returns null when no config exists for that key.
		mLevelConfigs.TryGetValue(mapID * 100 + subStageID, out config);
		return config;
	}

	public LevelConfig GetCurrentLevelConfig()
	{
		return GetLevelConfig(mSelectedStageIndex, mSelectedSubStageIndex);
	}

	public LevelConfig GetVSLevelConfig(int mapID, byte netIndex)
	{
		LevelConfig config;
		mVSLevelConfigs.TryGetValue(mapID * 100 + netIndex, out config);
		return config;
	}

	public MissionState GetNormalMissionState()
	{
		return mNormalMissionState;
	}

	public MissionState GetHeroicMissionState()
	{
		return mHeroicMissionState;
	}

	public MissionState GetMissionState(EDifficultMode difficultMode)
	{
		// Any mode other than HEROIC uses the normal state.
		return difficultMode == EDifficultMode.HEROIC ? mHeroicMissionState : mNormalMissionState;
	}

	public bool GetMissionStatus(int stageId, int subStageId, int missionId, EDifficultMode difficultMode)
	{
		return GetMissionState(difficultMode).GetMissionStatus(stageId, subStageId, missionId);
	}

	public void SetMissionStatus(int i, int j, int k, bool status)
	{
		// Writes to the selected difficulty, while the unlock setters below write to the unlocked
		// difficulty.
		GetMissionState(mSelectedDifficultMode).SetMissionStatus(i, j, k, status);
	}

	public EDifficultMode GetUnlockedDifficultMode()
	{
		return mUnlockedDifficultMode;
	}

	public void SetUnlockedDifficultMode(EDifficultMode difficultMode)
	{
		mUnlockedDifficultMode = difficultMode;
	}

	public int GetUnlockedStageId()
	{
		return GetUnlockedStageId(mUnlockedDifficultMode);
	}

	public int GetUnlockedStageId(EDifficultMode difficultMode)
	{
		return GetMissionState(difficultMode).GetUnlockedStageId();
	}

	public void SetUnlockedStageId(byte stageId)
	{
		GetMissionState(mUnlockedDifficultMode).SetUnlockedStageId(stageId);
	}

	public int GetUnlockedSubStageId()
	{
		return GetUnlockedSubStageId(mUnlockedDifficultMode);
	}

	public int GetUnlockedSubStageId(EDifficultMode difficultMode)
	{
		return GetMissionState(difficultMode).GetUnlockedSubStageId();
	}

	public void SetUnlockedSubStageId(byte subStageId)
	{
		GetMissionState(mUnlockedDifficultMode).SetUnlockedSubStageId(subStageId);
	}

	public short GetTrialWeaponID()
	{
		return mTrialWeaponID;
	}

	public short GetTrialWeaponBuyID()
	{
		return mTrialWeaponBuyID;
	}

	public bool GetTodayTrailed()
	{
		return mTodayTrialed;
	}

	public void GenerateTrialWeaponID(EDifficultMode difficultMode, int mapID, int levelID)
	{
		// The id is cleared first, so no trial is offered when today's trial is disallowed or
		// already used.
		mTrialWeaponID = 0;
		if (!mTodayCanTrial || mTodayTrialed)
		{
			return;
		}
		Weapon best = null;
		foreach (Weapon weapon in GetWeapons().Values)
		{
			// Chooses the UNLOCKED_LEVEL weapon with the smallest DisplayOrder; on a tie the first
			// one enumerated is kept.
			if (weapon.Level == Weapon.UNLOCKED_LEVEL && (best == null || weapon.DisplayOrder < best.DisplayOrder))
			{
				best = weapon;
			}
		}
		if (best != null)
		{
			mTrialWeaponID = (short)best.GunID;
		}
	}

	public void ConfirmTrialWeapon()
	{
		// Starts a buy offer for the trial gun that ends TRIAL_WEAPON_BUY_HOURS from now.
		mTodayTrialed = true;
		mTrialWeaponPushedTimes++;
		mTrialWeaponBuyID = mTrialWeaponID;
		mTrialWeaponTimeLimit = DateTime.Now.AddHours(TRIAL_WEAPON_BUY_HOURS);
	}

	public void ClearTrialWeapon()
	{
		mTrialWeaponID = 0;
	}

	public void ClearTrialWeaponBuyInfo()
	{
		mTrialWeaponBuyID = 0;
		mTrialWeaponTimeLimit = DateTime.Now;
	}

	public int GetTrialWeaponBuySeconds()
	{
		if (mTrialWeaponBuyID <= 0)
		{
			return 0;
		}
		// Returns the remaining seconds, never below 0, and 0 when no offer is open.
		return Mathf.Max(0, (int)(mTrialWeaponTimeLimit - DateTime.Now).TotalSeconds);
	}

	public string GetTrialWeaponBuySecondsString()
	{
		TimeSpan span = TimeSpan.FromSeconds(GetTrialWeaponBuySeconds());
		// Formats as hours:minutes:seconds; for example, 3725 seconds gives "01:02:05".
		return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
	}

	public void CheckTrialWeaponBuySecondsOver()
	{
		// Clears an open offer once its time has run out.
		if (mTrialWeaponBuyID > 0 && GetTrialWeaponBuySeconds() <= 0)
		{
			ClearTrialWeaponBuyInfo();
		}
	}

	public void CheckTrialPushDate(DateTime dateTimeNow)
	{
		// Compares calendar dates, so the reset happens at most once per new day.
		if (dateTimeNow.Date > mTrialWeaponPushResetTime.Date)
		{
			mTodayCanTrial = true;
			mTodayTrialed = false;
			mTrialWeaponPushResetTime = dateTimeNow;
		}
	}

	public void CheckWeaponUpgradePushDate(DateTime dateTimeNow)
	{
		// Resets only after a full UPGRADE_PUSH_INTERVAL_HOURS since the last reset, whatever the
		// date.
		if (dateTimeNow >= mWeaponUpgradePushResetTime.AddHours(UPGRADE_PUSH_INTERVAL_HOURS))
		{
			mTodayCanPushUpgrade = true;
			mTodayUpgradeHasPushed = false;
			mWeaponUpgradePushResetTime = dateTimeNow;
		}
	}

	public void GeneratePushUpgradeWeaponID()
	{
		// The id is cleared first, so 0 means no push is due.
		mWeaponUpgradePushID = 0;
		if (!mTodayCanPushUpgrade || mTodayUpgradeHasPushed)
		{
			return;
		}
		foreach (Weapon weapon in GetBattleWeapons())
		{
			// Picks the first owned battle weapon with at least the first threshold of levels left
			// below the cap. For example, with a cap of 10 and a threshold of 3, a level 6 weapon
			// has 4 levels left and qualifies.
			if (weapon.IsOwned() && Global.MAX_LEVEL_WEAPONW - weapon.Level >= Global.WEAPON_UPGRADE_PUSH_UP_LEVELS[0])
			{
				mWeaponUpgradePushID = weapon.GunID;
				return;
			}
		}
	}

	public int GetWeaponUpgradePushID()
	{
		return mWeaponUpgradePushID;
	}

	public void SetTodayUpgradeHasPushed(bool pushed)
	{
		mTodayUpgradeHasPushed = pushed;
	}

	public void ClearWeaponUpgradeID()
	{
		mWeaponUpgradePushID = 0;
	}

	public void CheckPackagePushData()
	{
		// On a new calendar day, both packs' lose counts and win flags start over.
		if (DateTime.Now.Date > mPackagePushResetTime.Date)
		{
			mLoseRookiePushTimes = 0;
			mIsWinRookiePush = false;
			mLoseExpertPushTimes = 0;
			mIsWinExpertPush = false;
			mPackagePushResetTime = DateTime.Now;
		}
	}

	public int GetLoseRookiePushTimes()
	{
		return mLoseRookiePushTimes;
	}

	public void SetLoseRookiePushTimes(int times)
	{
		mLoseRookiePushTimes = times;
	}

	public bool GetIsWinRookiePush()
	{
		return mIsWinRookiePush;
	}

	public void SetIsWinRookiePush(bool win)
	{
		mIsWinRookiePush = win;
	}

	public int GetLoseExpertPushTimes()
	{
		return mLoseExpertPushTimes;
	}

	public void SetLoseExpertPushTimes(int times)
	{
		mLoseExpertPushTimes = times;
	}

	public bool GetIsWinExpertPush()
	{
		return mIsWinExpertPush;
	}

	public void SetIsWinExpertPush(bool win)
	{
		mIsWinExpertPush = win;
	}

	public bool GetMultiColorUnlocked()
	{
		return mMultiColorUnlocked;
	}

	public void SetMultiColorUnlocked(bool unlocked)
	{
		mMultiColorUnlocked = unlocked;
	}

	public bool GetRookiePackBought()
	{
		return mRookiePackBought;
	}

	public void SetRookiePackBought(bool bought)
	{
		mRookiePackBought = bought;
	}

	public bool GetExpertPackBought()
	{
		return mExpertPackBought;
	}

	public void SetExpertPackBought(bool bought)
	{
		mExpertPackBought = bought;
	}

	public bool GetUnlockPackBought()
	{
		return mUnlockPackBought;
	}

	public void SetUnlockPackBought(bool bought)
	{
		mUnlockPackBought = bought;
	}

	public bool GetFirstIapSuccess()
	{
		return mFirstIapSuccess;
	}

	public void SetFirstIapSuccess(bool success)
	{
		mFirstIapSuccess = success;
	}

	public bool GetFollowFacebook()
	{
		return mFollowFacebook;
	}

	public bool GetFollowTwitter()
	{
		return mFollowTwitter;
	}

	public bool GetHasGetFirstBossVoidMaterials()
	{
		return mHasGetFirstBossVoidMaterials;
	}

	public void SetHasGetFirstBossVoidMaterials(bool has)
	{
		mHasGetFirstBossVoidMaterials = has;
	}

	public int GetPlayTimesAfterIgnoreRating()
	{
		return mPlayTimesAfterIgnoreRating;
	}

	public void SetPlayTimesAfterIgnoreRating(int times)
	{
		mPlayTimesAfterIgnoreRating = times;
	}

	public void AddPlayTimesAfterIgnoreRating()
	{
		// Counting continues only while the value is not negative.
		if (mPlayTimesAfterIgnoreRating >= 0)
		{
			mPlayTimesAfterIgnoreRating++;
		}
	}

	public void ResetPlayTimesAfterIgnoreRating(bool askAgain)
	{
		// Setting -1 stops AddPlayTimesAfterIgnoreRating from counting.
		mPlayTimesAfterIgnoreRating = askAgain ? 0 : -1;
	}

	public EUserLanguage GetUserLanguage()
	{
		return mLanguage;
	}

	public void SetUserLanguage(EUserLanguage language)
	{
		mLanguage = language;
	}

	public bool IsLowQuality()
	{
		// Any capability below Mid counts as low quality.
		return (int)mGraphicQuality.mCapbility < (int)DeviceCaps.Capbility.Mid;
	}

	public bool UsingBloom()
	{
		return mGraphicQuality.mSwitchBloom;
	}

	public bool UsingColorCorrection()
	{
		return mGraphicQuality.mSwitchColorCorrection;
	}

	public bool UsingImageEffects()
	{
		return UsingBloom() || UsingColorCorrection();
	}

	public bool GetPlaySound()
	{
		return mPlaySound;
	}

	public void SetPlaySound(bool play)
	{
		mPlaySound = play;
	}

	public bool GetPlayMusic()
	{
		return mPlayMusic;
	}

	public void SetPlayMusic(bool play)
	{
		mPlayMusic = play;
	}

	public float GetSoundVolume()
	{
		return mSoundVolume;
	}

	public void SetSoundVolume(float volume)
	{
		mSoundVolume = volume;
	}

	public float GetMusicVolume()
	{
		return mMusicVolume;
	}

	public void SetMusicVolume(float volume)
	{
		mMusicVolume = volume;
	}

	public bool GetGravity()
	{
		return mGravity;
	}

	public void SetGravity(bool on)
	{
		mGravity = on;
	}

	public bool GetItemHide()
	{
		return mItemHide;
	}

	public void SetItemHide(bool on)
	{
		mItemHide = on;
	}

	public bool GetSkipDialog()
	{
		return mSkipDialog;
	}

	public void SetSkipDialog(bool on)
	{
		mSkipDialog = on;
	}

	public bool GetAutoHide()
	{
		return mAutoHide;
	}

	public void SetAutoHide(bool on)
	{
		mAutoHide = on;
	}

	public bool GetChangeSide()
	{
		return mChangeSide;
	}

	public void SetChangeSide(bool on)
	{
		mChangeSide = on;
	}

	public bool GetSkipTutorial()
	{
		return mSkipTutorial;
	}

	public void SetSkipTutorial(bool on)
	{
		mSkipTutorial = on;
	}

	public bool GetPVEAutoAim()
	{
		return mPVEAutoAim;
	}

	public void SetPVEAutoAim(bool on)
	{
		mPVEAutoAim = on;
	}

	public bool GetPVPAutoAim()
	{
		return mPVPAutoAim;
	}

	public void SetPVPAutoAim(bool on)
	{
		mPVPAutoAim = on;
	}

	public bool GetSteadyModeOn()
	{
		return mSteadyModeOn;
	}

	public void SetSteadyModeOn(bool on)
	{
		mSteadyModeOn = on;
	}

	public bool GetSmoothMoveOn()
	{
		return mSmoothMoveOn;
	}

	public void SetSmoothMoveOn(bool on)
	{
		mSmoothMoveOn = on;
	}

	public bool GetHorizontalJoyStickRevert()
	{
		return mLeftRevert;
	}

	public void SetHorizontalJoyStickRevert(bool on)
	{
		mLeftRevert = on;
	}

	public bool GetVerticalJoyStickRevert()
	{
		return mRightRevert;
	}

	public void SetVerticalJoyStickRevert(bool on)
	{
		mRightRevert = on;
	}

	public bool GetTutorialWatched(int typeindex)
	{
		// An index out of range reads as not watched, and the setter below ignores it.
		return typeindex >= 0 && typeindex < mTutorials.Length && mTutorials[typeindex];
	}

	public void SetTutorialWatched(bool watched, int typeindex)
	{
		if (typeindex >= 0 && typeindex < mTutorials.Length)
		{
			mTutorials[typeindex] = watched;
		}
	}

	public bool[] GetTutorials()
	{
		return mTutorials;
	}

	public bool HasLoginOnline()
	{
		// An online user id of 0 means not logged in.
		return mOnlineUserId != 0;
	}

	public int GetOnlineUserId()
	{
		return mOnlineUserId;
	}

	public void SetOnlineUserId(int receiveUserId)
	{
		mOnlineUserId = receiveUserId;
	}

	public string GetOnlineEmail()
	{
		return mOnlineEmail;
	}

	public void SetOnlineEmail(string receiveEmail)
	{
		mOnlineEmail = receiveEmail;
	}

	public string GetOnlinePassword()
	{
		return mOnlinePassword;
	}

	public void SetOnlinePassword(string value)
	{
		mOnlinePassword = value;
	}

	public string GetOnlineNickname()
	{
		return mOnlineNickname;
	}

	public void SetOnlineNickname(string receiveName)
	{
		mOnlineNickname = receiveName;
	}

	public bool GetOnlineRegisted()
	{
		return mOnlineRegisted;
	}

	public void SetOnlineRegisted(bool registed)
	{
		mOnlineRegisted = registed;
	}

	public bool GetGuestRegisted()
	{
		return mGuestRegisted;
	}

	public void SetGuestRegisted(bool registed)
	{
		mGuestRegisted = registed;
	}

	public bool DontMindIfRegisted()
	{
		return mOnlineRegisted;
	}

	public OnlinePlayer GetOnlinePlayer()
	{
		return mOnlinePlayer;
	}

	public void SetOnlinePlayer(OnlinePlayer player)
	{
		mOnlinePlayer = player;
	}

	public FriendType GetFriendType()
	{
		return mFriendType;
	}

	public void SetFriendType(FriendType friendType)
	{
		mFriendType = friendType;
	}

	public Dictionary<int, int> GetFriendRemainDictionary()
	{
		return mFriendRemainDictionary;
	}

	public void CheckNeedResetFriendTime(bool bNeedResetFriendTime)
	{
		// Clearing first makes SetFriendDictionary give every current friend its GetMaxCount
		// again.
		if (bNeedResetFriendTime)
		{
			mFriendRemainDictionary.Clear();
			SetFriendDictionary(mFriendDictionary);
		}
	}

	public int GetCurrentTilteFrameID()
	{
		return mTitleFrameId;
	}

	public void SetCurrentTilteFrameID(int id)
	{
		mTitleFrameId = id;
	}

	public string GetServerAddress()
	{
		return mServerAddress;
	}

	public void SetServerAddress(string receiveIp)
	{
		mServerAddress = receiveIp;
	}

	public int GetVoidServerPort()
	{
		return mVoidServerPort;
	}

	public void SetVoidServerPort(int receiveVoidServerPort)
	{
		mVoidServerPort = receiveVoidServerPort;
	}

	public int GetFriendServerPort()
	{
		return mFriendServerPort;
	}

	public void SetFriendServerPort(int receiveFriendServerPort)
	{
		mFriendServerPort = receiveFriendServerPort;
	}

	/// <summary>
	/// Only sends the request; this method returns nothing.
	/// </summary>
	public void GetServerTime()
	{
		GameApp.GetInstance().GetWWWManager().SendRequest(new SwGetServerTimeRequest());
	}

	public DateTime GetSyncRecordTime()
	{
		return mSyncRecordTime;
	}

	public void SetSyncRecordTime(DateTime time)
	{
		mSyncRecordTime = time;
	}

	public long GetLastLoginTicks()
	{
		return mSyncRecordTime.Ticks;
	}

	public long GetNextLoginInterval()
	{
		// One day in ticks, that is, 864,000,000,000.
		return TimeSpan.TicksPerDay;
	}

	public double GetTotalPlayTime()
	{
		// Stored seconds plus realtime elapsed since the last mark.
		return mTotalPlayTime + (Time.realtimeSinceStartup - mPlayTimeMark);
	}

	public void SetTotalPlayTime(double seconds)
	{
		mTotalPlayTime = seconds;
		// Moving the mark keeps already counted time from being added twice.
		mPlayTimeMark = Time.realtimeSinceStartup;
	}

	public OperatingInfo GetOperatingInfo()
	{
		return mOperatingInfo;
	}

	public void SetOperatingInfo(OperatingInfo info)
	{
		mOperatingInfo = info;
	}

	public PvpSkillManager GetPvpSkillManager()
	{
		// Created on first request; Init's reset brings it back to null.
		if (mPvpSkillManager == null)
		{
			mPvpSkillManager = new PvpSkillManager();
		}
		return mPvpSkillManager;
	}

	public Dictionary<int, OnlineFriend> GetFriendDictionary()
	{
		return mFriendDictionary;
	}

	public void SetFriendDictionary(Dictionary<int, OnlineFriend> friendDictionary)
	{
		// The dictionary is kept by reference. A remaining count is added only for friends without
		// one, so existing counts carry over.
		mFriendDictionary = friendDictionary;
		foreach (OnlineFriend friend in friendDictionary.Values)
		{
			if (!mFriendRemainDictionary.ContainsKey(friend.GetUserId()))
			{
				mFriendRemainDictionary[friend.GetUserId()] = friend.GetMaxCount();
			}
		}
	}

	public List<OnlineFriend> GetRequestList()
	{
		return mRequestList;
	}

	public void SetRequestList(List<OnlineFriend> requestList)
	{
		mRequestList = requestList;
	}

	public void RemoveRequest(OnlineFriend friend)
	{
		// Walks backwards so RemoveAt does not skip entries; every entry with that user id is
		// removed.
		for (int i = mRequestList.Count - 1; i >= 0; i--)
		{
			if (mRequestList[i].GetUserId() == friend.GetUserId())
			{
				mRequestList.RemoveAt(i);
			}
		}
	}

	public void AddNewSwVoid(int id, SwVoidSavedata saveData)
	{
		swVoidList[id] = saveData;
	}

	public void ResolveSwVoid(int id)
	{
		swVoidList.Remove(id);
		// If the removed entry was in use, the in-use id returns to 0.
		if (SwVoidIdInUsing == id)
		{
			SwVoidIdInUsing = 0;
		}
	}

	public void ClearAllSwVoidData()
	{
		swVoidList.Clear();
		SwVoidIdInUsing = 0;
	}

	public void ChangeEquipedSwVoid(int swVoidIdOfPlayer)
	{
		SwVoidIdInUsing = swVoidIdOfPlayer;
	}

	public short GetMaterialNumber(int key)
	{
		short number;
		// A material not in the list reads as 0.
		swVoidMaterialList.TryGetValue((short)key, out number);
		return number;
	}

	public void SetMaterialNumber(short type, short number)
	{
		swVoidMaterialList[type] = number;
	}

	public bool GetMaterialIsNew(int id)
	{
		bool isNew;
		swVoidMaterialIsNewList.TryGetValue((short)id, out isNew);
		return isNew;
	}

	public void SetMaterialIsNew(short id, bool isNew)
	{
		swVoidMaterialIsNewList[id] = isNew;
	}

	public bool GetMaterialWish(short id)
	{
		return swVoidMaterialWishList.Contains(id);
	}

	public void SetMaterialWish(short id, bool wish)
	{
		// Adding never duplicates an id; removing takes out its first occurrence.
		if (wish && !swVoidMaterialWishList.Contains(id))
		{
			swVoidMaterialWishList.Add(id);
		}
		else if (!wish)
		{
			swVoidMaterialWishList.Remove(id);
		}
	}

	public byte GetBoss1ByteType()
	{
		return (byte)Boss1Type;
	}

	public byte GetBoss2ByteType()
	{
		return (byte)Boss2Type;
	}

	/// <summary>
	/// Times are written as ticks. LoadTrialAndPushData must read these fields in exactly this
	/// order and with these types, and mTrialWeaponID is not saved.
	/// </summary>
	public void SaveTrialAndPushData(BytesBuffer bb)
	{
		bb.AddShort(mTrialWeaponBuyID);
		bb.AddLong(mTrialWeaponTimeLimit.Ticks);
		bb.AddInt(mTrialWeaponPushedTimes);
		bb.AddBool(mTodayCanTrial);
		bb.AddBool(mTodayTrialed);
		bb.AddLong(mTrialWeaponPushResetTime.Ticks);
		bb.AddBool(mTodayCanPushUpgrade);
		bb.AddBool(mTodayUpgradeHasPushed);
		bb.AddLong(mWeaponUpgradePushResetTime.Ticks);
		bb.AddLong(mPackagePushResetTime.Ticks);
		bb.AddInt(mLoseRookiePushTimes);
		bb.AddBool(mIsWinRookiePush);
		bb.AddInt(mLoseExpertPushTimes);
		bb.AddBool(mIsWinExpertPush);
		bb.AddLong(mPushItemTime.Ticks);
		bb.AddInt(mPushItemInterval);
	}

	public void LoadTrialAndPushData(BytesBuffer bb)
	{
		mTrialWeaponBuyID = bb.ReadShort();
		mTrialWeaponTimeLimit = new DateTime(bb.ReadLong());
		mTrialWeaponPushedTimes = bb.ReadInt();
		mTodayCanTrial = bb.ReadBool();
		mTodayTrialed = bb.ReadBool();
		mTrialWeaponPushResetTime = new DateTime(bb.ReadLong());
		mTodayCanPushUpgrade = bb.ReadBool();
		mTodayUpgradeHasPushed = bb.ReadBool();
		mWeaponUpgradePushResetTime = new DateTime(bb.ReadLong());
		mPackagePushResetTime = new DateTime(bb.ReadLong());
		mLoseRookiePushTimes = bb.ReadInt();
		mIsWinRookiePush = bb.ReadBool();
		mLoseExpertPushTimes = bb.ReadInt();
		mIsWinExpertPush = bb.ReadBool();
		mPushItemTime = new DateTime(bb.ReadLong());
		mPushItemInterval = bb.ReadInt();
	}
}
