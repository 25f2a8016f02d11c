/*
 * Tells the server where the flag is dropped: the carrier's channel id (-1 when no one carried it),
 * the position in tenths of a unit, and whether the flag goes back to a respawn point.
 */
using UnityEngine;

public class DropTheFlagRequest : Request
{
	protected int mPlayerID;
	protected Vector3 mPosition;
	protected bool mIsRespawn;

	public DropTheFlagRequest(int playerID, Vector3 position, bool isRespawn) : base()
	{
		requestID = OnlinePacketID.C_DROP_THE_FLAG;
		mPlayerID = playerID;
		mPosition = position;
		mIsRespawn = isRespawn;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(11);
		buffer.AddInt(mPlayerID);
		buffer.AddShort((short)(mPosition.x * 10f));
		buffer.AddShort((short)(mPosition.y * 10f));
		buffer.AddShort((short)(mPosition.z * 10f));
		buffer.AddBool(mIsRespawn);
		return buffer;
	}
}
