/*
 * Drops the boss from the roof to the floor below it. Start stops the agent, raycasts down for the
 * floor and parks the shadow on it. After a short animation delay, Update lowers the boss at
 * ROOF_DOWN_SPEED and grows the shadow. IsFinish reports landing at or below floor height, and End
 * reattaches the shadow and snaps the boss onto the floor.
 */
using UnityEngine;
class DeadEyeRoofFallState : EnemyState
{

    public class MyData : GameUnitStateData
    {
        public Vector3 Speed;
        public Vector3 Position;
    }


    public override void Start(Enemy enemy)
    {

        enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_FALL, WrapMode.ClampForever);

        enemy.StopNavMesh();

        DeadEye bossData = enemy as DeadEye;

        if (!enemy.StateData.ContainsKey(this))//add
        {
            enemy.StateData.Add(this, new DeadEyeRoofFallState.MyData());
        }
        DeadEyeRoofFallState.MyData data = enemy.StateData[this] as DeadEyeRoofFallState.MyData;
        data.Speed = new Vector3(0, DeadEyeParameter.ROOF_DOWN_SPEED, 0);
        // The ray starts half a unit below the boss and only hits the FLOOR layer within 50 units.
        Ray ray = new Ray(enemy.GetPosition() + new Vector3(0, -0.5f, 0), Vector3.down);
        int mask = 1 << PhysicsLayer.FLOOR;
        RaycastHit floor = new RaycastHit();
        if (Physics.Raycast(ray, out floor, 50, mask))
        {
            data.Position = floor.point;
        }
        else
        {
            Debug.LogError("No ground");
        }
        bossData.SetShadow(true);
        bossData.Shadow.transform.position = data.Position + new Vector3(0, 0.2f, 0);
    }


    public override void Update(Enemy enemy, float deltaTime)
    {
        DeadEyeRoofFallState.MyData data = enemy.StateData[this] as DeadEyeRoofFallState.MyData;

        DeadEye bossData;

        Vector3 newPosition = enemy.GetTransform().position;
        if (newPosition.y <= data.Position.y)
        {
            // A boss that lands with no hit points left goes straight into the roof death state.
            if (enemy.Hp <= 0)
            {
                enemy.SetState(DeadEye.DEAD_EYE_ROOF_DEAD_STATE, true);
            }
        }
        else
        {
            if (enemy.CurrentAnimTime >= 0.2f)
            {
                bossData = enemy as DeadEye;
                enemy.GetTransform().position -= data.Speed * Time.deltaTime;
                // Shadow scale grows by 2 per second, so each 0.5 s adds 1 on every axis, up to
                // ShadowScale.
                bossData.Shadow.transform.localScale += Vector3.one * Time.deltaTime * 2;
                if (bossData.Shadow.transform.localScale.x > bossData.ShadowScale)
                {
                    bossData.Shadow.transform.localScale = Vector3.one * bossData.ShadowScale;
                }
            }
        }
    }
    public override void End(Enemy enemy)
    {
        DeadEye bossData = enemy as DeadEye;
        DeadEyeRoofFallState.MyData data = enemy.StateData[this] as DeadEyeRoofFallState.MyData;
        bossData.Shadow.transform.parent = bossData.GetTransform();
        bossData.Shadow.transform.localPosition = new Vector3(0, bossData.ShadowLocalY, 0);

        Vector3 newPosition = enemy.GetTransform().position;
        // Only y is snapped, because the last frame's step can carry the boss past the floor.
        newPosition.y = data.Position.y;
        enemy.GetTransform().position = newPosition;

        bossData.PlaySound(AudioName.DEADEYE_ROOF_DOWN);
    }

    public override bool IsFinish(GameUnit gameUnit)
    {
        DeadEyeRoofFallState.MyData data = gameUnit.StateData[this] as DeadEyeRoofFallState.MyData;
        return gameUnit.GetTransform().position.y <= data.Position.y;
    }
}
