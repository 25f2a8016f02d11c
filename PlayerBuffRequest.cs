/*
 * Asks the server to trigger a skill on other players: the count and channel ids of the players it
 * hits, then the skill id. The server sends each of them a PlayerBuffResponse.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBuffRequest : Request
{
	protected List<int> mPlayerIDs;
	protected int mSkillID;

	public PlayerBuffRequest(List<int> playerIDs, int skillID) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_BUFF;
		mPlayerIDs = new List<int>(playerIDs);
		mSkillID = skillID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(5 + 4 * mPlayerIDs.Count);
		buffer.AddByte((byte)mPlayerIDs.Count);
		foreach (int id in mPlayerIDs)
		{
			buffer.AddInt(id);
		}
		buffer.AddInt(mSkillID);
		return buffer;
	}
}
