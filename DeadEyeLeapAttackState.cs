/*
 * Leaps the DeadEye at its target. In phase 0 it keeps facing the target. At LEAP_START_JUMP_TIME
 * it picks a landing point past the target, cut short before walls, and starts moving there. It
 * then slows down until LEAP_STOP_MOVE_TIME, when it stops. Leap hits are checked every frame in
 * every phase.
 */
using UnityEngine;

public class DeadEyeLeapAttackState : EnemyState
{
    public DeadEyeLeapAttackState()
    {

    }

    public override void Start(Enemy enemy)
    {
        enemy.PlayAnimation(AnimationString.DEAD_EYE_LEAP_ATTACK, WrapMode.ClampForever);
        enemy.LookAtTargetHorizontal();
        if (!enemy.StateData.ContainsKey(this))
        {
            enemy.StateData.Add(this, new MyData());
        }
        MyData data = enemy.StateData[this] as MyData;
        data.InnerState = 0;
        enemy.ResetAttack(((DeadEye)enemy).mSkill.LeapAttackSkill);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        if (enemy.IsAnimationTriggered(DeadEyeParameter.LEAP_SOUND_TIME))
        {
            enemy.PlaySound(AudioName.DEADEYE_LEAP_ATTACK);
        }
        MyData data = enemy.StateData[this] as MyData;
        if (data.InnerState == 0)
        {
            enemy.LookAtTargetHorizontal();
            if (enemy.CurrentAnimTime >= DeadEyeParameter.LEAP_START_JUMP_TIME)
            {
                data.InnerState++;
                Vector3 dir = enemy.GetTargetPosition() - enemy.GetPosition();
                float distance = dir.magnitude;
                dir = dir.normalized;

                Ray ray = new Ray(enemy.GetPosition() + new Vector3(0, 0.5f, 0), dir);
                int mask = 1 << PhysicsLayer.WALL_AGAINST_PALYER;
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, distance + DeadEyeParameter.LEAP_OVER_DISTANCE + DeadEyeParameter.MINIMUM_DISTANCE_BEFORE_WALL, mask) == true)
                {
                    // On a wall hit, the leap stops MINIMUM_DISTANCE_BEFORE_WALL short of it,
                    // never below zero; otherwise it runs LEAP_OVER_DISTANCE past the target.
                    distance = Mathf.Max(0f, (enemy.GetPosition() + new Vector3(0f, 0.5f, 0f) - hit.point).magnitude - DeadEyeParameter.MINIMUM_DISTANCE_BEFORE_WALL);
                }
                else
                {
                    distance += DeadEyeParameter.LEAP_OVER_DISTANCE;
                }

                data.TargetPosition = enemy.GetPosition() + dir * distance;
                // The speeds scale with travel distance, so longer leaps move faster over a
                // similar time. For example, distance 10, max 2, min 0.5 and LEAP_TIME 1 give a
                // start speed of 20, a floor of 5 and a deceleration of 15 per second.
                data.Speed = DeadEyeParameter.LEAP_MAXIMUM_SPEED * distance;
                data.MinSpeed = DeadEyeParameter.LEAP_MINIMUM_SPEED * distance;
                data.Deceleration = (DeadEyeParameter.LEAP_MAXIMUM_SPEED - DeadEyeParameter.LEAP_MINIMUM_SPEED) / DeadEyeParameter.LEAP_TIME * distance;
                enemy.MoveToward(data.TargetPosition, data.Speed);
            }
        }
        else if (data.InnerState == 1)
        {
            // The speed never drops below MinSpeed, and the navigation speed is updated only while
            // above it.
            if (data.Speed > data.MinSpeed)
            {
                data.Speed = Mathf.Max(data.MinSpeed, data.Speed - data.Deceleration * Time.deltaTime);
                enemy.ChangeNavigationSpeed(data.Speed);
            }
            if (enemy.CurrentAnimTime >= DeadEyeParameter.LEAP_STOP_MOVE_TIME)
            {
                data.InnerState++;
                // Movement ends at this animation mark even if the landing point has not been
                // reached. End stops navigation again in case the state is left earlier.
                enemy.StopNavMesh();
            }
        }
        enemy.CheckHit2(((DeadEye)enemy).mSkill.LeapAttackSkill);
    }

    public override void End(Enemy enemy)
    {
        enemy.StopNavMesh();
    }

    public class MyData : GameUnitStateData
    {
        public int InnerState;

        public Vector3 TargetPosition;

        public float Speed;

        public float MinSpeed;

        public float Deceleration;

    }
}
