/*
 * Runs a single boss melee swing. Start plays BOSS_ATTACK01 at speed index 0 and resets the first
 * melee attack. Each Update checks collider hits for that attack, hands off to idle when the clip
 * finishes and plays the swing sound at the 0.2 trigger. End and ChangeInnerState do nothing, so
 * this state keeps no per-unit data and has no phases to sync.
 */
using UnityEngine;

public class PlayerCerberliskMeleeAttack1 : PlayerBossState
{
    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.PlayAnimation(AnimationString.BOSS_ATTACK01, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.BOSS_ATTACK01].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[0];

        player.ResetAttack(player.CerberliskSkill.MeleeAttackSkill1);
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.CheckColliderHit(player.CerberliskSkill.MeleeAttackSkill1);

        StartIdleWhenAnimFinish(player);

        if (player.IsAnimationTriggered(0.2f))
        {
            player.PlaySound(AudioName.CERBERLISK_ATTACK01);
        }
    }
    public override void End(GameUnit gameUnit)
    {
    }

    public override void ChangeInnerState(Player player, int innerState)
    {
    }
}
