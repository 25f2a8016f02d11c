/*
 * Leaves the room: type 0 alone, or type 1 followed by a channel id when built with one.
 */
using UnityEngine;

public class LeaveRoomRequest : Request
{
    private byte mType;
    private int mChannelId;

    public LeaveRoomRequest()
    {
        requestID = (short)OnlinePacketID.C_LEAVE_ROOM;
        mType = 0;
    }

    public LeaveRoomRequest(int channelId)
    {
        requestID = (short)OnlinePacketID.C_LEAVE_ROOM;
        mChannelId = channelId;
        mType = 1;
    }

    public override BytesBuffer GetBody()
    {
        BytesBuffer buffer = null;
        if (mType == 0)
        {
            buffer = new BytesBuffer(1);
            buffer.AddByte(mType);
        }
        else if (mType == 1)
        {
            // One type byte plus a four-byte int makes five bytes. mType is only ever 0 or 1, so a
            // buffer is always returned.
            buffer = new BytesBuffer(sizeof(byte) + sizeof(int));
            buffer.AddByte(mType);
            buffer.AddInt(mChannelId);
        }
        return buffer;
    }
}
