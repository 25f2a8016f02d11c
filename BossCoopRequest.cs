/*
 * Tells the server of a co-op boss event: the action and the check it is about, then what the
 * caller adds to Data (the boss's enemy id).
 */
using UnityEngine;

public class BossCoopRequest : Request
{
	protected byte mAction;
	protected byte mCheck;
	public BytesBuffer Data = new BytesBuffer(4);

	public BossCoopRequest(int action, int check) : base()
	{
		requestID = OnlinePacketID.C_BOSS_COOP;
		mAction = (byte)action;
		mCheck = (byte)check;
	}

	public BossCoopRequest(BossCoopActionType action, BossCoopCheckType check) : this((int)action, (int)check)
	{
	}

	public override BytesBuffer GetBody()
	{
		byte[] data = Data.GetBytes();
		BytesBuffer buffer = new BytesBuffer(2 + data.Length);
		buffer.AddByte(mAction);
		buffer.AddByte(mCheck);
		buffer.AddBytes(data);
		return buffer;
	}
}
