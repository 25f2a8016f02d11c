/*
 * Starts the DeadEye's first melee swing. It resets the melee skill, faces the target, counts the
 * use in MeleeAttackHasUsedNum and attaches pooled swing and smoke effects to the boss. Update
 * checks collider hits each frame and plays the swing sound at mark 0.25.
 */
using UnityEngine;

public class DeadEyeMeleeAttack1 : EnemyState
{
    public DeadEyeMeleeAttack1()
    {

    }

    public override void Start(Enemy enemy)
    {
        DeadEye d = (DeadEye)enemy;
        d.PlayAnimation(AnimationString.BOSS_ATTACK01, WrapMode.ClampForever);
        d.ResetAttack(d.mSkill.MeleeAttackSkill);
        enemy.LookAtTargetHorizontal();
        d.MeleeAttackHasUsedNum++;
        GameObject go = Pool.sAllocate("SW2_Effect/B2_Attack01_Swing", enemy.GetPosition(), enemy.GetTransform().forward);
        go.transform.parent = enemy.GetTransform();
        // The smoke sits at (-0.7, 0, 9) in the boss's local directions: 9 units ahead and 0.7 to
        // the left.
        go = Pool.sAllocate("SW2_Effect/B2_Attack01_smoke", d.GetPosition() + d.GetTransform().TransformDirection(-0.7f, 0.0f, 9f));
        go.transform.parent = enemy.GetTransform();
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        DeadEye d = (DeadEye)enemy;
        d.CheckColliderHit(d.mSkill.MeleeAttackSkill);
        if (d.IsAnimationTriggered(0.25f))
        {
            d.PlaySound(AudioName.DEADEYE_ATTACK01);
        }
    }
}
