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
}
