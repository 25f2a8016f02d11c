/*
 * The master picks a pickup for a random point: the point id, then the pickup id. The server puts a
 * sequence id in front and sends it to every player in the room as ItemSpawnInRandomResponse.
 */
using UnityEngine;

public class ItemSpawnInRandomRequest : Request
{
	protected byte mPointID;
	protected byte mPickUpID;

	public ItemSpawnInRandomRequest(byte pointID, byte pickUpID) : base()
	{
		requestID = OnlinePacketID.C_ITEM_SPAWN_IN_RANDOM;
		mPointID = pointID;
		mPickUpID = pickUpID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(2);
		buffer.AddByte(mPointID);
		buffer.AddByte(mPickUpID);
		return buffer;
	}
}
