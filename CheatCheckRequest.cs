/*
 * Reports a value the server checks against cheating: the kind of check, the measured value, the
 * flags of what raised it, and the weapon in hand.
 */
using UnityEngine;

public class CheatCheckRequest : Request
{
	protected CheatType mType;
	protected float mValue;
	protected int mCheatValue;
	protected byte mWeaponID;

	public CheatCheckRequest(CheatType type, float value, int cheatValue, byte weaponID) : base()
	{
		requestID = OnlinePacketID.C_CHEAT_CHECK;
		mType = type;
		mValue = value;
		mCheatValue = cheatValue;
		mWeaponID = weaponID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(10);
		buffer.AddByte((byte)mType);
		buffer.AddFloat(mValue);
		buffer.AddInt(mCheatValue);
		buffer.AddByte(mWeaponID);
		return buffer;
	}
}
