/*
 * Plays a domination match against a local server. The game's client stands on point 0, and the
 * master's bare link reports that red took the point, with the local player now in it and the
 * remote player in it earlier. The test then checks the point owner, each player's capture and
 * assist credit and score, and red's lead. Last, it checks that ending the match gives the win
 * result.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class PointModeTests
{
    [Fact]
    public void ADominationPointTakenByTheLocalPlayersTeamScoresForItCreditsItsTakersOnTheClientAndWinsTheMatch()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice;
        GameWorld world = RoomTests.VersusBattle(port, out alice, Mode.Domination);
        DominationModeLogic logic = (DominationModeLogic)world.VsBattleLogic;
        LocalPlayer bob = world.GetLocalPlayer();
        RemotePlayer alicePlayer = world.GetRemotePlayers()[0];
        // Waits for the match clock to start, respawns with loadout 2, then stands on the point
        // until the player counts as inside it.
        EnemyTests.RunUntil(() => logic.isTimeRun, 600, 5);
        bob.SendOnlineRebirthRequest(2);
        PointScript point = logic.GetPoint(0);
        bob.SetPosition(point.transform.position);
        EnemyTests.RunUntil(() => bob.InEnemyPoint, 600, 5);
        Thread.Sleep(200);

        // The asserts below expect NOW_IN to earn the taker a capture and HAD_IN to earn an
        // assist, each worth SCORE_PER_OCCUPY.
        Dictionary<int, PointScript.EPlayerCacthPointState> members = new Dictionary<int, PointScript.EPlayerCacthPointState>();
        members[bob.GetChannelID()] = PointScript.EPlayerCacthPointState.NOW_IN;
        members[alicePlayer.GetChannelID()] = PointScript.EPlayerCacthPointState.HAD_IN;
        alice.SendRequest(new ChangePointControllerRequest(0, (byte)TeamName.Red, members));
        EnemyTests.RunUntil(() => !point.isNeutral && logic.GetScore((byte)TeamName.Red) >= 10, 600, 5);

        Assert.Equal(TeamName.Red, point.GetController());
        Assert.Equal(new[] { 1, 0, PlayerVSStatistics.SCORE_PER_OCCUPY }, new[] { bob.VSStatistics.ControlPoint, bob.VSStatistics.ControlPointAssist, bob.VSStatistics.Score });
        Assert.Equal(new[] { 0, 1, PlayerVSStatistics.SCORE_PER_OCCUPY }, new[] { alicePlayer.VSStatistics.ControlPoint, alicePlayer.VSStatistics.ControlPointAssist, alicePlayer.VSStatistics.Score });
        Assert.Equal(0, logic.GetScore((byte)TeamName.Blue));
        Thread.Sleep(1000);
        alice.SendRequest(new VSGameEndRequest());
        EnemyTests.RunUntil(() => PVPResultPageUI.mInstance != null, 600, 5);
        Assert.Equal(GameState.GameOverUIWin, world.State);
        Assert.NotNull(UserStateHUD.GetInstance().InfoBox.PopInfo());
        alice.CloseConnection();
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }
}
