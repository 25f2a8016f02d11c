/*
 * Runs the second boss melee swing the same way as the first, with BOSS_ATTACK02 at speed index 1
 * and MeleeAttackSkill2. The sound plays once in Start rather than at a trigger time. Update only
 * checks collider hits and hands off to idle when the clip ends.
 */
using UnityEngine;

public class PlayerCerberliskMeleeAttack2 : PlayerBossState
{
    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.PlayAnimation(AnimationString.BOSS_ATTACK02, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.BOSS_ATTACK02].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[1];

        player.ResetAttack(player.CerberliskSkill.MeleeAttackSkill2);
        player.PlaySound(AudioName.CERBERLISK_ATTACK02);
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.CheckColliderHit(player.CerberliskSkill.MeleeAttackSkill2);
        StartIdleWhenAnimFinish(player);

    }

    public override void End(GameUnit gameUnit)
    {
    }
    public override void ChangeInnerState(Player player, int innerState)
    {
    }
}
