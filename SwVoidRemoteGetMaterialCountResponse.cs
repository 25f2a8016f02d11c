/*
 * Sets the material count of one remote player. ReadData takes the player's user ID and a short
 * count, and ProcessLogic stores the count on the matching remote player. The message is ignored
 * when no world or no such player exists.
 */
using UnityEngine;

public class SwVoidRemoteGetMaterialCountResponse : Response
{
    private int remotePlayerId;
    private short materialCount;

    public SwVoidRemoteGetMaterialCountResponse() : base () {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        this.remotePlayerId = buffer.ReadInt();
        this.materialCount = buffer.ReadShort();
    }

    public override void ProcessLogic() {
        if (GameApp.GetInstance().GetGameWorld() != null) {
            RemotePlayer targetRP = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(remotePlayerId);
            if (targetRP != null) {
                targetRP.SetSwVoidMaterialCount( this.materialCount );
            }
        }
    }
}
