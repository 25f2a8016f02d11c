/// <summary>
/// Applies a server-reported hit: ReadData reads a player ID and the new HP, and ProcessLogic
/// passes that HP to UnderAttackSetHP on the local player when the ID equals the lobby channel ID,
/// or else on the matching remote player if one is found.
/// </summary>
internal class PlayerOnHitResponse : Response
{
	protected int playerID;
	protected int m_hp;
	public PlayerOnHitResponse() : base()
	{
	}
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.playerID = bytesBuffer.ReadInt();
		this.m_hp = bytesBuffer.ReadInt();
	}
	public override void ProcessLogic()
	{
		Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		int channelID = Lobby.GetInstance().GetChannelID();
		if (this.playerID == channelID)
		{
			localPlayer.UnderAttackSetHP(this.m_hp);
		}
		else
		{
			RemotePlayer remotePlayerByUserID = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(this.playerID);
			if (remotePlayerByUserID != null)
			{
				remotePlayerByUserID.UnderAttackSetHP(this.m_hp);
			}
		}
	}
}
