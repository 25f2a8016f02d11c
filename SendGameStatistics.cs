/// <summary>
/// Reads two integer player ids in order into private fields; ProcessLogic leaves them unused and
/// changes nothing.
/// </summary>
public class SendGameStatistics : Response
{
    private int maxDamagePlayerId;
    private int maxBeHitDamagePlayerId;
    public override void ReadData(byte[] data)
    {
        var buffer = new BytesBuffer(data);
        maxDamagePlayerId = buffer.ReadInt();
        maxBeHitDamagePlayerId = buffer.ReadInt();
    }
    public override void ProcessLogic()
    {
    }
}
