/*
 * Second melee swing of the frost-stone boss. Start plays the clip at its tuned speed, resets the
 * attack for MeleeAttackSkill2 and plays its sound. Update checks collider hits every frame and
 * returns to idle when the clip finishes. Unlike the first swing, there is no overlay clip for End
 * to stop.
 */
using UnityEngine;

/// <summary>
/// 雪人的近战攻击2。
/// </summary>
public class PlayerFrostStoneMeleeAttack2 : PlayerBossState
{
    public PlayerFrostStoneMeleeAttack2() : base()
    { }

    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.PlayAnimation(AnimationString.BOSS_ATTACK02, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.BOSS_ATTACK02].speed = FrostStoneParameter.FROST_STONE_PLAYER_BOSS_ANIMATION_SPEED[1];

        player.ResetAttack(player.FrostStoneSkill.MeleeAttackSkill2);
        player.PlaySound(AudioName.FROSTSTONE_ATTACK02);
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.CheckColliderHit(player.FrostStoneSkill.MeleeAttackSkill2);

        StartIdleWhenAnimFinish(player);
    }

    public override void End(GameUnit gameUnit)
    { }

    public override void ChangeInnerState(Player player, int innerState)
    { }
}
