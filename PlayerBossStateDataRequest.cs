/*
 * Sends a boss player's state with the state's own data: the player's channel id, the state id,
 * then whatever the state writes into Data, as PlayerBossStateDataResponse reads them.
 */
using UnityEngine;

public class PlayerBossStateDataRequest : Request
{
	protected int mPlayerID;
	protected byte mStateID;
	public BytesBuffer Data;

	public PlayerBossStateDataRequest(int playerID, byte stateID, int dataLength) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_BOSS_STATE_DATA;
		mPlayerID = playerID;
		mStateID = stateID;
		Data = new BytesBuffer(dataLength);
	}

	public override BytesBuffer GetBody()
	{
		byte[] data = Data.GetBytes();
		BytesBuffer buffer = new BytesBuffer(5 + data.Length);
		buffer.AddInt(mPlayerID);
		buffer.AddByte(mStateID);
		buffer.AddBytes(data);
		return buffer;
	}
}
