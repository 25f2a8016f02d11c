/*
 * Passes a charge level and a power flag to a player's ChargeDoublePistol, whether that player is
 * remote or local.
 */
using UnityEngine;


public class PlayerChargeWeaponInfoResponse : Response
{

    protected int playerId;
    protected byte charge;
    protected bool isPower;

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        // The payload order is charge byte, power flag, then player id, so the reads must stay in
        // this order.
        charge = buffer.ReadByte();
        isPower = buffer.ReadBool();
        playerId = buffer.ReadInt();
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld != null)
        {          
            RemotePlayer player = gameWorld.GetRemotePlayerByUserID(playerId);
            if (player != null)
            {
                // For remote players the weapon type is checked before the cast, so any other
                // weapon ignores the message.
                if (player.GetWeapon() != null && player.GetWeapon().GetWeaponType() == WeaponType.ChargeDoublePistol)
                {
                    ChargeDoublePistol cd = player.GetWeapon() as ChargeDoublePistol;
                    cd.setInfo(charge, isPower);
                }
            }
            else
            {
                // When no remote player has the id, it is compared with the local player's channel
                // id. A failed cast leaves the local weapon untouched.
                Player lPlayer = gameWorld.GetLocalPlayer();
                if (lPlayer != null && lPlayer.GetChannelID() == playerId)
                {
                    ChargeDoublePistol cd = lPlayer.GetWeapon() as ChargeDoublePistol;
                    if (cd != null)
                    {
                        cd.setInfo(charge, isPower);
                    }
                }

            }
        }
    }
}
