/*
 * Sends how many blade winds a Slasher (or a player playing one) throws: the id, then the number.
 */
using UnityEngine;

public class SlasherBladeWindRequest : Request
{
	protected int mID;
	protected byte mBladeWindNumber;

	public SlasherBladeWindRequest(int id, byte bladeWindNumber) : base()
	{
		requestID = OnlinePacketID.C_SLASHER_BLADE_WIND;
		mID = id;
		mBladeWindNumber = bladeWindNumber;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(5);
		buffer.AddInt(mID);
		buffer.AddByte(mBladeWindNumber);
		return buffer;
	}
}
