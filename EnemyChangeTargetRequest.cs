/*
 * Tells the other players that an enemy took a new target: the enemy id, the target's channel id
 * and the enemy's position in tenths of a unit, as EnemyChangeTargetResponse reads them.
 */
using UnityEngine;

public class EnemyChangeTargetRequest : Request
{
	protected short mEnemyID;
	protected int mTargetID;
	protected Vector3 mPosition;

	public EnemyChangeTargetRequest(short enemyID, int targetID, Vector3 position) : base()
	{
		requestID = OnlinePacketID.C_ENEMY_CHANGE_TARGET;
		mEnemyID = enemyID;
		mTargetID = targetID;
		mPosition = position;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(12);
		buffer.AddShort(mEnemyID);
		buffer.AddInt(mTargetID);
		buffer.AddShort((short)(mPosition.x * 10f));
		buffer.AddShort((short)(mPosition.y * 10f));
		buffer.AddShort((short)(mPosition.z * 10f));
		return buffer;
	}
}
