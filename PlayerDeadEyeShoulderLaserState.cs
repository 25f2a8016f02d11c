/*
 * Dead-eye shoulder laser skill for a boss player. It plays the clip at a tuned speed and hands
 * Start, Update and End to a DeadEyeShoulderLaserComponent that carries out the skill. Update also
 * returns to idle when the clip ends and caps the turning speed.
 */
using UnityEngine;

/// <summary>
/// 眼男的双手光线。
/// </summary>
public class PlayerDeadEyeShoulderLaserState : PlayerBossState
{
    private DeadEyeShoulderLaserComponent component = new DeadEyeShoulderLaserComponent();

    public PlayerDeadEyeShoulderLaserState() : base()
    { }

    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.PlayAnimation(AnimationString.DEAD_EYE_SHOULDER_RAY, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.DEAD_EYE_SHOULDER_RAY].speed = DeadEyeParameter.DEAD_EYE_PLAYER_BOSS_ANIMATION_SPEED[3];

        component.Start(gameUnit, this);
    }

    public override void Update(GameUnit gameUnit)
    {
        component.Update(gameUnit, this);

        StartIdleWhenAnimFinish(gameUnit as Player);

        RestrictRotationSpeed(gameUnit as Player, DeadEyeParameter.PLAYER_BOSS_SHOULDER_RAY_ROTATE_SPEED);
    }

    public override void End(GameUnit gameUnit)
    {
        component.End(gameUnit, this);
    }
}
