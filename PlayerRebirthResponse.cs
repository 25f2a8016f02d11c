/// <summary>
/// Another player is reborn: ReadData reads its channel id, and ProcessLogic respawns that remote
/// player at its seat's point.
/// </summary>
internal class PlayerRebirthResponse : Response
{
	protected int playerID;

	public override void ReadData(byte[] data)
	{
		playerID = new BytesBuffer(data).ReadInt();
	}

	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			return;
		}
		RemotePlayer player = gameWorld.GetRemotePlayerByUserID(playerID);
		if (player != null)
		{
			player.ReSpawnAtPointVS(player.GetSeatID());
		}
	}
}
