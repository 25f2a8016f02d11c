/*
 * Replays a ChargeDoublePistol effect for a remote player: ReadData decodes the shooter and the
 * effect parameters, and ProcessLogic hands them to that player's weapon.
 */
using UnityEngine;

public class PlayerNightmarePowerAttackResponse : Response
{
	protected int playerID;
	protected byte type;
	protected bool isLeft;
	protected int beginID;
	protected int targetID;
	public PlayerNightmarePowerAttackResponse() : base()
	{
	}
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		// Wire order is player ID, type byte, left flag, begin ID, then target ID.
		this.playerID = bytesBuffer.ReadInt();
		this.type = bytesBuffer.ReadByte();
		this.isLeft = bytesBuffer.ReadBool();
		this.beginID = bytesBuffer.ReadInt();
		this.targetID = bytesBuffer.ReadInt();
	}
	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld != null)
		{
			RemotePlayer remotePlayerByUserID = gameWorld.GetRemotePlayerByUserID(this.playerID);
			// Only remote players whose weapon reports this type are handled; the local player is
			// never looked up here.
			if (remotePlayerByUserID != null && remotePlayerByUserID.GetWeapon() != null && remotePlayerByUserID.GetWeapon().GetWeaponType() == WeaponType.ChargeDoublePistol)
			{
				ChargeDoublePistol chargeDoublePistol = remotePlayerByUserID.GetWeapon() as ChargeDoublePistol;
				chargeDoublePistol.PlayVfxFromServer(this.type, this.isLeft, this.beginID, this.targetID);
			}
		}
	}
}
