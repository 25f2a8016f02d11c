/*
 * Tells the other players that an enemy entered a state: the enemy id, the state id and its
 * position in tenths of a unit, as EnemyStateResponse reads them. A catching enemy also names the
 * player it caught.
 */
using UnityEngine;

public class EnemyStateRequest : Request
{
	protected short mEnemyID;
	protected byte mState;
	protected Vector3 mPosition;
	protected int mTargetID;

	public EnemyStateRequest(short enemyID, byte state, Vector3 position) : this(enemyID, state, position, 0)
	{
	}

	public EnemyStateRequest(short enemyID, byte state, Vector3 position, int targetID) : base()
	{
		requestID = OnlinePacketID.C_ENEMY_STATE;
		mEnemyID = enemyID;
		mState = state;
		mPosition = position;
		mTargetID = targetID;
	}

	//Body( short ) 														- enemy id
	//Body( byte ) 															- state
	//Body( short * 3 ) 													- position * 10
	//Body( int ) 															- the caught player's channel id
	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(13);
		buffer.AddShort(mEnemyID);
		buffer.AddByte(mState);
		buffer.AddShort((short)(mPosition.x * 10f));
		buffer.AddShort((short)(mPosition.y * 10f));
		buffer.AddShort((short)(mPosition.z * 10f));
		buffer.AddInt(mTargetID);
		return buffer;
	}
}
