/// <summary>
/// Carries a time sync reply with a one-byte ID, a server time and a send timestamp. These go to
/// the TimeManager, or to a robot's own time manager with zero as the send time.
/// </summary>
class TimeSynchronizeResponse : Response
{
    public short id;
    public int time;
    public long timeAtSend;

    public TimeSynchronizeResponse()
        : base() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        id = buffer.ReadByte();
        time = buffer.ReadInt();
        timeAtSend = buffer.ReadLong();
    }

    public override void ProcessLogic() 
	{
        TimeManager.GetInstance().Synchronize(time, (int)id, timeAtSend);
	}

    public override void ProcessRobotLogic(UIRobot robot) {
        robot.timeMgr.Synchronize(time, (int)id, 0);
    }
}
