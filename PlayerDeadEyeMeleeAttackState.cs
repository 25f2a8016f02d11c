/*
 * Runs a boss melee swing. Start plays BOSS_ATTACK01 at speed index 0 and resets the melee attack.
 * It also spawns a swing effect and a smoke effect and parents both to the boss so they follow it.
 * Update checks collider hits each frame and hands off to idle when the clip finishes.
 */
using UnityEngine;

public class PlayerDeadEyeMeleeAttackState : PlayerBossState
{
    public override void Start(GameUnit gameUnit)
    {
        Player player = (Player)gameUnit;
        player.PlayAnimation(AnimationString.BOSS_ATTACK01, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.BOSS_ATTACK01].speed = DeadEyeParameter.DEAD_EYE_PLAYER_BOSS_ANIMATION_SPEED[0];

        player.ResetAttack(player.DeadEyeSkill.MeleeAttackSkill);

        var fire = Pool.sAllocate("SW2_Effect/B2_Attack01_Swing", player.GetPosition(), player.GetTransform().forward);
        fire.transform.parent = player.GetTransform();
        // TransformDirection turns the local offset into world space, so the smoke appears 9 units
        // ahead of the boss and 0.7 to its left whichever way it faces.
        fire = Pool.sAllocate("SW2_Effect/B2_Attack01_smoke", player.GetPosition() + player.GetTransform().TransformDirection(new Vector3(-0.7f, 0, 9)));
        fire.transform.parent = player.GetTransform();
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = (Player)gameUnit;
        player.CheckColliderHit(player.DeadEyeSkill.MeleeAttackSkill);
        StartIdleWhenAnimFinish(player);
    }
}
