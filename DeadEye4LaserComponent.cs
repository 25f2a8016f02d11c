/*
 * Fires a timed burst of small lasers from the DeadEye's six head points, one shot per entry in
 * DEAD_EYE_4_RAY_SHOT_TIME. A state drives it from its own Start and Update and passes itself as
 * the key for the per-state data. Start creates or reuses that data, resets the shot counter and
 * caches the head bones. Each Update fires at most one laser, when the current animation time
 * reaches the next shot time.
 */
using UnityEngine;

public class DeadEye4LaserComponent : GameUnitStateComponent
{
    public void Start(GameUnit gameUnit, GameUnitState state)
    {
        if (!gameUnit.StateData.ContainsKey(state))
        {
            gameUnit.StateData.Add(state, new MyData());
        }
        MyData data = (MyData)gameUnit.StateData[state];
        data.InnerState = 0;
        data.AttachTransforms[0] = gameUnit.GetTransform().FindChild(BoneName.DEADEYE_HEAD_POINT[0]);
        data.AttachTransforms[1] = gameUnit.GetTransform().FindChild(BoneName.DEADEYE_HEAD_POINT[1]);
        data.AttachTransforms[2] = gameUnit.GetTransform().FindChild(BoneName.DEADEYE_HEAD_POINT[2]);
        data.AttachTransforms[3] = gameUnit.GetTransform().FindChild(BoneName.DEADEYE_HEAD_POINT[3]);
        data.AttachTransforms[4] = gameUnit.GetTransform().FindChild(BoneName.DEADEYE_HEAD_POINT[4]);
        data.AttachTransforms[5] = gameUnit.GetTransform().FindChild(BoneName.DEADEYE_HEAD_POINT[5]);
        UpdateTargetPosition(gameUnit, 100, true, true);
    }

    public void Update(GameUnit gameUnit, GameUnitState state, bool isModifyRadius = false)
    {
        MyData data = (gameUnit.StateData[state] as MyData);
        UpdateTargetPosition(gameUnit, 100, false, true);
        // InnerState counts the shots already fired and indexes the shot-time table, so shot N
        // leaves from head point N-1. If one long frame passes two shot times, the second shot
        // waits until the next frame.
        if (data.InnerState < DeadEyeParameter.DEAD_EYE_4_RAY_SHOT_TIME.Length && gameUnit.CurrentAnimTime >= DeadEyeParameter.DEAD_EYE_4_RAY_SHOT_TIME[data.InnerState])
        {
            data.InnerState++;
            GameObject laserPrefab = Resources.Load("SW2_Effect/B2_Small_Laser") as GameObject;
            GameObject laser = (GameObject)Object.Instantiate(laserPrefab, data.AttachTransforms[data.InnerState - 1].position, Quaternion.identity);
            if (gameUnit.GameUnitType == EGameUnitType.ENEMY)
            {
                // Enemies aim one unit above the target position; other unit types aim straight at
                // it.
                laser.transform.LookAt(gameUnit.GetTargetPosition() + Vector3.up);
            }
            else
            {
                laser.transform.LookAt(gameUnit.GetTargetPosition());
            }
            // After aiming, the laser is pulled back half a unit along its own forward axis.
            laser.transform.Translate(0, 0, -0.5f, Space.Self);
            DeadEyeSmallLaser script = laser.GetComponent<DeadEyeSmallLaser>();
            script.Attacker = gameUnit;
            // Speed copies the forward axis, so it has to be set after LookAt to follow the aim.
            script.Speed = script.transform.forward * DeadEyeParameter.DEAD_EYE_4_RAY_SPEED;
            script.SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType._4_RAY);
            script.Reset();
            if (isModifyRadius)
            {
                // Callers that use the default isModifyRadius keep the prefab's own radius.
                script.SetRadius(1.5f);
            }
            gameUnit.PlaySound(AudioName.DEADEYE_LASER_SHORT);
        }
    }

    public void End(GameUnit gameUnit, GameUnitState state)
    {
    }

    public class MyData : GameUnitStateData
    {
        public int InnerState;

        public Transform[] AttachTransforms = new Transform[6];

    }
}
