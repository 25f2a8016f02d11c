/*
 * Updates a player's shield from the server: ReadData reads the player ID, the current shield and
 * the maximum shield, and ProcessLogic passes both shield values to SetShield.
 */
using UnityEngine;

public class PlayerSetShieldResponse : Response
{
	private int ID;
	private int itemShield;
	private int maxItemShield;
	public PlayerSetShieldResponse() : base()
	{
	}
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.ID = bytesBuffer.ReadInt();
		this.itemShield = bytesBuffer.ReadInt();
		this.maxItemShield = bytesBuffer.ReadInt();
	}
	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			return;
		}
		// Shield updates are dropped unless the world's State is 0.
		if ((int)gameWorld.State != 0)
		{
			return;
		}
		Player playerByUserID = gameWorld.GetPlayerByUserID(this.ID);
		if (playerByUserID != null)
		{
			playerByUserID.SetShield(this.itemShield, this.maxItemShield);
		}
	}
}
