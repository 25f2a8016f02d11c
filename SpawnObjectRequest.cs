/*
 * Tells the other players that this player spawned an object (bomb, missile, flash...): its type, the
 * position in tenths of a unit and this player's channel as owner, then what the type needs, as
 * SpawnObjectResponse reads them.
 */
using UnityEngine;

public class SpawnObjectRequest : Request
{
	protected byte mType;
	protected Vector3 mPosition;
	protected short mSkillID;
	protected int mOwnerID;

	public SpawnObjectRequest(byte type, Vector3 position, short skillID) : base()
	{
		requestID = OnlinePacketID.C_SPAWN_OBJECT;
		mType = type;
		mPosition = position;
		mSkillID = skillID;
		mOwnerID = Lobby.GetInstance().GetChannelID();
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(19);
		buffer.AddByte(mType);
		buffer.AddShort((short)(mPosition.x * 10f));
		buffer.AddShort((short)(mPosition.y * 10f));
		buffer.AddShort((short)(mPosition.z * 10f));
		buffer.AddInt(mOwnerID);
		if (mType == (byte)ESpawnObjectType.FLASH || mType == (byte)ESpawnObjectType.SLOW_BOMB)
		{
			buffer.AddShort(mSkillID);
		}
		else if (mType == (byte)ESpawnObjectType.IMPACT_WAVE || mType == (byte)ESpawnObjectType.HOOK)
		{
			buffer.AddShort(0);
			buffer.AddShort(0);
		}
		if (mType == (byte)ESpawnObjectType.HOOK)
		{
			buffer.AddInt(0);
		}
		return buffer;
	}
}
