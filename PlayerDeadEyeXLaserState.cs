/*
 * Dead-eye X laser for a boss player. It sets the clip speed and hands the laser to a
 * DeadEyeXLaserComponent, started with an extra true argument. It returns to idle when the clip
 * finishes; unlike the shoulder laser, it does not cap rotation.
 */
using UnityEngine;

/// <summary>
/// 眼男的X光线.
/// </summary>
public class PlayerDeadEyeXLaserState : PlayerBossState
{
    private DeadEyeXLaserComponent component = new DeadEyeXLaserComponent();

    public PlayerDeadEyeXLaserState() : base()
    { }

    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.PlayAnimation(AnimationString.DEAD_EYE_X_RAY, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.DEAD_EYE_X_RAY].speed = DeadEyeParameter.DEAD_EYE_PLAYER_BOSS_ANIMATION_SPEED[1];

        component.Start(gameUnit, this, true);
    }

    public override void Update(GameUnit gameUnit)
    {
        component.Update(gameUnit, this);

        StartIdleWhenAnimFinish(gameUnit as Player);
    }

    public override void End(GameUnit gameUnit)
    {
        component.End(gameUnit, this);
    }
}
