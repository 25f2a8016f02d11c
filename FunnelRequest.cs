/*
 * Sends a CrimsonQueen funnel action: the funnel id and the action, then the action's data that the
 * caller adds to Data (the damage for EOnhit, the index for ESpawnTrackingRPG), as FunnelResponse
 * reads them.
 */
using UnityEngine;

public class FunnelRequest : Request
{
	protected byte mFunnelID;
	protected EFunnelActionType mAction;
	public BytesBuffer Data = new BytesBuffer(4);

	public FunnelRequest(byte funnelID, EFunnelActionType action) : base()
	{
		requestID = OnlinePacketID.C_FUNNEL;
		mFunnelID = funnelID;
		mAction = action;
	}

	public override BytesBuffer GetBody()
	{
		byte[] data = Data.GetBytes();
		BytesBuffer buffer = new BytesBuffer(2 + data.Length);
		buffer.AddByte(mFunnelID);
		buffer.AddByte((byte)mAction);
		buffer.AddBytes(data);
		return buffer;
	}
}
