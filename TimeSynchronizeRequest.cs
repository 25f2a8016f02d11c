/*
 * Time sync packet: a caller-chosen id byte, then a long time value, nine bytes with the id first.
 */
using UnityEngine;

public class TimeSynchronizeRequest : Request
{
    private byte mId;
    private long mTime;
    public TimeSynchronizeRequest(byte id, long mTime)
        : base()
    {
        requestID = (short)OnlinePacketID.C_TIME_SYNCHORIZE;
        mId = id;
        this.mTime = mTime;
    }

    public override BytesBuffer GetBody()
    {
        BytesBuffer buffer = new BytesBuffer(sizeof(byte) + sizeof(long));
        buffer.AddByte(mId);
        buffer.AddLong(mTime);
        return buffer;
    }
}
