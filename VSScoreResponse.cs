/// <summary>
/// Updates the scoreboard from a score message. ReadData takes a one-byte ID and a score. In team
/// modes, ProcessLogic stores the score under that team index; in free-for-all modes it records the
/// ID and score as the top seat's.
/// </summary>
class VSScoreResponse : Response
{
    protected byte id;
    protected int score;

    public VSScoreResponse() : base () {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 
        id = buffer.ReadByte();
        score = buffer.ReadInt();
	}

    public override void ProcessLogic() 
	{
        GameWorld world = GameApp.GetInstance().GetGameWorld();
        if (world == null) {
			return;
		}
        Player player = world.GetLocalPlayer();
        int channelId = Lobby.GetInstance().GetChannelID();
        if (player == null) {
			return;
		}
        
	    if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_TDM || 
                GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_CTF_TDM || 
                    GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_KOTH ||
                        GameApp.GetInstance().GetGameMode().ModePlay == Mode.Domination) {
	        // The ID indexes TeamScores directly, so it must be a valid team index.
	        world.BattleInfo.TeamScores[id] = score;
	    } else if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_FFA || GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_CTF_FFA) {
	        world.BattleInfo.TopScore.seatID = id;
	        world.BattleInfo.TopScore.score = score;
	    }
	}
}
