/*
 * Dashes the DeadEye in a straight line through its target and DASH_OVER_DISTANCE beyond it,
 * stopped short of walls, at the first DASH_SPEED entry. Start works out the end point with a
 * raycast and stores it in DashTarget, and Update checks dash hits. IsFinish ends the state on
 * arrival within about 0.32 units (squared distance 0.1) or after 3 seconds.
 */
using UnityEngine;

public class DeadEyeDashUpState : EnemyState
{
    public DeadEyeDashUpState()
    {

    }

    public override void Start(Enemy enemy)
    {
        if (!enemy.StateData.ContainsKey(this))
        {
            enemy.StateData.Add(this, new MyData());
        }
        MyData data = enemy.StateData[this] as MyData;
        DeadEye deadEye = (DeadEye)enemy;
        sDashAttack dashAttack = deadEye.DashAttackParameter;
        enemy.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);

        deadEye.ResetAttack(deadEye.mSkill.DashAttackSkill);

        Vector3 towardDir = enemy.GetTargetPosition() - enemy.GetPosition();
        float distance = towardDir.magnitude;
        towardDir = towardDir.normalized;
        Vector3 from = enemy.GetPosition() + new Vector3(0f, 0.5f, 0f);

        Ray ray = new Ray(from, towardDir);
        int mask = 1 << PhysicsLayer.WALL_AGAINST_PALYER;
        RaycastHit hit;
        // The ray starts half a unit up and covers the planned length plus the wall margin. On a
        // hit, the dash stops MINIMUM_DISTANCE_BEFORE_WALL short of the hit point, never below
        // zero. With a margin of 2, a hit 8 units away gives 6, and a hit 1 unit away gives 0.
        if (Physics.Raycast(ray, out hit, distance + dashAttack.DASH_OVER_DISTANCE + DeadEyeParameter.MINIMUM_DISTANCE_BEFORE_WALL, mask) == true)
        {
            distance = Mathf.Max(0f, (enemy.GetPosition() + new Vector3(0f, 0.5f, 0f) - hit.point).magnitude - DeadEyeParameter.MINIMUM_DISTANCE_BEFORE_WALL);
        }
        else
        {
            distance += dashAttack.DASH_OVER_DISTANCE;
        }

        // DashTarget lives on the boss so IsFinish can measure arrival against it.
        deadEye.DashTarget = enemy.GetPosition() + towardDir * distance;
        enemy.MoveToward(deadEye.DashTarget, dashAttack.DASH_SPEED[0]);
        GameObject vfxPrefab = Resources.Load("SW2_Effect/B2_Dash02_smoke") as GameObject;
        data.Vfx = (GameObject)Object.Instantiate(vfxPrefab, enemy.GetPosition(), Quaternion.identity);
        data.Vfx.transform.parent = enemy.GetTransform();
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        enemy.CheckHit2(((DeadEye)enemy).mSkill.DashAttackSkill);
        if (enemy.IsAnimationTriggered(0) || enemy.IsAnimationTriggered(0.5f))
        {
            enemy.PlaySound(AudioName.DEADEYE_DASH);
        }
    }

    public override bool IsFinish(GameUnit gameUnit)
    {
        DeadEye deadEye = (DeadEye)gameUnit;
        // The 3-second limit ends the state even if the boss never gets within range of
        // DashTarget.
        return (deadEye.GetPosition() - deadEye.DashTarget).sqrMagnitude <= 0.1f || Time.time - gameUnit.StateStartTime > 3f;
    }

    public override void End(Enemy enemy)
    {
        enemy.StopNavMesh();
        MyData data = enemy.StateData[this] as MyData;

        Object.Destroy(data.Vfx);
    }

    public class MyData : GameUnitStateData
    {
        public GameObject Vfx;
    }
}
