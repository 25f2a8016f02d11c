/// <summary>
/// A control point's new controller, told to the whole room: ReadData reads the point id, the team
/// and whether the point is neutral, and ProcessLogic hands the point to the versus logic, which
/// resets its capture and lets it be taken again.
/// </summary>
internal class ChangePointControllerResponse : Response
{
	protected byte mPointID;
	protected byte mTeam;
	protected bool mIsNeutral;

	public override void ReadData(byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer(data);
		mPointID = buffer.ReadByte();
		mTeam = buffer.ReadByte();
		mIsNeutral = buffer.ReadBool();
	}

	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null || gameWorld.VsBattleLogic == null)
		{
			return;
		}
		gameWorld.VsBattleLogic.SetPointController(mPointID, (TeamName)mTeam, mIsNeutral);
	}
}
