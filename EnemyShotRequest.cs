/*
 * Tells the server an enemy fired a shot: the shot type, its start position and velocity in tenths
 * of a unit, and the enemy id.
 */
using UnityEngine;

public class EnemyShotRequest : Request
{
	protected byte mShotType;
	protected Vector3 mPosition;
	protected Vector3 mVelocity;
	protected short mEnemyID;

	public EnemyShotRequest(byte shotType, Vector3 position, Vector3 velocity, short enemyID) : base()
	{
		requestID = OnlinePacketID.C_ENEMY_SHOT;
		mShotType = shotType;
		mPosition = position;
		mVelocity = velocity;
		mEnemyID = enemyID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(15);
		buffer.AddByte(mShotType);
		buffer.AddShort((short)(mPosition.x * 10f));
		buffer.AddShort((short)(mPosition.y * 10f));
		buffer.AddShort((short)(mPosition.z * 10f));
		buffer.AddShort((short)(mVelocity.x * 10f));
		buffer.AddShort((short)(mVelocity.y * 10f));
		buffer.AddShort((short)(mVelocity.z * 10f));
		buffer.AddShort(mEnemyID);
		return buffer;
	}
}
