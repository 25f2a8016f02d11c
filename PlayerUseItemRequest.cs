/*
 * Tells the other players that this player used an item: the item id and whether it was a copy. The
 * server puts the sender's channel id in front, as PlayerUseItemResponse reads it.
 */
using UnityEngine;

public class PlayerUseItemRequest : Request
{
	protected int mItemID;
	protected bool mIsCopy;

	public PlayerUseItemRequest(int itemID, bool isCopy) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_USE_ITEM;
		mItemID = itemID;
		mIsCopy = isCopy;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(5);
		buffer.AddInt(mItemID);
		buffer.AddBool(mIsCopy);
		return buffer;
	}
}
