/*
 * Tells the other players where an enemy teleports: its id and the position in tenths of a unit.
 */
using UnityEngine;

public class CreatureTeleportRequest : Request
{
	protected short mEnemyID;
	protected Vector3 mPosition;

	public CreatureTeleportRequest(short enemyID, Vector3 position) : base()
	{
		requestID = OnlinePacketID.C_CREATURE_TELEPORT;
		mEnemyID = enemyID;
		mPosition = position;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(8);
		buffer.AddShort(mEnemyID);
		buffer.AddShort((short)(mPosition.x * 10f));
		buffer.AddShort((short)(mPosition.y * 10f));
		buffer.AddShort((short)(mPosition.z * 10f));
		return buffer;
	}
}
