/*
 * Tells the other players which stick a Slasher goes for: the enemy id, then the stick id.
 */
using UnityEngine;

public class SlasherStickRequest : Request
{
	protected short mEnemyID;
	protected byte mStickID;

	public SlasherStickRequest(short enemyID, byte stickID) : base()
	{
		requestID = OnlinePacketID.C_SLASHER_STICK;
		mEnemyID = enemyID;
		mStickID = stickID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(3);
		buffer.AddShort(mEnemyID);
		buffer.AddByte(mStickID);
		return buffer;
	}
}
