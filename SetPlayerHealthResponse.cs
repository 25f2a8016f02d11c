/// <summary>
/// Reads a player id, then an integer health, and writes it straight to that player's Hp; a missing
/// world or an unknown id leaves everything unchanged.
/// </summary>
internal class SetPlayerHealthResponse : Response
{
	protected int m_PlayerID;
	protected int m_Hp;
	public override  void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.m_PlayerID = bytesBuffer.ReadInt();
		this.m_Hp = bytesBuffer.ReadInt();
	}
	public override  void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			return;
		}
		Player playerByUserID = gameWorld.GetPlayerByUserID(this.m_PlayerID);
		if (playerByUserID != null)
		{
			playerByUserID.Hp = this.m_Hp;
		}
	}
}
