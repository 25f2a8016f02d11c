/*
 * Sends a room time sync packet whose body is a single id byte chosen by the caller.
 */
using UnityEngine;

public class RoomTimeSynchronizeRequest : Request
{
    private byte mId;
    public RoomTimeSynchronizeRequest(byte id)
        : base()
    {
        requestID = (short) OnlinePacketID.C_ROOM_TIME_SYNCHRONIZE;
        mId = id;
    }

    public override BytesBuffer GetBody()
    {
        BytesBuffer buffer = new BytesBuffer(1);
        buffer.AddByte(mId);
        return buffer;
    }
}
