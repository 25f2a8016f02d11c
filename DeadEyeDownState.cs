/*
 * Drops the DeadEye from the roof onto the floor below it. Start finds the landing point with a
 * downward floor raycast, places the shadow there and resets the down attack. In phase 0, Update
 * waits for ROOF_DOWN_TIME, then lowers the boss at ROOF_DOWN_SPEED while growing the shadow up to
 * ShadowScale. It snaps the boss to the floor and plays the landing sound on arrival. Dust spawns
 * once when the boss is within 16 units above the landing point, and End reattaches the shadow
 * under the boss.
 */
using UnityEngine;

public class DeadEyeDownState : EnemyState
{
    public DeadEyeDownState()
    {

    }

    public override void Start(Enemy enemy)
    {
        enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_DOWN, WrapMode.ClampForever);
        enemy.StopNavMesh();
        DeadEye deadEye = (DeadEye)enemy;
        if (!enemy.StateData.ContainsKey(this))
        {
            enemy.StateData.Add(this, new MyData());
        }

        MyData data = enemy.StateData[this] as MyData;

        data.InnerState = 0;
        // Speed points up and Update subtracts it, so a positive ROOF_DOWN_SPEED moves the boss
        // down.
        data.Speed = new Vector3(0, DeadEyeParameter.ROOF_DOWN_SPEED, 0);
        data.SpawnVFX = false;

        // The ray starts half a unit below the boss and reaches 50 units. On a miss, Position
        // keeps the value it already held.
        Ray ray = new Ray(enemy.GetPosition() + new Vector3(0, -0.5f, 0), Vector3.down);
        int mask = 1 << PhysicsLayer.FLOOR;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 50, mask))
        {
            data.Position = hit.point;
        }
        else
        {
            Debug.LogError("No ground");
        }
        deadEye.GroundRoofStartTime = Time.time;
        deadEye.ResetAttack(deadEye.mSkill.DownAttackSkill);

        deadEye.SetShadow(true);
        deadEye.Shadow.transform.position = data.Position + new Vector3(0, 0.2f, 0);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        MyData data = enemy.StateData[this] as MyData;
        DeadEye deadEye = (DeadEye)enemy;

        if (data.InnerState == 0)
        {
            if (enemy.CurrentAnimTime >= DeadEyeParameter.ROOF_DOWN_TIME)
            {
                enemy.GetTransform().position -= data.Speed * Time.deltaTime;
                // The shadow grows by 2 scale units per second; at 30 frames per second that is
                // about 0.067 per frame until it is clamped.
                deadEye.Shadow.transform.localScale += Vector3.one * Time.deltaTime * 2f;
                if (deadEye.Shadow.transform.localScale.x > deadEye.ShadowScale)
                {
                    deadEye.Shadow.transform.localScale = Vector3.one * deadEye.ShadowScale;
                }
                // The snap removes any overshoot below the floor left by the last step.
                if (enemy.GetTransform().position.y <= data.Position.y)
                {
                    data.InnerState++;
                    Vector3 enemyPosition = enemy.GetTransform().position;
                    enemyPosition.y = data.Position.y;
                    enemy.GetTransform().position = enemyPosition;
                    deadEye.PlaySound(AudioName.DEADEYE_ROOF_DOWN);
                }
            }
        }
        if (!data.SpawnVFX)
        {
            // The dust check runs in every phase, whatever InnerState is.
            if (deadEye.GetPosition().y - data.Position.y <= 16f)
            {
                data.SpawnVFX = true;
                GameObject vfx = Resources.Load("SW2_Effect/B2_Dash01_smoke") as GameObject;
                Object.Instantiate(vfx, data.Position, Quaternion.identity);
            }
        }
        enemy.CheckHit2(((DeadEye)enemy).mSkill.DownAttackSkill);
    }

    public override void End(Enemy enemy)
    {
        DeadEye deadEye = (DeadEye)enemy;
        deadEye.Shadow.transform.parent = deadEye.GetTransform();
        deadEye.Shadow.transform.localPosition = new Vector3(0f, deadEye.ShadowLocalY, 0f);
    }

    public override bool IsFinish(GameUnit gameUnit)
    {
        MyData data = gameUnit.StateData[this] as MyData;
        // The state ends only after landing and once the current animation time reaches 1.
        return data.InnerState == 1 && gameUnit.CurrentAnimTime >= 1f;
    }

    public class MyData : GameUnitStateData
    {
        public Vector3 Speed;

        public Vector3 SpeedRotate;

        public Vector3 Position;

        public bool SpawnVFX;

        public int InnerState;
    }
}
