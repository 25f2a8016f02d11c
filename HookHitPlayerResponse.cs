/*
 * Applies hook knockback to one player. ReadData unpacks a force as three shorts followed by the
 * target's channel id. ProcessLogic then resolves that id to the local player or a remote player
 * and attaches a freshly added HookForceScript initialized with the force.
 */
using UnityEngine;

public class HookHitPlayerResponse : Response
{
    protected short x;
    protected short y;
    protected short z;
    protected int playerId;

    public HookHitPlayerResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        this.x = bytesBuffer.ReadShort();
        this.y = bytesBuffer.ReadShort();
        this.z = bytesBuffer.ReadShort();
        this.playerId = bytesBuffer.ReadInt();
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld != null)
        {
            Player player = (Player)null;
            // The local player is matched by its own channel id; every other id is looked up among
            // remote players.
            if (gameWorld.GetLocalPlayer() != null && gameWorld.GetLocalPlayer().GetChannelID() == this.playerId)
                player = (Player)gameWorld.GetLocalPlayer();
            else
                player = (Player)gameWorld.GetRemotePlayerByUserID(this.playerId);
            if (player != null)
            {
                HookForceScript hookForce = player.GetObject().AddComponent<HookForceScript>();
                // Each short is in tenths of a unit, so a wire value of 25 becomes 2.5f and -7
                // becomes -0.7f.
                Vector3 force = new Vector3((float)this.x / 10f, (float)this.y / 10f, (float)this.z / 10f);
                hookForce.Init(force, player);
            }
        }
    }
}
