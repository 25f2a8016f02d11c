/*
 * Reads a byte count followed by that many pairs of byte id and integer exp into a dictionary that
 * ProcessLogic leaves unused.
 */
using System.Collections.Generic;
public class SendPlayerVsStatisticsResponse : Response
{
    private Dictionary<byte, int> expInfoList = new Dictionary<byte, int>();
    public override void ReadData(byte[] data)
    {
        var buffer = new BytesBuffer(data);
        var exp_count = buffer.ReadByte();
        for (int i = 0; i < exp_count; i++)
        {
            byte id = buffer.ReadByte();
            int exp = buffer.ReadInt();
            // A repeated id, within one packet or from a second ReadData on this instance, makes
            // Add throw.
            expInfoList.Add(id, exp);
        }
    }
    public override void ProcessLogic()
    {
       
    }
}
