/*
 * Starts the second melee swing with BOSS_ATTACK02 and MeleeAttackSkill1, counting it in the same
 * MeleeAttackHasUsedNum as the first swing, and checks that skill's collider hits each frame.
 */
using UnityEngine;

public class DeadEyeMeleeAttack2 : EnemyState
{
    public DeadEyeMeleeAttack2()
    {

    }

    public override void Start(Enemy enemy)
    {
        enemy.PlayAnimation(AnimationString.BOSS_ATTACK02, WrapMode.ClampForever);
        DeadEye d = (DeadEye)enemy;
        d.ResetAttack(d.mSkill.MeleeAttackSkill1);
        enemy.LookAtTargetHorizontal();
        d.MeleeAttackHasUsedNum++;
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        DeadEye d = (DeadEye)enemy;
        d.CheckColliderHit(d.mSkill.MeleeAttackSkill1);
    }
}
