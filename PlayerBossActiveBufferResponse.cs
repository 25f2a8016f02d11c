/// <summary>
/// Triggers a player boss's active buff on this client. The packet is the caster's int id then a
/// short skill id, and only when that id equals the lobby's own channel id does the local player
/// cast it.
/// </summary>
public class PlayerBossActiveBufferResponse : Response
{
    protected short skillId;
    protected int playerId;

    public PlayerBossActiveBufferResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        this.playerId = bytesBuffer.ReadInt();
        this.skillId = bytesBuffer.ReadShort();
    }

    public override void ProcessLogic()
    {
        if (this.playerId != Lobby.GetInstance().GetChannelID())
            return;
        LocalPlayer localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        if (localPlayer == null)
            return;
        localPlayer.OnCastBossActiveBuffer(this.skillId);
    }
}
