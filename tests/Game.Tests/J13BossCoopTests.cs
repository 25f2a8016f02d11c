using UnityEngine;
using Xunit;

public class J13BossCoopTests
{
    [Fact]
    public void ASecondClientsCoopBossesTakeTheStatesAndHitsTheMasterSends()
    {
        int port = GameServerLink.StartServer();
        NetworkManager master = null;
        GameWorld world = J2EnemyTests.NewBattle(delegate
        {
            master = GameServerLogin.Online(port, 1, "Alice");
            master.SendRequest(new CreateRoomRequest((byte)Mode.Boss, 3, 0, 0, EDifficultMode.NORMAL));
            GameServerLink.Pump(master, () => Lobby.GetInstance().GetCurrentRoomID() > 0);
            short room = Lobby.GetInstance().GetCurrentRoomID();
            NetworkManager second = GameServerLogin.OnlineThroughGameApp(port, 2, "Bob");
            second.SendRequest(new JoinRoomRequest(room, 0, 0));
            GameServerLink.Pump(second, () => GameServerLink.Seated(Lobby.GetInstance().GetChannelID()));
            Lobby.GetInstance().IsMasterPlayer = false;
            GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.MultiPlayer_Internet;
            GameApp.GetInstance().GetUserState().Boss1Type = EnemyType.CERBERLISK;
            GameApp.GetInstance().GetUserState().Boss2Type = EnemyType.FROST_STONE;
        });
        new GameObject("BossSpawnPoint1").tag = TagName.BOSS_SPAWN_POINT;
        MissionBoss mission = new MissionBoss();
        mission.LevelStart();
        EnemyBoss cerberlisk = mission.GetBossList()[0];
        EnemyBoss frostStone = mission.GetBossList()[1];

        byte meleeAttack = frostStone.mStateSwitchDic[FrostStone.FROST_STONE_MELEE_ATTACK_STATE01].ID;
        master.SendRequest(new EnemyStateRequest(frostStone.EnemyID, meleeAttack, new Vector3(0, 0, 12)));
        master.SendRequest(new EnemyChangeTargetRequest(cerberlisk.EnemyID, Lobby.GetInstance().GetChannelID(), new Vector3(0, 0, 20)));
        master.SendRequest(new EnemyStateRequest(cerberlisk.EnemyID, (byte)EEnemyStateID.CATCHING, new Vector3(0, 0, 20)));
        J2EnemyTests.RunUntil(() => cerberlisk.GetState() == Enemy.CATCHING_STATE, 2000, 10);
        Assert.Same(world.GetLocalPlayer(), cerberlisk.GetCurrentTarget());
        Assert.Same(FrostStone.FROST_STONE_MELEE_ATTACK_STATE01, frostStone.GetState());
        J2EnemyTests.RunUntil(() => frostStone.GetPosition().z > 11.9f, 60);

        EnemyBoss slasher = GameWorld.SpawnBoss(EnemyType.SLASHER, 1, new Vector3(0, 0, 20));
        master.SendRequest(new EnemyStateRequest(slasher.EnemyID, slasher.GetID(EEnemyStateID.SLASHER_RANGE01), new Vector3(0, 0, 20)));
        J2EnemyTests.RunUntil(() => slasher.GetState() == Slasher.SLASHER_RANGE01_STATE, 2000, 10);

        Lobby.GetInstance().IsMasterPlayer = true;
        master.SendRequest(new EnemyStateRequest(frostStone.EnemyID, frostStone.mStateSwitchDic[FrostStone.FROST_STONE_ARMOR_UP_STATE].ID, Vector3.zero));
        master.SendRequest(new EnemyStateRequest(cerberlisk.EnemyID, (byte)EEnemyStateID.STUN, new Vector3(0, 0, 20)));
        EnemyState frostState = frostStone.GetState();
        GameServerLink.Pump(GameApp.GetInstance().GetNetworkManager(), () => cerberlisk.GetState() == Enemy.STUN_STATE);
        Assert.Same(frostState, frostStone.GetState());

        int hp = cerberlisk.Hp;
        master.SendRequest(new EnemyOnHitRequest(cerberlisk.EnemyID, 100, 0, false, 0));
        GameServerLink.Pump(GameApp.GetInstance().GetNetworkManager(), () => cerberlisk.Hp < hp);
        Assert.Equal(hp - 100, cerberlisk.Hp);

        GameApp.GetInstance().DestoryNetWork();
        master.CloseConnection();
        GameServer.Stop();
    }
}
