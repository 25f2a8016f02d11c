/*
 * Sets a remote player's target vertical aim angle from a 16-bit value, ignoring unknown players
 * and, in versus modes, updates outside play.
 */
using System.Runtime.CompilerServices;
internal class SendPlayerShootAngleVResponse : Response
{
	public int playerID;
	public short angleV;
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.playerID = bytesBuffer.ReadInt();
		this.angleV = bytesBuffer.ReadShort();
	}
	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			return;
		}
		if (gameWorld.State != GameState.Playing && GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			return;
		}
		RemotePlayer remotePlayerByUserID = gameWorld.GetRemotePlayerByUserID(this.playerID);
		if (remotePlayerByUserID == null)
		{
			return;
		}
		// The short is stored without scaling, unlike the clock times, which are divided by 100.
		remotePlayerByUserID.TargetAngleV = this.angleV;
	}
}
