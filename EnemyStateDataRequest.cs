/*
 * Sends a condition state of an enemy with the state's own data: the enemy id, the one-based state
 * id, then whatever the state writes into Data. EnemyStateDataResponse reads the same layout and
 * hands the rest to the state's DoResponse.
 */
using UnityEngine;

public class EnemyStateDataRequest : Request
{
	protected int mEnemyID;
	protected byte mStateID;
	public BytesBuffer Data;

	public EnemyStateDataRequest(int enemyID, byte stateID, int dataLength = 16) : base()
	{
		requestID = OnlinePacketID.C_ENEMY_STATE_DATA;
		mEnemyID = enemyID;
		mStateID = stateID;
		Data = new BytesBuffer(dataLength);
	}

	//Body( int ) 															- enemy id
	//Body( byte ) 															- state id
	//Body( bytes ) 														- the state's data
	public override BytesBuffer GetBody()
	{
		byte[] data = Data.GetBytes();
		BytesBuffer buffer = new BytesBuffer(5 + data.Length);
		buffer.AddInt(mEnemyID);
		buffer.AddByte(mStateID);
		buffer.AddBytes(data);
		return buffer;
	}
}
