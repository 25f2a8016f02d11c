using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class J24PointModeTests
{
    [Fact]
    public void ADominationPointTakenByTheLocalPlayersTeamScoresForItOnTheClientAndWinsTheMatch()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice;
        GameWorld world = J12RoomTests.VersusBattle(port, out alice, Mode.Domination);
        DominationModeLogic logic = (DominationModeLogic)world.VsBattleLogic;
        LocalPlayer bob = world.GetLocalPlayer();
        J2EnemyTests.RunUntil(() => logic.isTimeRun, 600, 5);
        bob.SendOnlineRebirthRequest(2);
        PointScript point = logic.GetPoint(0);
        bob.SetPosition(point.transform.position);
        J2EnemyTests.RunUntil(() => bob.InEnemyPoint, 600, 5);
        Thread.Sleep(200);

        alice.SendRequest(new ChangePointControllerRequest(0, (byte)TeamName.Red, new Dictionary<int, PointScript.EPlayerCacthPointState>()));
        J2EnemyTests.RunUntil(() => !point.isNeutral && logic.GetScore((byte)TeamName.Red) >= 10, 600, 5);

        Assert.Equal(TeamName.Red, point.GetController());
        Assert.Equal(0, logic.GetScore((byte)TeamName.Blue));
        Thread.Sleep(1000);
        alice.SendRequest(new VSGameEndRequest());
        J2EnemyTests.RunUntil(() => PVPResultPageUI.mInstance != null, 600, 5);
        Assert.Equal(GameState.GameOverUIWin, world.State);
        Assert.NotNull(UserStateHUD.GetInstance().InfoBox.PopInfo());
        alice.CloseConnection();
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }
}
