/*
 * Runs room and versus match cases against a local game server with two clients. One is a bare
 * network link that creates the room and becomes its master. The other is, in most tests, logged
 * in through GameApp so that its game world plays the match. The room tests check joining, refusal
 * of a missing room and master handover. VersusBattle sets up a started match for the rest, which
 * cover respawning and the result page, kill credit and first blood, the free-for-all top score,
 * movement sync, and damage to remote players from a shot and a fireball. Lobby is one shared
 * instance, so the tests switch its channel id and room to see one client's view.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RoomTests
{
    [Fact]
    public void ASecondClientJoinsAVSRoomAndEachSeesTheOther()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice = GameServerLogin.Online(port, 1201, "Alice");
        // The channel id is read right after each login, before the next login changes what the
        // shared lobby holds.
        int aliceChannel = Lobby.GetInstance().GetChannelID();
        // The 20 passed here is what WinValue has to report to the joining client.
        alice.SendRequest(new CreateRoomRequest((byte)Mode.VS_TDM, 2, 1, 20, EDifficultMode.NORMAL));
        // Pumping the creating link until its channel is seated means the room exists, so its id
        // can then be read.
        GameServerLink.Pump(alice, () => GameServerLink.Seated(aliceChannel));
        short roomID = Lobby.GetInstance().GetCurrentRoomID();

        NetworkManager bob = GameServerLogin.Online(port, 1202, "Bob");
        int bobChannel = Lobby.GetInstance().GetChannelID();
        bob.SendRequest(new JoinRoomRequest(roomID, 0, 0));
        GameServerLink.Pump(bob, () => GameServerLink.Seated(bobChannel));

        Assert.True(GameServerLink.Seated(aliceChannel));
        // These asserts read the shared lobby as the joining client left it: the same room id, the
        // creator's channel as master, and the room's mode and win value.
        Assert.Equal(roomID, Lobby.GetInstance().GetCurrentRoomID());
        Assert.Equal(aliceChannel, Lobby.GetInstance().MasterChannelID);
        Assert.False(Lobby.GetInstance().IsMasterPlayer);
        Assert.Equal(Mode.VS_TDM, GameApp.GetInstance().GetGameMode().ModePlay);
        Assert.Equal(20, Lobby.GetInstance().WinValue);

        // Switching the lobby to the creator's channel and clearing the room lets the next pumped
        // update rebuild it from the creator's side, where IsMasterPlayer has to be true.
        Lobby.GetInstance().SetChannelID(aliceChannel);
        Lobby.GetInstance().CurrentRoom = null;
        GameServerLink.Pump(alice, () => GameServerLink.Seated(bobChannel));
        Assert.True(Lobby.GetInstance().IsMasterPlayer);
        alice.CloseConnection();
        bob.CloseConnection();
        GameServer.Stop();
    }

    [Fact]
    public void JoiningARoomThatIsNotThereIsRefused()
    {
        int port = GameServerLink.StartServer();
        NetworkManager bob = GameServerLogin.Online(port, 1203, "Bob");
        // The room list request follows the join, and the wait below stops when its reply shows up
        // as a new list object.
        List<RoomData> before = Lobby.GetInstance().RoomList;

        bob.SendRequest(new JoinRoomRequest(77, 0, 0));
        bob.SendRequest(new GetRoomListRequest(1, 0));
        GameServerLink.Pump(bob, () => Lobby.GetInstance().RoomList != before);

        // A refused join leaves no current room and the room id at -1.
        Assert.Null(Lobby.GetInstance().CurrentRoom);
        Assert.Equal(-1, Lobby.GetInstance().GetCurrentRoomID());
        bob.CloseConnection();
        GameServer.Stop();
    }

    [Fact]
    public void WhenTheMasterLeavesTheOtherPlayerBecomesMaster()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice = GameServerLogin.Online(port, 1204, "Alice");
        int aliceChannel = Lobby.GetInstance().GetChannelID();
        alice.SendRequest(new CreateRoomRequest((byte)Mode.VS_FFA, 1, 1, 10, EDifficultMode.NORMAL));
        GameServerLink.Pump(alice, () => GameServerLink.Seated(aliceChannel));
        short roomID = Lobby.GetInstance().GetCurrentRoomID();
        NetworkManager bob = GameServerLogin.Online(port, 1205, "Bob");
        int bobChannel = Lobby.GetInstance().GetChannelID();
        bob.SendRequest(new JoinRoomRequest(roomID, 0, 0));
        GameServerLink.Pump(bob, () => GameServerLink.Seated(bobChannel));

        // After the master leaves, the remaining client is expected to be told that it is now
        // master.
        alice.SendRequest(new LeaveRoomRequest());
        GameServerLink.Pump(bob, () => !GameServerLink.Seated(aliceChannel));

        Assert.True(Lobby.GetInstance().IsMasterPlayer);
        Assert.Equal(bobChannel, Lobby.GetInstance().MasterChannelID);
        alice.CloseConnection();
        bob.CloseConnection();
        GameServer.Stop();
    }

    // Alice (a bare link, the room's master) and Bob (this game) in a started VS match, on the start's level.
    internal static GameWorld VersusBattle(int port, out NetworkManager alice, Mode mode = Mode.VS_TDM)
    {
        // The room is created, joined and started inside the delegate passed to NewBattle. The
        // master link is captured there and handed back through the out parameter.
        NetworkManager master = null;
        GameWorld world = EnemyTests.NewBattle(delegate
        {
            // The master is a bare link; only the second login goes through GameApp, so the game
            // world plays as that client.
            master = GameServerLogin.Online(port, 1208, "Alice");
            master.SendRequest(new CreateRoomRequest((byte)mode, 2, 2, 5, EDifficultMode.NORMAL));
            GameServerLink.Pump(master, () => GameServerLink.Seated(Lobby.GetInstance().GetChannelID()));
            short roomID = Lobby.GetInstance().GetCurrentRoomID();
            NetworkManager bob = GameServerLogin.OnlineThroughGameApp(port, 1209, "Bob");
            bob.SendRequest(new JoinRoomRequest(roomID, 0, 0));
            GameServerLink.Pump(bob, () => GameServerLink.Seated(Lobby.GetInstance().GetChannelID()));
            master.SendRequest(new StartGameRequest());
            // The network type and level name are set before the start is pumped in; the first
            // versus test expects the level to be VSLevel2.
            GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.MultiPlayer_Internet;
            GameApp.GetInstance().GetUserState().InitLevelName();
            GameServerLink.Pump(bob, () => Lobby.GetInstance().CurrentRoom.started);
            EngineLoop.Frame();
            SceneBuilder.MakeHill();
        });
        alice = master;
        return world;
    }

    [Fact]
    public void AStartedVersusRoomLoadsItsMapAKilledPlayerIsRebornAndTheMatchEndsOnThePVPResultPage()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice;
        GameWorld world = VersusBattle(port, out alice);
        LocalPlayer bobPlayer = world.GetLocalPlayer();
        Assert.Equal("VSLevel2", GameWorld.NextLevel);
        Assert.Equal("Alice", world.GetRemotePlayers()[0].GetName());

        // A 100-point hit from the master's link has to leave the local player at 900 HP.
        alice.SendRequest(new PlayerHitPlayerRequest(bobPlayer.GetChannelID(), AttackerType.PLAYER, 1, 100, 0));
        EnemyTests.RunUntil(() => bobPlayer.Hp < bobPlayer.MaxHp, 600, 5);
        Assert.Equal(900, bobPlayer.Hp);
        // Two respawn points, at x = 0 and x = 10, are placed before the kill; the rebirth below
        // is expected to land at x = 10.
        for (int i = 0; i < 2; i++) new GameObject("Point" + i) { tag = TagName.RESPAWN }.transform.position = new Vector3(i * 10, 0, 0);
        // Setting the second record's first weapon to 3 lets the rebirth with loadout 2 show that
        // it takes that record's gun.
        GameApp.GetInstance().GetUserState().GetOnlinePlayer().GetOnlineCustomizeById(2).mWeaponIdArray[0] = 3;
        // A further 900 takes HP to 0 and puts the player in the wait-for-rebirth state with 6
        // seconds left.
        alice.SendRequest(new PlayerHitPlayerRequest(bobPlayer.GetChannelID(), AttackerType.PLAYER, 1, 900, 0));
        EnemyTests.RunUntil(() => bobPlayer.State == Player.WAIT_VS_REBIRTH_STATE, 600, 5);
        Assert.Equal(0, bobPlayer.Hp);
        Assert.Equal(6, bobPlayer.GetVSRebirthRemainingTime());

        bobPlayer.SendOnlineRebirthRequest(2);

        Assert.Equal(3, bobPlayer.GetWeapon().GunID);
        Assert.Equal(new Vector3(10, 0, 0), bobPlayer.GetPosition());
        Assert.Equal(bobPlayer.MaxHp, bobPlayer.Hp);
        // InitRank before the end lets both result rows be checked against rank level 1.
        GameApp.GetInstance().GetUserState().InitRank();
        alice.SendRequest(new VSGameEndRequest());
        EnemyTests.RunUntil(() => PVPResultPageUI.mInstance != null, 600, 5);

        Assert.Equal(GameState.GameOverUILose, world.State);
        // The first nonzero entry of expList, read as an EExpType, has to be LOSE.
        Assert.Equal(PlayerVSStatistics.EExpType.LOSE, (PlayerVSStatistics.EExpType)System.Array.FindIndex(bobPlayer.VSStatistics.expList, e => e > 0));
        Assert.NotNull(UserStateHUD.GetInstance().InfoBox.PopInfo());
        EngineLoop.Frame();
        PlayerScoreScript[] rows = PVPResultPageUI.mInstance.RankPage.GetComponentsInChildren<PlayerScoreScript>();
        Assert.Equal(2, rows.Length);
        Assert.All(rows, row => Assert.Equal(Rank.GetRankLevelString(1), row.RankLevel.text));
        alice.CloseConnection();
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }

    [Fact]
    public void AKillIsCreditedToItsKillerOnEveryClientTheMatchsFirstWithFirstBlood()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice;
        GameWorld world = VersusBattle(port, out alice);
        LocalPlayer bobPlayer = world.GetLocalPlayer();
        RemotePlayer alicePlayer = world.GetRemotePlayers()[0];

        // The game's own link kills the remote player first, so that kill is the match's first and
        // takes first blood. The master's return kill comes second and gets no first blood.
        GameApp.GetInstance().GetNetworkManager().SendRequest(new PlayerHitPlayerRequest(alicePlayer.GetChannelID(), AttackerType.PLAYER, 1, 1000, 0));
        EnemyTests.RunUntil(() => bobPlayer.VSStatistics.Kills == 1, 600, 5);
        alice.SendRequest(new PlayerHitPlayerRequest(bobPlayer.GetChannelID(), AttackerType.PLAYER, 1, 1000, 0));
        EnemyTests.RunUntil(() => alicePlayer.VSStatistics.Kills == 1, 600, 5);

        // Both scores equal SCORE_PER_KILL, so first blood adds nothing to Score.
        Assert.Equal(PlayerVSStatistics.SCORE_PER_KILL, bobPlayer.VSStatistics.Score);
        Assert.Equal(PlayerVSStatistics.SCORE_PER_KILL, alicePlayer.VSStatistics.Score);
        Assert.Equal(1, bobPlayer.VSStatistics.statisticsCountsList[(int)PlayerVSStatistics.EExpType.FIRST_BLOOD]);
        Assert.Equal(0, alicePlayer.VSStatistics.statisticsCountsList[(int)PlayerVSStatistics.EExpType.FIRST_BLOOD]);
        Assert.Equal(1, alicePlayer.VSStatistics.Death);
        alice.CloseConnection();
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }

    [Fact]
    public void InFreeForAllTheTopScoreStaysWithTheSeatThatScoredMostWhenAnotherScoresLast()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice;
        GameWorld world = VersusBattle(port, out alice, Mode.VS_FFA);
        LocalPlayer bobPlayer = world.GetLocalPlayer();
        RemotePlayer alicePlayer = world.GetRemotePlayers()[0];

        // The local player kills twice, each time waiting for the remote player to be reborn so it
        // can die again. The remote player then kills once and is the last to score.
        for (int kills = 1; kills <= 2; kills++)
        {
            GameApp.GetInstance().GetNetworkManager().SendRequest(new PlayerHitPlayerRequest(alicePlayer.GetChannelID(), AttackerType.PLAYER, 1, 1000, 0));
            EnemyTests.RunUntil(() => bobPlayer.VSStatistics.Kills == kills, 600, 5);
            alice.SendRequest(new PlayerRebirthRequest());
            EnemyTests.RunUntil(() => alicePlayer.Hp > 0, 600, 5);
        }
        alice.SendRequest(new PlayerHitPlayerRequest(bobPlayer.GetChannelID(), AttackerType.PLAYER, 1, 1000, 0));
        EnemyTests.RunUntil(() => alicePlayer.VSStatistics.Kills == 1, 600, 5);

        // TopScore has to stay with the local seat at 2, even though the other seat, at 1, scored
        // last.
        Assert.Equal(bobPlayer.GetSeatID(), world.BattleInfo.TopScore.seatID);
        Assert.Equal(2, world.BattleInfo.TopScore.score);
        alice.CloseConnection();
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }

    [Fact]
    public void ALocalPlayersMoveReachesItsCopyOnTheOtherClient()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice;
        GameWorld world = VersusBattle(port, out alice);
        NetworkManager bob = GameApp.GetInstance().GetNetworkManager();
        LocalPlayer player = world.GetLocalPlayer();
        RemotePlayer copy = world.GetRemotePlayers()[0];
        player.SendOnlineRebirthRequest(2);
        // The local player's sends go out on Alice's link, as her own client would send her moves.
        typeof(GameApp).GetField("mNetworkManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GameApp.GetInstance(), alice);

        // Holding Forward for 10 frames moves the local player. The wait then needs the remote
        // copy to come within 0.15 units of it.
        Input.SetButton("Forward", true);
        EngineLoop.Frames(10);
        Input.SetButton("Forward", false);
        EnemyTests.RunUntil(() => Vector3.Distance(copy.GetTransform().position, player.GetTransform().position) < 0.15f, 600, 5);

        Assert.NotEqual(Vector3.zero, player.GetTransform().position);
        bob.CloseConnection();
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }

    [Fact]
    public void ARemotePlayerBossIsHitByTheLocalPlayersShotThroughTheServer()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice;
        GameWorld world = VersusBattle(port, out alice);
        RemotePlayer boss = world.GetRemotePlayers()[0];
        // The remote player is reborn first so that it is in play when the shot arrives.
        alice.SendRequest(new PlayerRebirthRequest());
        EnemyTests.RunUntil(() => boss.InPlayingState(), 600, 5);
        // With a boss avatar and a position 5 units ahead, it lies on the ray cast from (0, 1, 0)
        // along forward.
        boss.RefreshAvatar(EnemyType.SLASHER);
        boss.SetPosition(new Vector3(0, 0, 5));

        ((BulletRay)BulletScript.CreateBullet(BulletType.Ray, world.GetLocalPlayer())).ShootDetect(new DamageProperty(world.GetLocalPlayer(), 100),
            new List<Ray> { new Ray(new Vector3(0, 1, 0), Vector3.forward) }, 0, null, 50, 0);
        // The 100-damage ray from the local player has to reach the boss through the server and
        // leave it at 900.
        EnemyTests.RunUntil(() => boss.Hp < boss.MaxHp, 600, 5);

        Assert.Equal(900, boss.Hp);
        alice.CloseConnection();
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }

    [Fact]
    public void ARemotePlayerInTheBlastOfTheLocalPlayerBossesFireballIsHurtThroughTheServer()
    {
        int port = GameServerLink.StartServer();
        NetworkManager alice;
        GameWorld world = VersusBattle(port, out alice, Mode.GIANT_BETRAYAL);
        RemotePlayer target = world.GetRemotePlayers()[0];
        EnemyTests.RunUntil(() => target.InPlayingState(), 600, 5);
        world.GetLocalPlayer().RefreshAvatar(EnemyType.CERBERLISK);
        target.SetPosition(new Vector3(0, 0, 5));

        // The fireball is built by hand 1 unit above the target, with the big fireball damage
        // entry and radius and the local player as attacker. Reset is called only after all of
        // these are set.
        CerberliskBigFireBallScript fireball = new GameObject("B4_bigfireball").AddComponent<CerberliskBigFireBallScript>();
        fireball.transform.position = new Vector3(0, 1, 5);
        fireball.SetDamageInfo(CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.BIG_FIRE_BALL);
        fireball.ExplodeRadius = CerberliskParameter.BIG_FIRE_BALL_EXPLODE_RADIUS;
        fireball.Attacker = world.GetLocalPlayer();
        fireball.Reset();
        EngineLoop.Frames(10);
        // After 10 frames the trigger is fired by message with the target's collider, and the
        // target has to lose exactly the fireball's Damage.
        fireball.SendMessage("OnTriggerEnter", target.GetObject().collider);
        EnemyTests.RunUntil(() => target.Hp < target.MaxHp, 600, 5);

        Assert.Equal(target.MaxHp - fireball.Damage, target.Hp);
        alice.CloseConnection();
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }
}
