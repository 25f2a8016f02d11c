/*
 * Performs a melee swing. Start plays the main and secondary attack animations, resets and counts
 * the skill and faces the target. Update checks collider hits each frame and stops turning once
 * IsAnimationTriggered(0.4f) reports true, and End stops the secondary animation.
 */
using UnityEngine;

public class FrostStoneMeleeAttackState1 : EnemyState
{
    public FrostStoneMeleeAttackState1()
    {
    }
    public override void Start(Enemy enemy)
    {
        FrostStone boss = enemy as FrostStone;
        boss.PlayAnimation(AnimationString.BOSS_ATTACK03, WrapMode.ClampForever);
        boss.PlaySecondAnimation("attack03point");
        boss.ResetAttack(boss.mSkill.MeleeAttackSkill1);
        boss.LookAtTargetHorizontal();
        boss.MeleeAttackHasUsedNum++;
        boss.PlaySound(AudioName.FROSTSTONE_ATTACK01);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        FrostStone boss = (FrostStone)enemy;
        boss.CheckColliderHit(boss.mSkill.MeleeAttackSkill1);

        if (boss.IsAnimationTriggered(0.4f))
        {
            boss.SetCanTurn(false);
        }
    }

    public override void End(Enemy enemy)
    {
        FrostStone boss = (FrostStone)enemy;
        boss.StopSecondAnimation();
    }

}
