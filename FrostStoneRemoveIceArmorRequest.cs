/*
 * Tells the other players that a FrostStone lost its ice armor; the body is the enemy id.
 */
using UnityEngine;

public class FrostStoneRemoveIceArmorRequest : Request
{
	protected int mEnemyID;

	public FrostStoneRemoveIceArmorRequest(int enemyID) : base()
	{
		requestID = OnlinePacketID.C_FROST_STONE_REMOVE_ICE_ARMOR;
		mEnemyID = enemyID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(4);
		buffer.AddInt(mEnemyID);
		return buffer;
	}
}
