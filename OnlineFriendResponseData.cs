/*
 * Parses a friend record from a server byte buffer into public fields, which OnlineFriend then
 * copies. Fields are read strictly in wire order, so any change to the reading order must match
 * the server format.
 */
using System;

public class OnlineFriendResponseData
{
	public int						mUserId;
    public string					mName;
    public int						mExp;
    public byte						mPrestige;
    public FriendType				mPortraitType;
    public long						mPortraitId;
    public string					mTwitterName;
	public byte						mTitleId;
	public byte						mTitleFrameId;
	public int						mMaxCount;
	public int						mMissionNum;
	public int						mWeaponNum;
	public int						mEquipNum;
	public int						mSwVoidNum;
	public int						mTotalPlayTime;
	public DateTime					mLastLoginTime;
	public OnlineCustomizeData		mCustomize = new OnlineCustomizeData();
	public SwVoidResponseData		mSwVoid = new SwVoidResponseData();
    public AchievementState			mAchievement = new AchievementState();

    public OnlineFriendResponseData()
    {}

    /// <summary>
    /// Reads the request-level fields first, then the counters and the last login ticks converted
    /// to local time. After that come the loadout, the void record only when the loadout names one,
    /// and last a nested buffer of achievements.
    /// </summary>
    public void ReadData( BytesBuffer bb)
	{
		ReadRequestData(bb);

		// The max count is sent as a single byte, so it ranges from 0 to 255 even though it is
		// held as an int.
		mMaxCount = bb.ReadByte();
		mMissionNum = bb.ReadInt();
		mWeaponNum = bb.ReadInt();
		mEquipNum = bb.ReadInt();
		mSwVoidNum = bb.ReadInt();
		mTotalPlayTime = bb.ReadInt();
		long ticks = bb.ReadLong();
		mLastLoginTime = TimeUtil.ConvertServerTicksToLocalTime(ticks);

		OnlineCustomizeRec100 onlineCustomizeRec = new OnlineCustomizeRec100(mCustomize);
		onlineCustomizeRec.ReadData( bb);

		if( mCustomize.mSwVoidId != 0)
		{
			mSwVoid.ReadData(bb);
		}
		
		BytesBuffer achievementsBytes = bb.ReadBytesBuffer();
		
		// An empty nested buffer leaves mAchievement at its default. Otherwise the buffer starts
		// with a version string that picks the record reader.
		if (achievementsBytes.GetBytes().Length > 0)
		{
			string recordVersion = achievementsBytes.ReadString();
			IRecordPart myRecord = RecordFactory.CreateAchievementRecord(recordVersion, mAchievement);
			myRecord.LoadData(achievementsBytes);
		}
	}

	public void ReadRequestData( BytesBuffer bb)
	{
		mUserId = bb.ReadInt();
		mName = bb.ReadStringShortLength();
		mExp = bb.ReadInt();
		mPrestige = bb.ReadByte();
		mPortraitType = (FriendType)bb.ReadByte();
		mPortraitId = bb.ReadLong();
		mTwitterName = bb.ReadStringShortLength();
		mTitleId = bb.ReadByte();
		mTitleFrameId = bb.ReadByte();
	}
}
