/*
 * A medic void heals the teammates near its owner: the count and channel ids of those teammates. The
 * server sends a NeighborPlayerResponse with the owner and each of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class NeighborPlayerRequest : Request
{
	protected List<int> mPlayerIDs;

	public NeighborPlayerRequest(List<int> playerIDs) : base()
	{
		requestID = OnlinePacketID.C_NEIGHBOR_PLAYER;
		mPlayerIDs = new List<int>(playerIDs);
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(1 + 4 * mPlayerIDs.Count);
		buffer.AddByte((byte)mPlayerIDs.Count);
		foreach (int id in mPlayerIDs)
		{
			buffer.AddInt(id);
		}
		return buffer;
	}
}
