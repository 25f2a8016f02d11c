using System.Collections.Generic;

/// <summary>
/// A control point's new controller, told to the whole room: ReadData reads the point id, the team,
/// whether the point is neutral and the players who took it, and ProcessLogic hands the point to the
/// versus logic, which resets its capture and lets it be taken again, and credits the capture to each
/// player on the point and the assist to each who had been on it.
/// </summary>
internal class ChangePointControllerResponse : Response
{
	protected byte mPointID;
	protected byte mTeam;
	protected bool mIsNeutral;
	protected Dictionary<int, PointScript.EPlayerCacthPointState> mMembers = new Dictionary<int, PointScript.EPlayerCacthPointState>();

	public override void ReadData(byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer(data);
		mPointID = buffer.ReadByte();
		mTeam = buffer.ReadByte();
		mIsNeutral = buffer.ReadBool();
		byte count = buffer.ReadByte();
		for (int i = 0; i < count; i++)
		{
			int id = buffer.ReadInt();
			mMembers[id] = (PointScript.EPlayerCacthPointState)buffer.ReadByte();
		}
	}

	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null || gameWorld.VsBattleLogic == null)
		{
			return;
		}
		gameWorld.VsBattleLogic.SetPointController(mPointID, (TeamName)mTeam, mIsNeutral);
		foreach (KeyValuePair<int, PointScript.EPlayerCacthPointState> member in mMembers)
		{
			Player player = gameWorld.GetPlayerByUserID(member.Key);
			if (player == null || member.Value == PointScript.EPlayerCacthPointState.NOT_YET_IN)
			{
				continue;
			}
			PlayerVSStatistics statistics = player.VSStatistics;
			PlayerVSStatistics.EExpType expType = PlayerVSStatistics.EExpType.OCCUPATION;
			if (member.Value == PointScript.EPlayerCacthPointState.NOW_IN)
			{
				statistics.MakeOccupation();
			}
			else
			{
				statistics.MakeOccupationAssist();
				expType = PlayerVSStatistics.EExpType.OCCUPATION_ASSIST;
			}
			if (player.IsLocal())
			{
				statistics.ShowPrivateInfo(UserStateHUD.GetInstance().InfoBox, expType);
			}
			statistics.UpdataScore();
		}
	}
}
