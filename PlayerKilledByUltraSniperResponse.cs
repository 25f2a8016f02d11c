/*
 * Handles a server notice that one player killed another by sniper: ReadData decodes two IDs, and
 * ProcessLogic maps each ID to a player and makes the victim react to the killer.
 */
using UnityEngine;

internal class PlayerKilledByUltraSniperResponse : Response
{
	protected int killerID;
	protected int killedID;
	public PlayerKilledByUltraSniperResponse() : base()
	{
	}
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		// The victim's ID comes first on the wire, then the killer's.
		this.killedID = bytesBuffer.ReadInt();
		this.killerID = bytesBuffer.ReadInt();
	}
	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			return;
		}
		if ((int)gameWorld.State != 0)
		{
			return;
		}
		LocalPlayer localPlayer = gameWorld.GetLocalPlayer();
		if (localPlayer == null)
		{
			return;
		}
		Player player = null;
		Player player2 = null;
		int channelID = Lobby.GetInstance().GetChannelID();
		// An ID equal to the lobby channel ID means the local player; any other ID is looked up
		// among remote players.
		if (channelID == this.killerID)
		{
			player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		}
		else
		{
			player = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(this.killerID);
		}
		if (channelID == this.killedID)
		{
			player2 = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		}
		else
		{
			player2 = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(this.killedID);
		}
		if (player != null && player2 != null)
		{
			player2.UpdateHitBySniper(player);
		}
	}
}
