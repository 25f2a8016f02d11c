/*
 * Reads a one-byte ID from the server and passes it to the time manager's synchronize call, with
 * zeros for the other arguments.
 */
using UnityEngine;

class RoomTimeSynchronizeResponse : Response {
    public short id;
    public int time;

    public RoomTimeSynchronizeResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        id = buffer.ReadByte();
    }

    public override void ProcessLogic() {
        TimeManager.GetInstance().Synchronize(0, id, 0);
    }

}
