/*
 * First melee swing of the frost-stone boss. Start plays the attack clip at its tuned speed with a
 * second overlay clip, resets the attack and plays its sound. Update checks collider hits every
 * frame until the clip ends and idle resumes. End stops the overlay clip so it does not carry into
 * the next state.
 */
using UnityEngine;

/// <summary>
/// 雪人的近战攻击。
/// </summary>
public class PlayerFrostStoneMeleeAttack1 : PlayerBossState
{
    public PlayerFrostStoneMeleeAttack1() : base()
    { }

    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.PlayAnimation(AnimationString.BOSS_ATTACK03, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.BOSS_ATTACK03].speed = FrostStoneParameter.FROST_STONE_PLAYER_BOSS_ANIMATION_SPEED[0];
        player.PlaySecondAnimation("attack03point");

        player.ResetAttack(player.FrostStoneSkill.MeleeAttackSkill1);
        player.PlaySound(AudioName.FROSTSTONE_ATTACK01);
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        player.CheckColliderHit(player.FrostStoneSkill.MeleeAttackSkill1);

        StartIdleWhenAnimFinish(player);
    }

    public override void End(GameUnit gameUnit)
    {
        gameUnit.StopSecondAnimation();
    }

    public override void ChangeInnerState(Player player, int innerState)
    { }
}
