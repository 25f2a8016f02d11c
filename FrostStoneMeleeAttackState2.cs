/*
 * Performs the second melee swing. Start plays its animation, resets and counts the skill, faces
 * the target and plays its sound, Update checks collider hits every frame, and End has nothing to
 * release.
 */
using UnityEngine;
public class FrostStoneMeleeAttackState2 : EnemyState
{


    public FrostStoneMeleeAttackState2()
    {
    }
    public override void Start(Enemy enemy)
    {
        FrostStone boss = enemy as FrostStone;
        boss.PlayAnimation(AnimationString.BOSS_ATTACK02, WrapMode.ClampForever);
        boss.ResetAttack(boss.mSkill.MeleeAttackSkill2);
        boss.MeleeAttackHasUsedNum++;
        boss.LookAtTargetHorizontal();
        boss.PlaySound(AudioName.FROSTSTONE_ATTACK02);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        FrostStone boss = (FrostStone)enemy;
        boss.CheckColliderHit(boss.mSkill.MeleeAttackSkill2);
    }

    public override void End(Enemy enemy)
    {
    }
}
