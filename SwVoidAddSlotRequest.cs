/*
 * Asks the server for one more void slot; the body is the slot count wanted.
 */
using UnityEngine;

public class SwVoidAddSlotRequest : Request
{
	protected byte mSlotCount;

	public SwVoidAddSlotRequest(byte slotCount) : base()
	{
		requestID = OnlinePacketID.C_SW_VOID_ADD_SLOT;
		mSlotCount = slotCount;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(1);
		buffer.AddByte(mSlotCount);
		return buffer;
	}
}
