/*
 * Holds one player's identity, progress counters and profile display values as plain fields behind
 * getters and setters, plus public references to social and customization data. No setter checks
 * or derives anything; each read returns exactly what was last stored, or the type default.
 */
using System;
using UnityEngine;

public class RoomPlayer {

	private string playerName;
	
	private int channelId;
	
	private int accountId;
	private int exp;
    /// <summary>
    /// False until SetIsRegisted is called.
    /// </summary>
    private bool mIsRegisted;

    private int mMissionNum;
    private int mWeaponNum;
    private int mEquipNum;
    private int mSwVoidNum;
    private int mTotalPlayTime;
    /// <summary>
    /// Stays default(DateTime), which is DateTime.MinValue, until SetLastLoginTime runs.
    /// </summary>
    private DateTime mLastLoginTime;
    /// <summary>
    /// Byte-typed, so title, frame and prestige each hold 0 to 255; callers with wider values must
    /// convert before calling the setters.
    /// </summary>
    private byte mTitleId;
    private byte mFrameType;
    private byte mPrestige;

    /// <summary>
    /// Public fields with no accessor; they stay null until assigned from outside.
    /// </summary>
    public SocialPlayerData SocialPlayerData;
    public SocialPlayer SocialPlayer;
    
    public OnlineCustomizeData CustomizeData;

    public int ChannelId
    {
    	set { channelId = value; }
    	get { return channelId; }
    }
    	
    public int AccountId
    {
    	set { accountId = value; }
    	get { return accountId; }
    }

    public int EXP
    {
    	set { exp = value; }
    	get {
    	    return exp;
    	}
    }
    
	/// <summary>
	/// Returns null until setPlayerName is called.
	/// </summary>
	public String getPlayerName() {
		return playerName;
	}
	
	public void setPlayerName(String playerName) {
		this.playerName = playerName;
	}
	
    public void SetIsRegisted(bool isRegisted)
    {
        mIsRegisted = isRegisted;
    }

    public bool GetIsRegisted()
    {
        return mIsRegisted;
    }

    public void SetMissionNum(int num)
    {
        mMissionNum = num;
    }

    public int GetMissionNum()
    {
        return mMissionNum;
    }

    public void SetWeaponNum(int num)
    {
        mWeaponNum = num;
    }

    public int GetWeaponNum()
    {
        return mWeaponNum;
    }

    public void SetEquipNum(int num)
    {
        mEquipNum = num;
    }

    public int GetEquipNum()
    {
        return mEquipNum;
    }

    public void SetSwVoidNum(int num)
    {
        mSwVoidNum = num;
    }

    public int GetSwVoidNum()
    {
        return mSwVoidNum;
    }

    public int GetTotalPlayTime()
    {
        return mTotalPlayTime;
    }

    public void SetTotalPlayTime(int time)
    {
        mTotalPlayTime = time;
    }

    public DateTime GetLastLoginTime()
    {
        return mLastLoginTime;
    }

    public void SetLastLoginTime(DateTime date)
    {
        mLastLoginTime = date;
    }

    public byte GetPrestige()
    {
        return mPrestige;
    }

    public void SetPrestige(byte prestige)
    {
        mPrestige = prestige;
    }

    public byte GetFrameType()
    {
        return mFrameType;
    }

    public void SetFrameType(byte frameType)
    {
        mFrameType = frameType;
    }

    public byte GetTitleId()
    {
        return mTitleId;
    }

    public void SetTitleId(byte id)
    {
        mTitleId = id;
    }
}
