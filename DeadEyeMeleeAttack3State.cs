/*
 * Runs a DeadEye melee attack. Start resets this enemy's flags, plays the clamped attack
 * animation, rearms MeleeAttackSkill1 and counts the use. Update checks that skill's hit colliders
 * every frame, dashes the nav agent during a fixed animation-time window, and stops it once after
 * the window. End stops the agent again in case the state is left mid-dash.
 */
using UnityEngine;

public class DeadEyeMeleeAttack3State : EnemyState
{

    public class MyData : GameUnitStateData
    {
        public bool IsReach = false;
        public bool IsStopMove = false;
    }


    public override void Start(Enemy enemy)
    {
        // Per-enemy data is keyed by this shared state object, so it is created on first entry and
        // reused and reset on every later entry.
        if (!enemy.StateData.ContainsKey(this))//add
        {
            enemy.StateData.Add(this, new DeadEyeMeleeAttack3State.MyData());
        }
        DeadEyeMeleeAttack3State.MyData data = enemy.StateData[this] as DeadEyeMeleeAttack3State.MyData;
        data.IsReach = false;
        data.IsStopMove = false;

        enemy.PlayAnimation(AnimationString.BOSS_ATTACK03, WrapMode.ClampForever);

        DeadEye bossData = enemy as DeadEye;
        bossData.ResetAttack(bossData.mSkill.MeleeAttackSkill1);
        bossData.MeleeAttackHasUsedNum++;
        enemy.PlaySound(AudioName.DEADEYE_ATTACK03);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        DeadEye bossData = enemy as DeadEye;
        DeadEyeMeleeAttack3State.MyData data = enemy.StateData[this] as DeadEyeMeleeAttack3State.MyData;

        bossData.CheckColliderHit(bossData.mSkill.MeleeAttackSkill1);


        if (enemy.CurrentAnimTime >= DeadEyeParameter.MELEE_ATTACK_2_MOVE_TIME.x &&
            enemy.CurrentAnimTime <= DeadEyeParameter.MELEE_ATTACK_2_MOVE_TIME.y)
        {
            // This points from the target toward the enemy, so the dash goal sits 2 units short of
            // the target on the enemy's side.
            Vector3 lookPosition = enemy.GetPosition() - enemy.GetTargetPosition();
            Vector3 targetPosition = enemy.GetTargetPosition() + lookPosition.normalized * 2f;
            enemy.SetTargetPosition(targetPosition);

            enemy.UpdateNavMeshInDash(false, DeadEyeParameter.MELEE_ATTACK_2_MOVE_SPEED);
        }
        else if (data.IsStopMove == false &&
                 enemy.CurrentAnimTime > DeadEyeParameter.MELEE_ATTACK_2_MOVE_TIME.y)
        {
            data.IsStopMove = true;
            enemy.StopNavMesh();
        }
    }


    public override void End(Enemy enemy)
    {
        enemy.StopNavMesh();
    }

}
