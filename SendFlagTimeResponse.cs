/// <summary>
/// Converts an integer count of hundredths to a float, so 12345 becomes 123.45, and sets it on the
/// world's flag clock; nothing happens if the world or clock is missing.
/// </summary>
internal class SendFlagTimeResponse : Response
{
	public float time;
	public override  void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.time = (float)bytesBuffer.ReadInt() * 1f / 100f;
	}
	public override  void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			return;
		}
		VSClock flagClock = gameWorld.FlagClock;
		if (flagClock != null)
		{
			flagClock.SetCurrentTime(this.time);
		}
	}
}
