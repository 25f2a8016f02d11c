/*
 * Drives online co-op boss play against a local game server that each test starts and stops
 * itself. The first test logs in through GameApp, creates and starts a boss room, clears the first
 * level's three enemies, kills the boss on the next level, and checks the boss cash on the result
 * page and the cash saved after Continue. The second test seats a non-master client next to a
 * separate master connection. It then checks that boss states, target changes and hits sent by the
 * master reach the client's bosses. It also checks that boss hp follows the player count, and how
 * requests behave once the client is master.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossCoopTests
{
    [Fact]
    public void WinningACoopBossRoomPaysTheBossesLootCashFromTheOnlineBossSheetOnTheResultPage()
    {
        int port = GameServerLink.StartServer();
        // NewSave clears the MissionManager singleton, so Init must run after it and before the
        // mission is started.
        CampaignTests.NewSave();
        MissionManager.GetInstance().Init();
        UserState user = GameApp.GetInstance().GetUserState();
        // Baseline for the final cash sum, read before any reward can be paid.
        int cash = user.GetCash();
        GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.MultiPlayer_Internet;
        NetworkManager network = GameServerLogin.OnlineThroughGameApp(port, 1302, "Dave");
        network.SendRequest(new CreateRoomRequest((byte)Mode.Boss, 1, 0, 0, EDifficultMode.NORMAL));
        // Pump drives the connection until the predicate holds; a room id above zero means the
        // server has answered the create request.
        GameServerLink.Pump(network, () => Lobby.GetInstance().GetCurrentRoomID() > 0);
        network.SendRequest(new StartGameRequest());
        GameServerLink.Pump(network, () => Lobby.GetInstance().CurrentRoom.started);
        // The room's first level is Level1_6, and play starts only once its world exists and holds
        // the three enemies cleared below.
        EnemyTests.RunUntil(() => Application.loadedLevelName == "Level1_6" && GameApp.GetInstance().GetGameWorld() != null && GameApp.GetInstance().GetGameWorld().GetEnemies().Count == 3, 900, 1);
        LocalPlayer player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        // The enemies are copied to a list first, so the loop does not enumerate the live
        // collection while the kills change it.
        foreach (Enemy enemy in GameApp.GetInstance().GetGameWorld().GetEnemies().Values.Cast<Enemy>().ToList())
        {
            DamageProperty shot = player.GetWeapon().CreateDamageProperty();
            // Damage equal to the enemy's current Hp makes each single hit lethal.
            shot.damage = enemy.Hp;
            enemy.HitEnemy(player, shot);
        }
        // Clearing the three enemies moves play to Level1_7, where the only enemy is the boss.
        EnemyTests.RunUntil(() => Application.loadedLevelName == "Level1_7" && GameApp.GetInstance().GetGameWorld().GetEnemies().Count == 1, 900, 1);
        GameWorld world = GameApp.GetInstance().GetGameWorld();
        Enemy boss = world.GetEnemyByID("E_" + Global.ENEMY_SPAWN_ID_OFFSET[5]);

        DamageProperty bossShot = player.GetWeapon().CreateDamageProperty();
        bossShot.damage = boss.Hp;
        boss.HitEnemy(player, bossShot);
        // A non-empty Gold label is the sign that the result page has been filled in.
        EnemyTests.RunUntil(() => CoopResultPageUI.mInstance != null && CoopResultPageUI.mInstance.Gold.text != "", 900, 1);
        // The expected boss cash is read straight from the ONLINE_BOSS_BONUS sheet, the same
        // source the result page must use.
        int bossCash = GameDataManager.GetInstance().GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.ONLINE_BOSS_BONUS).GetInt(0, 9);
        Assert.Equal(bossCash.ToString(), CoopResultPageUI.mInstance.PlayersObj.GetComponentInChildren<CoopPlayerResultScript>().BossCash.text);
        CoopResultPageUI.mInstance.OnButtonClick(CoopResultPageUI.mInstance.ContinueButton);
        // Continue commits the rewards: the expected total is the starting cash plus the boss cash
        // and the player's monster, pickup and bonus cash.
        Assert.Equal(cash + bossCash + player.GetMonsterCash() + player.GetPickupCash() + player.GetBonusCash(), user.GetCash());
        // Both the client network and the server are shut down so later tests can start their own.
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }

    [Fact]
    public void ASecondClientsCoopBossesTakeTheStatesAndHitsTheMasterSends()
    {
        int port = GameServerLink.StartServer();
        NetworkManager master = null;
        // The delegate runs during battle setup, so the room and the seats exist before the world
        // is built.
        GameWorld world = EnemyTests.NewBattle(delegate
        {
            // The master connects without GameApp, so the GameApp network belongs only to the
            // second client.
            master = GameServerLogin.Online(port, 1, "Alice");
            master.SendRequest(new CreateRoomRequest((byte)Mode.Boss, 3, 0, 0, EDifficultMode.NORMAL));
            GameServerLink.Pump(master, () => Lobby.GetInstance().GetCurrentRoomID() > 0);
            short room = Lobby.GetInstance().GetCurrentRoomID();
            NetworkManager second = GameServerLogin.OnlineThroughGameApp(port, 2, "Bob");
            second.SendRequest(new JoinRoomRequest(room, 0, 0));
            GameServerLink.Pump(second, () => GameServerLink.Seated(Lobby.GetInstance().GetChannelID()));
            // With the flag off, this process acts as the non-master side, whose bosses follow the
            // master's requests.
            Lobby.GetInstance().IsMasterPlayer = false;
            GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.MultiPlayer_Internet;
            GameApp.GetInstance().GetUserState().Boss1Type = EnemyType.CERBERLISK;
            GameApp.GetInstance().GetUserState().Boss2Type = EnemyType.FROST_STONE;
        });
        // A GameObject carrying the boss spawn point tag is provided before LevelStart runs.
        new GameObject("BossSpawnPoint1").tag = TagName.BOSS_SPAWN_POINT;
        MissionBoss mission = new MissionBoss();
        mission.LevelStart();
        // Indices 0 and 1 are taken as the two bosses chosen through Boss1Type and Boss2Type
        // above.
        EnemyBoss cerberlisk = mission.GetBossList()[0];
        EnemyBoss frostStone = mission.GetBossList()[1];

        // The frost stone's melee state id sent on the wire is read from its own mStateSwitchDic
        // rather than from EEnemyStateID.
        byte meleeAttack = frostStone.mStateSwitchDic[FrostStone.FROST_STONE_MELEE_ATTACK_STATE01].ID;
        master.SendRequest(new EnemyStateRequest(frostStone.EnemyID, meleeAttack, new Vector3(0, 0, 12)));
        // The target is retargeted to this client's channel before the catching state, and the
        // assertion below expects the local player as the target.
        master.SendRequest(new EnemyChangeTargetRequest(cerberlisk.EnemyID, Lobby.GetInstance().GetChannelID(), new Vector3(0, 0, 20)));
        master.SendRequest(new EnemyStateRequest(cerberlisk.EnemyID, (byte)EEnemyStateID.CATCHING, new Vector3(0, 0, 20)));
        EnemyTests.RunUntil(() => cerberlisk.GetState() == Enemy.CATCHING_STATE, 2000, 10);
        Assert.Same(world.GetLocalPlayer(), cerberlisk.GetCurrentTarget());
        Assert.Same(FrostStone.FROST_STONE_MELEE_ATTACK_STATE01, frostStone.GetState());
        // The frost stone must also move toward the z of 12 carried by its state request.
        EnemyTests.RunUntil(() => frostStone.GetPosition().z > 11.9f, 60);

        EnemyBoss slasher = GameWorld.SpawnBoss(EnemyType.SLASHER, 1, new Vector3(0, 0, 20));
        master.SendRequest(new EnemyStateRequest(slasher.EnemyID, slasher.GetID(EEnemyStateID.SLASHER_RANGE01), new Vector3(0, 0, 20)));
        EnemyTests.RunUntil(() => slasher.GetState() == Slasher.SLASHER_RANGE01_STATE, 2000, 10);
        world.PlayerCountForBoss = 1;
        // The first slasher was spawned while the room held two players, and the second after
        // PlayerCountForBoss was forced to one, so the expected MaxHp ratio is 2.
        Assert.Equal(2 * GameWorld.SpawnBoss(EnemyType.SLASHER, 3, new Vector3(0, 0, 30)).MaxHp, slasher.MaxHp);

        // Once this client is master, the stun request below still applies, while the frost
        // stone's armor request must leave its state unchanged.
        Lobby.GetInstance().IsMasterPlayer = true;
        master.SendRequest(new EnemyStateRequest(frostStone.EnemyID, frostStone.mStateSwitchDic[FrostStone.FROST_STONE_ARMOR_UP_STATE].ID, Vector3.zero));
        master.SendRequest(new EnemyStateRequest(cerberlisk.EnemyID, (byte)EEnemyStateID.STUN, new Vector3(0, 0, 20)));
        EnemyState frostState = frostStone.GetState();
        GameServerLink.Pump(GameApp.GetInstance().GetNetworkManager(), () => cerberlisk.GetState() == Enemy.STUN_STATE);
        Assert.Same(frostState, frostStone.GetState());

        int hp = cerberlisk.Hp;
        // A hit request for 100 must lower the boss's hp by exactly 100, not just by some amount.
        master.SendRequest(new EnemyOnHitRequest(cerberlisk.EnemyID, 100, 0, false, 0));
        GameServerLink.Pump(GameApp.GetInstance().GetNetworkManager(), () => cerberlisk.Hp < hp);
        Assert.Equal(hp - 100, cerberlisk.Hp);

        // The GameApp network and the separate master connection are both closed before the server
        // stops.
        GameApp.GetInstance().DestoryNetWork();
        master.CloseConnection();
        GameServer.Stop();
    }
}
