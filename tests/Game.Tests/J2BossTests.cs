using UnityEngine;
using Xunit;

public class J2BossTests
{
    [Fact]
    public void BossAttacksDealTheDamageAndTypeOfTheirBossRowInTheDataTable()
    {
        EngineLoop.Reset();
        GameDataManager data = GameDataManager.GetInstance();
        GameDataTable damages = data.GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.BOSS_DAMAGE);
        GameDataTable types = data.GetGameDataTable(DataFileName.ENEMY_LIST, DataSheetName.BOSS_DAMAGE_TYPE);

        CreatureMeleeAttackSkill fireBall = new CreatureMeleeAttackSkill();
        fireBall.SetDamageInfo(CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.BIG_FIRE_BALL);
        Assert.Equal(damages.GetInt(3, 5), fireBall.Damage);
        Assert.Equal(types.GetString(3, 5), fireBall.PlayerDamageType.ToString());

        CreatureMeleeAttackSkill snowBall = new CreatureMeleeAttackSkill();
        snowBall.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.SMALL_SNOW_BALL_DAMAGE_TYPE);
        Assert.Equal(damages.GetInt(2, 3), snowBall.Damage);
        Assert.Equal(types.GetString(2, 3), snowBall.PlayerDamageType.ToString());

        int bigSnowBall = (int)FrostStoneParameter.DamageParameterIndex.BIG_SNOW_BALL_DAMAGE;
        Assert.Equal(damages.GetInt(2, 4), FrostStoneParameter.GetInstance().GetDamage(bigSnowBall));
        Assert.Equal(damages.GetInt(1, 3), DeadEyeParameter.GetInstance().GetDamage((int)DeadEyeParameter.DamageParameterIndex.X_RAY_DAMAGE));
    }

    [Fact]
    public void ACerberliskIsBornAttacksIsHurtRagesAndDiesAndItsBossMissionEnds()
    {
        GameWorld world = J2EnemyTests.NewBattle();
        LocalPlayer player = world.GetLocalPlayer();
        player.SetPosition(Vector3.zero);
        MissionBoss mission = new MissionBoss();
        EnemyBoss boss = GameWorld.SpawnBoss(EnemyType.CERBERLISK, 0, new Vector3(0, 0, 6));
        mission.GetBossList().Add(boss);
        boss.SetState(Cerberlisk.CERBERLISK_INIT_STATE, true);

        J2EnemyTests.RunUntil(() => boss.GetState() == Enemy.IDLE_STATE);
        float idleStart = Time.time;
        J2EnemyTests.RunUntil(() => boss.GetState() == Cerberlisk.CERBERLISK_MELEE_ATTACK_STATE01
            || boss.GetState() == Cerberlisk.CERBERLISK_MELEE_ATTACK_STATE02 || boss.GetState() == Cerberlisk.CERBERLISK_THREE_ATTACK_PRE_STATE);
        Assert.True(Time.time - idleStart >= CerberliskParameter.IDLE_TIME[0]);
        Assert.Same(player, boss.GetCurrentTarget());

        boss.OnHit(new DamageProperty(player, (int)(boss.MaxHp * 0.3f)));
        Assert.Same(Enemy.GOTHIT_STATE, boss.GetState());
        J2EnemyTests.RunUntil(() => boss.GetState() != Enemy.GOTHIT_STATE);
        Assert.Equal(EnemyBoss.MindState.NORMAL, boss.GetMindState());

        boss.OnHit(new DamageProperty(player, (int)(boss.MaxHp * 0.3f)));
        J2EnemyTests.RunUntil(() => boss.GetState() == EnemyBoss.BOSS_RAGE_STATE);
        Assert.Equal(EnemyBoss.MindState.RAGE1, boss.GetMindState());

        boss.OnHit(new DamageProperty(player, boss.Hp));
        J2EnemyTests.RunUntil(() => boss.GetState() == Enemy.DEAD_STATE, 2);
        Assert.Equal(EMissionProcess.NORMAL, mission.CheckIfComplete());
        J2EnemyTests.RunUntil(() => boss.IsDead);
        Assert.Equal(EMissionProcess.SUCCESS, mission.CheckIfComplete());
    }

    [Fact]
    public void BossesOnConditionStatesAndOnAnimationsGoFromBornToIdleToAnAttackAndBack()
    {
        EnemyType[] types = { EnemyType.FROST_STONE, EnemyType.SLASHER };
        foreach (EnemyType type in types)
        {
            GameWorld world = J2EnemyTests.NewBattle();
            world.GetLocalPlayer().SetPosition(Vector3.zero);
            EnemyBoss boss = GameWorld.SpawnBoss(type, 0, new Vector3(0, 0, 6));
            boss.SetState(type == EnemyType.FROST_STONE ? FrostStone.FROST_STONE_BORN_STATE : EnemyBoss.BOSS_INIT_STATE, true);

            J2EnemyTests.RunUntil(() => boss.GetState() == Enemy.IDLE_STATE, 60);
            J2EnemyTests.RunUntil(() => boss.GetState() != Enemy.IDLE_STATE);
            Assert.True(type != EnemyType.FROST_STONE || boss.GetState() == FrostStone.FROST_STONE_MELEE_ATTACK_STATE01 || boss.GetState() == FrostStone.FROST_STONE_MELEE_ATTACK_STATE02);
            J2EnemyTests.RunUntil(() => boss.GetState() == Enemy.IDLE_STATE, 60);
        }
    }
}
