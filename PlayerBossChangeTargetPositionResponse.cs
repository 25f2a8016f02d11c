/*
 * Moves a remote player boss toward a new target. ReadData takes the player id, then two positions
 * of three shorts each. ProcessLogic applies the first position as the target of the matching
 * remote player and ignores packets about this client's own channel id.
 */
using UnityEngine;

internal class PlayerBossChangeTargetPositionResponse : Response
{
    protected int playerID;
    protected short target_x;
    protected short target_y;
    protected short target_z;
    protected short m_x;
    protected short m_y;
    protected short m_z;

    public PlayerBossChangeTargetPositionResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        this.playerID = bytesBuffer.ReadInt();
        this.target_x = bytesBuffer.ReadShort();
        this.target_y = bytesBuffer.ReadShort();
        this.target_z = bytesBuffer.ReadShort();
        this.m_x = bytesBuffer.ReadShort();
        this.m_y = bytesBuffer.ReadShort();
        this.m_z = bytesBuffer.ReadShort();
    }

    public override void ProcessLogic()
    {
        if (this.playerID == Lobby.GetInstance().GetChannelID())
            return;
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        RemotePlayer playerByUserId = (RemotePlayer)gameWorld.GetRemotePlayerByUserID(this.playerID);
        if (playerByUserId != null)
            playerByUserId.SetTargetPosition(new Vector3((float)this.target_x / 10f, (float)this.target_y / 10f, (float)this.target_z / 10f));
        else
            Debug.Log((object)"player is null");
    }
}
