/*
 * Asks the server to open a room with the chosen mode, map, win rule and difficulty; the sender
 * becomes its master. The server answers with CreateRoomResponse.
 */
using UnityEngine;

public class CreateRoomRequest : Request
{
	protected byte mGameMode;
	protected byte mMapID;
	protected byte mWinCondition;
	protected short mWinValue;
	protected byte mDiffMode;

	public CreateRoomRequest(byte gameMode, byte mapID, byte winCondition, short winValue, EDifficultMode diffMode) : base()
	{
		requestID = (short)OnlinePacketID.C_CREATE_ROOM;
		mGameMode = gameMode;
		mMapID = mapID;
		mWinCondition = winCondition;
		mWinValue = winValue;
		mDiffMode = (byte)diffMode;
	}

	//Body( byte ) 															- game mode
	//Body( byte ) 															- map id
	//Body( byte ) 															- win condition
	//Body( short ) 														- win value
	//Body( byte ) 															- difficulty
	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(6);
		buffer.AddByte(mGameMode);
		buffer.AddByte(mMapID);
		buffer.AddByte(mWinCondition);
		buffer.AddShort(mWinValue);
		buffer.AddByte(mDiffMode);
		return buffer;
	}
}
