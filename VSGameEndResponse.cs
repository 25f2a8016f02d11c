/*
 * Ends a versus match on the client. ReadData takes a winner ID and the experience for a win.
 * ProcessLogic stops the VS clock and then marks the local player and every remote player as
 * winner or loser. The ID is compared with the team in team modes and with the seat ID otherwise,
 * while GIANT_BETRAYAL makes everyone a winner.
 */
using System.Collections.Generic;

class VSGameEndResponse : Response
{
    protected byte id;
    protected int winExp;

    public VSGameEndResponse() : base () {
    }

    public override void ReadData(byte[] data) 
	{
		BytesBuffer buffer = new BytesBuffer(data); 

        id = buffer.ReadByte();
        winExp = buffer.ReadInt();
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
	    // The clock stops before results are applied, and only when both the world and the local
	    // player exist.
	    Lobby.GetInstance().GetVSClock().StopAtEnd();
        
        List<RemotePlayer> listRPlayer = world.GetRemotePlayers();
        UserStateHUD.InfoBoxHUD Ibox = UserStateHUD.GetInstance().InfoBox;
	    // In GIANT_BETRAYAL the winner ID is ignored and no statistics are recorded; only OnWin is
	    // called on each player.
	    if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.GIANT_BETRAYAL) {
            player.OnWin();
            foreach (RemotePlayer rPlayer in listRPlayer) {
		        if(rPlayer != null)
                    rPlayer.OnWin();
	        }
	    } else if (GameApp.GetInstance().GetGameMode().IsTeamMode() && GameApp.GetInstance().GetGameMode().ModePlay != Mode.GIANT_BETRAYAL) {
	        // The Team enum is compared numerically with the ID. With ID 1, a local player on team
	        // 1 gains winExp and sees it, while any other team records a loss with no experience.
	        if ((int)player.Team == id) {
                player.VSStatistics.MakeWin(winExp);
                player.VSStatistics.ShowPrivateInfo(Ibox, PlayerVSStatistics.EExpType.WIN, winExp);
	            player.OnWin();
            } else {
                player.VSStatistics.MakeLose();
                player.VSStatistics.ShowPrivateInfo(Ibox, PlayerVSStatistics.EExpType.LOSE);
                player.OnLose();
            }
	        foreach (RemotePlayer rPlayer in listRPlayer) {
		        if (rPlayer != null) {
		            if ((int)rPlayer.Team == id) {
                        rPlayer.OnWin();
                    } else {
                        rPlayer.OnLose();
                    }
                }
	        }
	    } else {
	        // Free-for-all: only the player whose seat ID equals the ID wins, and everyone else
	        // loses.
	        if (player.GetSeatID() == id) {
                player.VSStatistics.MakeWin(winExp);
                player.VSStatistics.ShowPrivateInfo(Ibox, PlayerVSStatistics.EExpType.WIN, winExp);
	            player.OnWin();
            } else {
                player.VSStatistics.MakeLose();
                player.VSStatistics.ShowPrivateInfo(Ibox, PlayerVSStatistics.EExpType.LOSE);
                player.OnLose();
            }
	        foreach (RemotePlayer rPlayer in listRPlayer) {
		        if (rPlayer != null) {
		            if (rPlayer.GetSeatID() == id) {
                        rPlayer.OnWin();
                    }
                    else {
                        rPlayer.OnLose();
                    }
                }
	        }
	    }
	}
}
