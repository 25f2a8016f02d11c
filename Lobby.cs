/*
 * The client's side of the game server's lobby: the channel id the server gave this client, the
 * user name and login time, the current room with its master, win rule and difficulty, the room
 * list last received, and the match clock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Lobby
{
	protected static Lobby mInstance;

	protected int mChannelID;
	protected short mCurrentRoomID = -1;
	protected string mUserName = string.Empty;
	protected DateTime mLoginTime;
	protected VSClock mVSClock = new VSClock(0f);

	public bool IsMasterPlayer;
	public int MasterChannelID;
	public byte IsScoreWinCondition;
	public short WinValue;
	public EDifficultMode DifficultMode;
	public bool EnableMutantMode;
	public bool FirstBossChallenge;
	public bool NeedToTurnRegister;
	public ServerType CurrentServerType;
	public RoomData CurrentRoom;
	public List<RoomData> RoomList = new List<RoomData>();

	public static Lobby GetInstance()
	{
		if (mInstance == null)
		{
			mInstance = new Lobby();
		}
		return mInstance;
	}

	public int GetChannelID()
	{
		return mChannelID;
	}

	public void SetChannelID(int channelID)
	{
		mChannelID = channelID;
	}

	public short GetCurrentRoomID()
	{
		return mCurrentRoomID;
	}

	public void SetCurrentRoomID(int roomID)
	{
		mCurrentRoomID = (short)roomID;
		if (roomID == -1)
		{
			CurrentRoom = null;
		}
	}

	public string GetUserName()
	{
		return mUserName;
	}

	public void SetUserName(string userName)
	{
		mUserName = userName;
	}

	public DateTime GetLoginTime()
	{
		return mLoginTime;
	}

	public void SetLoginTime(DateTime loginTime)
	{
		mLoginTime = loginTime;
	}

	public VSClock GetVSClock()
	{
		return mVSClock;
	}
}
