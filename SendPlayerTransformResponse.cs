/*
 * Moves a remote player's copy toward the position and facing that player sent, through its
 * interpolation; a later packet with an older time stamp is dropped there.
 */
using UnityEngine;

internal class SendPlayerTransformResponse : Response
{
	public int playerID;
	public short x;
	public short y;
	public short z;
	public short eulerAnglesY;
	public int timeStamp;

	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.playerID = bytesBuffer.ReadInt();
		this.x = bytesBuffer.ReadShort();
		this.y = bytesBuffer.ReadShort();
		this.z = bytesBuffer.ReadShort();
		this.eulerAnglesY = bytesBuffer.ReadShort();
		this.timeStamp = bytesBuffer.ReadInt();
	}

	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null || (gameWorld.State != GameState.Playing && GameApp.GetInstance().GetGameMode().IsVSMode()))
		{
			return;
		}
		RemotePlayer remotePlayer = gameWorld.GetRemotePlayerByUserID(this.playerID);
		if (remotePlayer != null)
		{
			remotePlayer.UpdateTransform(new Vector3(this.x / 10f, this.y / 10f, this.z / 10f), this.eulerAnglesY, this.timeStamp, remotePlayer.GetTransform());
		}
	}
}
