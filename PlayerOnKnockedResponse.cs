/*
 * Applies a server-sent knockback: ReadData reads a player ID and a short speed, and ProcessLogic
 * hands the speed to that player's OnKnocked.
 */
using UnityEngine;

internal class PlayerOnKnockedResponse : Response
{
	private int playerID;
	private short speed;
	public PlayerOnKnockedResponse() : base()
	{
	}
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.playerID = bytesBuffer.ReadInt();
		this.speed = bytesBuffer.ReadShort();
	}
	public override void ProcessLogic()
	{
		Player playerByUserID = GameApp.GetInstance().GetGameWorld().GetPlayerByUserID(this.playerID);
		if (playerByUserID != null)
		{
			// Speed arrives scaled by 100, so a value of 250 becomes 2.5f.
			playerByUserID.OnKnocked((float)this.speed / 100f);
		}
	}
}
