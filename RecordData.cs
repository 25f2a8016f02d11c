/*
 * Holds one player's saved state as public fields: currencies, purchases, social links, push-offer
 * timers, owned equipment, settings and nested state objects. It has no methods, so other code
 * reads and writes the fields directly, and a new instance starts from the defaults set here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RecordData {
	public string mSaveIdentity = string.Empty;
	public int mSaveNum;
	public int mMithril;
	public int mCash;
	public bool mMultiColorBought;

	public bool mRookiePackBought;
	public bool mExpertPackBought;

	public FriendType mFriendType;
	public long mFacebookId;
	public long mGameCenterId;

	/// <summary>
	/// Every DateTime field is stamped with DateTime.Now when the record is constructed, so a fresh
	/// record treats its sync and reset times as just passed.
	/// </summary>
	public DateTime mSyncRecordTime = DateTime.Now;
	public DateTime mRemindSyncRecordTime = DateTime.Now;

	public int mTotalPlayTime;
	public bool mNeedResetFriendTime;
	public int mTitleId;
	public int mTitleFrameId;
	public EDifficultMode mUnlockedDifficultMode;

	public bool mFollowTwitter;
	public string mTwitterName = string.Empty;

	public bool mFollowFacebook;
	public bool mFirstIapSuccess;
	public byte mSelectedStageIndex;
	/// <summary>
	/// The selected sub-stage starts at 1, while the stage index and difficulty start at their zero
	/// values.
	/// </summary>
	public byte mSelectedSubStageIndex = 1;
	public EDifficultMode mSelectedDifficultMode;

	public bool mHasGetFirstBossVoidMaterials;

	public int mPlayTimesAfterIgnoreRating;
	public int mLastAnnouncementId;

	public bool isV100To104MithrilHandled = false;

	/// <summary>
	/// One MissionState per difficulty, each built with the mode it tracks.
	/// </summary>
	public MissionState mNormalMissionState = new MissionState(EDifficultMode.NORMAL);
	public MissionState mHeroicMissionState = new MissionState(EDifficultMode.HEROIC);

	public OnlineCustomizeData mCustomizeData = new OnlineCustomizeData();

	public bool isUnlockPackBought = false;
	public DateTime mPackagePushResetTime = DateTime.Now;
	public int mLoseRookiePushTimes;
	public bool mIsWinRookiePush;

	public int mLoseExpertPushTimes;
	public bool mIsWinExpertPush;

	public int mTrialWeaponBuyID;
	public DateTime mTrialWeaponTimeLimit = DateTime.Now;
	public int mTrialWeaponPushedTimes;
	public bool mTodayCanTrial;
	public bool mTodayTrialed;
	public DateTime mTrialWeaponPushResetTime = DateTime.Now;
	public List<Int16> mPushedWeaponOrderList = new List<Int16>();

	public bool mTodayCanPushUpgrade;
	public bool mTodayUpgradeHasPushed;
	public DateTime mWeaponUpgradePushResetTime = DateTime.Now;
	public int mUpgradePusheIntervalHours;
	
	
	/// <summary>
	/// Weapons are sized by the literal 33, the same count as mWeaponBuyVer, so the two stay
	/// index-aligned only while both literals match.
	/// </summary>
	public byte[] mOwnedWeapons = new byte[33];
	public byte[] mOwnedArmorsHeads = new byte[Global.TOTAL_ARMOR_HEAD_NUM];
	public byte[] mOwnedArmorsBodies = new byte[Global.TOTAL_ARMOR_BODY_NUM];
	public byte[] mOwnedArmorsArms = new byte[Global.TOTAL_ARMOR_ARM_NUM];
	public byte[] mOwnedArmorsFeet = new byte[Global.TOTAL_ARMOR_FOOT_NUM];
	public byte[] mOwnedArmorsBags = new byte[Global.TOTAL_ARMOR_BAG_NUM];
	
	public byte mSensitivity;
	public byte mLanguage;
	
	public byte[] mOwnedItems = new byte[26];
	
	/// <summary>
	/// Sound and music start enabled at full volume (1.0), and most control toggles below also
	/// start true.
	/// </summary>
	public bool mPlaySound = true;
	public bool mPlayMusic = true;
	public float mSoundVolume = 1.0f;
	public float mMusicVolume = 1.0f;

	public bool mGravity = true;
	public bool mEnableHide = true;
	public bool mSkipDialog = true;
	public bool mAutoHide = true;
	public bool mChangeSide = true;
	public bool mSkipTutorial = true;

	public bool mPVEAutoAim = true;
	public bool mPVPAutoAim = true;
	public bool mSteadyModeOn;
	public bool mSmoothMoveOn;

	/// <summary>
	/// The GraphicQuality constructor does nothing, so the capability stays at its enum default
	/// until Init or SetCapbility is called.
	/// </summary>
	public GraphicQuality mGraphicQuality = new GraphicQuality();

	public OperatingInfo mOperatingInfo = new OperatingInfo();
	
	public AchievementState mAchievement = new AchievementState();
	
	public GameAnalysisManager mAnalysis = new GameAnalysisManager();

	public bool mLeftRevert;
	public bool mRightRevert;

	public CustomizeColorData mCustomizeColorData = new CustomizeColorData();

	public bool[] mTutorials = new bool[18];
	/// <summary>
	/// Only the outer array exists here; each of the 33 inner arrays is null until assigned. The
	/// armor buy-version arrays share TOTAL_ARMOR_NUM, while bags use TOTAL_ARMOR_BAG_NUM.
	/// </summary>
	public string[][] mWeaponBuyVer	= new string[33][];
	
	public string[] mHeadBuyVer = new string[Global.TOTAL_ARMOR_NUM];
	public string[] mBodyBuyVer = new string[Global.TOTAL_ARMOR_NUM];
	public string[] mHandBuyVer = new string[Global.TOTAL_ARMOR_NUM];
	public string[] mFootBuyVer = new string[Global.TOTAL_ARMOR_NUM];
	public string[] mBagBuyVer = new string[Global.TOTAL_ARMOR_BAG_NUM];
	
	public Dictionary<int,int> mFriendRemainDictionary = new Dictionary<int, int>();
}
