/// <summary>
/// Records that a player picked up loot. The packet is the player's int id then a short loot
/// sequence id, and ProcessLogic passes both to the world's PlayerPickUpLoot, skipping only when
/// there is no world or when a VS match is not in the Gaming state.
/// </summary>
internal class PickUpItemResponse : Response
{
    protected int m_playerID;
    protected short m_sequenceID;

    public PickUpItemResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        this.m_playerID = bytesBuffer.ReadInt();
        this.m_sequenceID = bytesBuffer.ReadShort();
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null || gameWorld.State != GameState.Playing && GameApp.GetInstance().GetGameMode().IsVSMode())
            return;
        GameApp.GetInstance().GetGameWorld().PlayerPickUpLoot((int)this.m_sequenceID, this.m_playerID);
    }
}
