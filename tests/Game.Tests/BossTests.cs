/*
 * Checks single-player boss behaviour with no server involved. One test compares boss skill damage
 * and damage types with the BOSS_DAMAGE and BOSS_DAMAGE_TYPE sheets. Another runs a Cerberlisk
 * with a MissionBoss through birth, idle, attack, hit, rage and death. A third cycles a frost
 * stone and a slasher from birth through idle to an attack and back. The last plays the pre-boss
 * campaign level into the boss level until both levels are marked won. EnemyTests.RunUntil
 * advances frames until each expected state appears.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
    [Fact]
    public void BossAttacksDealTheDamageAndTypeOfTheirBossRowInTheDataTable()
    {
        // The engine loop is reset before the data tables are read, so no earlier test's state
        // carries over.
        EngineLoop.Reset();
        GameDataManager data = GameDataManager.GetInstance();
        GameDataTable damages = data.GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.BOSS_DAMAGE);
        GameDataTable types = data.GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.BOSS_DAMAGE_TYPE);

        CreatureMeleeAttackSkill fireBall = new CreatureMeleeAttackSkill();
        // The damage and its type are checked at the same row and column of the two sheets, so a
        // skill must take both from one table position.
        fireBall.SetDamageInfo(CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.BIG_FIRE_BALL);
        Assert.Equal(damages.GetInt(3, 5), fireBall.Damage);
        Assert.Equal(types.GetString(3, 5), fireBall.PlayerDamageType.ToString());

        CreatureMeleeAttackSkill snowBall = new CreatureMeleeAttackSkill();
        snowBall.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.SMALL_SNOW_BALL_DAMAGE_TYPE);
        Assert.Equal(damages.GetInt(2, 3), snowBall.Damage);
        Assert.Equal(types.GetString(2, 3), snowBall.PlayerDamageType.ToString());

        int bigSnowBall = (int)FrostStoneParameter.DamageParameterIndex.BIG_SNOW_BALL_DAMAGE;
        // GetDamage is also checked directly by index, without going through a skill.
        Assert.Equal(damages.GetInt(2, 4), FrostStoneParameter.GetInstance().GetDamage(bigSnowBall));
        Assert.Equal(damages.GetInt(1, 3), DeadEyeParameter.GetInstance().GetDamage((int)DeadEyeParameter.DamageParameterIndex.X_RAY_DAMAGE));
    }

    [Fact]
    public void ACerberliskIsBornAttacksIsHurtRagesAndDiesAndItsBossMissionEnds()
    {
        GameWorld world = EnemyTests.NewBattle();
        LocalPlayer player = world.GetLocalPlayer();
        // The player sits at the origin and the boss 6 units away along z, close enough for it to
        // target and attack the player.
        player.SetPosition(Vector3.zero);
        MissionBoss mission = new MissionBoss();
        EnemyBoss boss = GameWorld.SpawnBoss(EnemyType.CERBERLISK, 0, new Vector3(0, 0, 6));
        mission.GetBossList().Add(boss);
        boss.SetState(Cerberlisk.CERBERLISK_INIT_STATE, true);

        EnemyTests.RunUntil(() => boss.GetState() == Enemy.IDLE_STATE);
        // The moment idle begins is recorded so the time spent idle can be checked against
        // IDLE_TIME[0].
        float idleStart = Time.time;
        // Any of the three opening attack states counts as leaving idle for an attack.
        EnemyTests.RunUntil(() => boss.GetState() == Cerberlisk.CERBERLISK_MELEE_ATTACK_STATE01
            || boss.GetState() == Cerberlisk.CERBERLISK_MELEE_ATTACK_STATE02 || boss.GetState() == Cerberlisk.CERBERLISK_THREE_ATTACK_PRE_STATE);
        Assert.True(Time.time - idleStart >= CerberliskParameter.IDLE_TIME[0]);
        Assert.Same(player, boss.GetCurrentTarget());

        // Each hit takes 30% of MaxHp. With MaxHp 1000, the first hit leaves 700 and the mind
        // state stays NORMAL; the second leaves 400 and must trigger rage, so the rage threshold
        // lies between those two fractions.
        boss.OnHit(new DamageProperty(player, (int)(boss.MaxHp * 0.3f)));
        Assert.Same(Enemy.GOTHIT_STATE, boss.GetState());
        EnemyTests.RunUntil(() => boss.GetState() != Enemy.GOTHIT_STATE);
        Assert.Equal(EnemyBoss.MindState.NORMAL, boss.GetMindState());

        boss.OnHit(new DamageProperty(player, (int)(boss.MaxHp * 0.3f)));
        EnemyTests.RunUntil(() => boss.GetState() == EnemyBoss.BOSS_RAGE_STATE);
        Assert.Equal(EnemyBoss.MindState.RAGE1, boss.GetMindState());

        // Damage equal to the remaining Hp kills the boss.
        boss.OnHit(new DamageProperty(player, boss.Hp));
        EnemyTests.RunUntil(() => boss.GetState() == Enemy.DEAD_STATE, 2);
        // The mission is not complete when the dead state begins, only once IsDead is true after
        // the death has played out.
        Assert.Equal(EMissionProcess.NORMAL, mission.CheckIfComplete());
        EnemyTests.RunUntil(() => boss.IsDead);
        Assert.Equal(EMissionProcess.SUCCESS, mission.CheckIfComplete());
    }

    [Fact]
    public void BossesOnConditionStatesAndOnAnimationsGoFromBornToIdleToAnAttackAndBack()
    {
        EnemyType[] types = { EnemyType.FROST_STONE, EnemyType.SLASHER };
        // Each type gets its own fresh battle, so the two bosses never share a world.
        foreach (EnemyType type in types)
        {
            GameWorld world = EnemyTests.NewBattle();
            world.GetLocalPlayer().SetPosition(Vector3.zero);
            EnemyBoss boss = GameWorld.SpawnBoss(type, 0, new Vector3(0, 0, 6));
            // The frost stone has its own born state, while the slasher starts from the generic
            // BOSS_INIT_STATE.
            boss.SetState(type == EnemyType.FROST_STONE ? FrostStone.FROST_STONE_BORN_STATE : EnemyBoss.BOSS_INIT_STATE, true);

            EnemyTests.RunUntil(() => boss.GetState() == Enemy.IDLE_STATE, 60);
            EnemyTests.RunUntil(() => boss.GetState() != Enemy.IDLE_STATE);
            // The specific attack check applies only to the frost stone; for the slasher, any
            // state other than idle passes.
            Assert.True(type != EnemyType.FROST_STONE || boss.GetState() == FrostStone.FROST_STONE_MELEE_ATTACK_STATE01 || boss.GetState() == FrostStone.FROST_STONE_MELEE_ATTACK_STATE02);
            // After the attack, the boss must return to idle within the frame limit.
            EnemyTests.RunUntil(() => boss.GetState() == Enemy.IDLE_STATE, 60);
        }
    }

    [Fact]
    public void APreBossLevelsKillTargetTakesThePlayerToTheBossLevelWhoseBossDeathWinsBoth()
    {
        CampaignTests.NewSave();
        MissionManager.GetInstance().Init();
        GameObject page = new GameObject("MissionSelectUI");
        page.SetActive(false);
        MissionSelectUIScript select = page.AddComponent<MissionSelectUIScript>();
        select.m_SeletecedMapID = 0;
        // BOSS_SUB_STAGE_ID is the pre-boss level, and winning it should lead on to the boss
        // level.
        select.m_SeletecedLevelID = Global.BOSS_SUB_STAGE_ID;
        select.OKClicked();
        EnemyTests.RunUntil(() => GameApp.GetInstance().GetGameWorld() != null && GameApp.GetInstance().GetGameWorld().GetEnemies().Count == 3);
        LocalPlayer player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        foreach (Enemy enemy in GameApp.GetInstance().GetGameWorld().GetEnemies().Values.Cast<Enemy>().ToList())
        {
            enemy.OnHit(new DamageProperty(player, enemy.Hp));
        }
        // After its three enemies die, the game must load Level1_7 with the boss as its single
        // enemy.
        EnemyTests.RunUntil(() => Application.loadedLevelName == "Level1_7" && GameApp.GetInstance().GetGameWorld().GetEnemies().Count == 1, 900);

        GameWorld world = GameApp.GetInstance().GetGameWorld();
        // The same LocalPlayer object must carry over across the level change.
        Assert.Same(player, world.GetLocalPlayer());
        Enemy boss = world.GetEnemyByID("E_" + Global.ENEMY_SPAWN_ID_OFFSET[5]);
        Assert.Equal(EnemyType.SLASHER, boss.EnemyType);
        // The boss must stand exactly at the tagged boss spawn point.
        Assert.Equal(GameObject.FindGameObjectWithTag(TagName.BOSS_SPAWN_POINT).transform.position, boss.GetPosition());
        EnemyTests.RunUntil(() => boss.GetState() == Enemy.IDLE_STATE, 120);

        boss.OnHit(new DamageProperty(player, boss.Hp));
        EnemyTests.RunUntil(() => player.State == Player.WIN_STATE, 900);
        // Both the pre-boss and the final boss sub stage must be recorded as won by the single
        // boss kill.
        Assert.True(GameApp.GetInstance().GetUserState().GetMissionStatus(0, Global.BOSS_SUB_STAGE_ID, 0, EDifficultMode.NORMAL));
        Assert.True(GameApp.GetInstance().GetUserState().GetMissionStatus(0, Global.BOSS_FINAL_SUB_STAGE_ID, 0, EDifficultMode.NORMAL));
    }
}
