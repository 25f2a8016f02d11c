/*
 * Removes a departed player from the running match: ReadData reads one ID, and ProcessLogic drops
 * that remote player from the world and then calls VSTimeStopResume on the world.
 */
using UnityEngine;

internal class PlayerLeaveGameResponse : Response
{
	protected int playerID;
	public PlayerLeaveGameResponse() : base()
	{
	}
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.playerID = bytesBuffer.ReadInt();
	}
	public override void ProcessLogic()
	{
		UnityEngine.Debug.Log("player leave game " + this.playerID);
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			UnityEngine.Debug.Log("gameWorld == null");
			return;
		}
		gameWorld.RemoveRemotePlayer(this.playerID);
		gameWorld.VSTimeStopResume();
	}
}
