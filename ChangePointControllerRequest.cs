/*
 * The master asks the server to hand a control point to the attacking team: the point id, the team,
 * and each player at the point with how they took part, so the capture is credited to them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangePointControllerRequest : Request
{
	protected byte mPointID;
	protected byte mTeam;
	protected Dictionary<int, PointScript.EPlayerCacthPointState> mMembers;

	public ChangePointControllerRequest(byte pointID, byte team, Dictionary<int, PointScript.EPlayerCacthPointState> members) : base()
	{
		requestID = OnlinePacketID.C_CHANGE_POINT_CONTROLLER;
		mPointID = pointID;
		mTeam = team;
		mMembers = new Dictionary<int, PointScript.EPlayerCacthPointState>(members);
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(3 + 5 * mMembers.Count);
		buffer.AddByte(mPointID);
		buffer.AddByte(mTeam);
		buffer.AddByte((byte)mMembers.Count);
		foreach (KeyValuePair<int, PointScript.EPlayerCacthPointState> member in mMembers)
		{
			buffer.AddInt(member.Key);
			buffer.AddByte((byte)member.Value);
		}
		return buffer;
	}
}
