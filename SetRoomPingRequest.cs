/*
 * Reports a ping for a room: the room id first, then the ping, two shorts making four bytes.
 */
using UnityEngine;

public class SetRoomPingRequest : Request
{
    private short mRoomId;
    private short mPing;
    public SetRoomPingRequest(short roomId, short ping)
        : base()
    {
        requestID = (short)OnlinePacketID.C_SET_ROOM_PING;

        mRoomId = roomId;
        mPing = ping;
    }

    public override BytesBuffer GetBody()
    {
        BytesBuffer buffer = new BytesBuffer(4);
        buffer.AddShort(mRoomId);
        buffer.AddShort(mPing);
        return buffer;
    }
}
