/*
 * Tests enemy targeting and attack damage in a level world built by NewBattle, which clears the
 * engine loop, the GameApp and GlobalData singletons and the save folder, then runs MainScript for
 * two frames. The world each test gets has its enemy spawner switched off, so only the enemies a
 * test spawns exist. RunUntil steps frames until a condition holds and fails the test if it never
 * does. The damage test checks skills and fields against the enemy-list table row of each type, so
 * changing the table moves both sides together.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    // A level's world as MainScript runs it, on a fresh save, single player, with the spawner switched off.
    public static GameWorld NewBattle(Action online = null)
    {
        EngineLoop.Reset();
        // A new temp folder per call gives every battle an empty save, so no progress leaks
        // between tests.
        EngineLoop.Settings["persistentDataPath"] = Path.Combine(Path.GetTempPath(), "j2e-" + Guid.NewGuid().ToString("N"));
        // Nulling the private singleton fields forces the next GetInstance to build fresh objects
        // that read the new data path.
        typeof(GameApp).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GlobalData).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Lobby.GetInstance().IsMasterPlayer = false;
        GameApp.GetInstance().GetUserState().Init();
        // The hook runs after the user state exists but before MainScript starts, so a caller can
        // set up online state that the level then sees.
        if (online != null)
        {
            online();
        }
        MainScript main = new GameObject("MainScript").AddComponent<MainScript>();
        EngineLoop.Frame();
        main.Init();
        EngineLoop.Frame();
        // Set after MainScript's frames, so the level's own start-up cannot turn spawning back on.
        GameWorld.sCanSpawnEnemy = false;
        return GameApp.GetInstance().GetGameWorld();
    }

    public static void RunUntil(Func<bool> done, int frames = 600, int sleep = 0)
    {
        // The loop stops early once done holds; the final assert catches the case where all frames
        // ran without it.
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineLoop.Frame();
            System.Threading.Thread.Sleep(sleep);
        }
        Assert.True(done());
    }

    [Fact]
    public void AnEnemyChasesTheNearestPlayerOrPartnerAndABossOnlyPlayers()
    {
        GameWorld world = NewBattle();
        LocalPlayer player = world.GetLocalPlayer();
        player.SetPosition(Vector3.zero);
        // The stalker stands 30 units from the player and the partner robot 26, so the partner is
        // the nearer target.
        Enemy stalker = world.SpawnEnemy(EnemyType.STALKER, 1, new Vector3(0, 0, 30), false, false, 1, 0);
        Robot partner = world.CreateRobot(ERobotType.XIAOHUOBAN, new Vector3(0, 0, 26), Quaternion.identity);

        RunUntil(() => stalker.GetCurrentTarget() != null);
        Assert.Same(partner, stalker.GetCurrentTarget());

        // With the partner dead, the player is the only target left.
        partner.OnDead();
        RunUntil(() => stalker.GetCurrentTarget() == player);

        EnemyBoss boss = GameWorld.SpawnBoss(EnemyType.CERBERLISK, 0, new Vector3(0, 0, 40));
        world.CreateRobot(ERobotType.XIAOHUOBAN, new Vector3(0, 0, 38), Quaternion.identity);
        // Forcing the idle state makes the boss pick a target now; the robot at 38 is nearer than
        // the player at 0, yet the boss must still choose the player.
        boss.SetState(Enemy.IDLE_STATE, true);
        RunUntil(() => boss.GetCurrentTarget() != null);
        Assert.Same(player, boss.GetCurrentTarget());
    }

    [Fact]
    public void EnemyAttacksDealTheirRowsDamageAndTypeScaledByDifficulty()
    {
        GameWorld world = NewBattle();
        GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.ENEMY_OVERALL);
        int attack1 = (int)Enemy.EParamName.ATTACK1;
        int type = (int)Enemy.EParamName.DamageType;

        Stalker stalker = (Stalker)world.SpawnEnemy(EnemyType.STALKER, 1, new Vector3(0, 0, 30), false, false, 1, 0);
        Assert.Equal(table.GetInt((int)EnemyType.STALKER, attack1), stalker.MeleeAttackSkill.Damage);
        Assert.Equal(table.GetString((int)EnemyType.STALKER, type), stalker.MeleeAttackSkill.PlayerDamageType.ToString());
        Assert.Equal(table.GetInt((int)EnemyType.STALKER, attack1 + 1), stalker.JumpAttackSkill.Damage);

        Stalker harder = (Stalker)world.SpawnEnemy(EnemyType.STALKER, 2, new Vector3(0, 0, 30), false, false, 1, 2);
        // Difficulty level 2 is expected to apply 1.10 and 1.11 in turn, truncated: a row value of
        // 100 gives (int)(100 × 1.10 × 1.11) = 122.
        Assert.Equal((int)(table.GetInt((int)EnemyType.STALKER, attack1) * 1.10f * 1.11f), harder.MeleeAttackSkill.Damage);

        Enemy tank = world.SpawnEnemy(EnemyType.TANK, 3, new Vector3(0, 0, 30), false, false, 1, 0);
        Assert.Equal(table.GetString((int)EnemyType.TANK, type), tank.GetPlayerDamageType().ToString());
        Assert.Equal(table.GetInt((int)EnemyType.TANK, attack1), tank.attackDamage);

        LocalPlayer player = world.GetLocalPlayer();
        // The player stands one unit from the boss, close enough for touch damage once the boss's
        // init state runs.
        player.SetPosition(new Vector3(0, 0, 41));
        EnemyBoss boss = GameWorld.SpawnBoss(EnemyType.CERBERLISK, 0, new Vector3(0, 0, 40));
        boss.SetState(Cerberlisk.CERBERLISK_INIT_STATE, true);
        int hp = player.Hp;
        RunUntil(() => player.Hp < hp, 90);
        // One touch hit must cost exactly the boss parameter's TOUCH damage.
        Assert.Equal(CerberliskParameter.GetInstance().GetDamage((int)CerberliskParameter.EDamageType.TOUCH), hp - player.Hp);
    }
}
