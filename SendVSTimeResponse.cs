/// <summary>
/// Converts an integer count of hundredths, so 6000 becomes 60, and sets it on the versus clock
/// taken from the lobby rather than the game world.
/// </summary>
internal class SendVSTimeResponse : Response
{
	public float time;
	public override  void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.time = (float)bytesBuffer.ReadInt() * 1f / 100f;
	}
	public override  void ProcessLogic()
	{
		VSClock vSClock = Lobby.GetInstance().GetVSClock();
		vSClock.SetCurrentTime(this.time);
	}
}
