/*
 * Fires six pooled lasers in turn from the boss's bones, and each one sweeps across the floor
 * toward the target for a fixed duration. Start allocates lasers, hints and charge effects and
 * sets six spawn offsets in boss-local space. Update places one hint at a time and fires laser n
 * when the animation reaches its shot time. It also moves and expires the active lasers and
 * reveals the last two charge effects at their own times. InnerState counts fired lasers;
 * InnerVFXState counts revealed late effects.
 */
using UnityEngine;

public class DeadEyeRoofContinueLaserState : EnemyState
{

    public class MyData : GameUnitStateData
    {

        public int InnerState = 0;
        public int InnerVFXState = 0;

        /// <summary>
        /// Slots 4 and 5 reuse the same back bones as slots 0 and 1.
        /// </summary>
        public Transform[] AttachTransforms = new Transform[6];


        public GameObject[] LaserObject = new GameObject[6];
        public GameObject[] HintObject = new GameObject[6];
        public LaserScript[] LaserScript = new LaserScript[6];

        public Vector3[] StartDirection = new Vector3[6];

        public Vector3[] Positions = new Vector3[6];
        public Vector3[] Speeds = new Vector3[6];
        public float[] StartTime = new float[6];


        public GameObject[] PrepareVFX = new GameObject[6];
    }


    public override void Start(Enemy enemy)
    {

        enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_RANGE3, WrapMode.ClampForever);

        enemy.LookAtTargetHorizontal();

        if (!enemy.StateData.ContainsKey(this))//add
        {
            enemy.StateData.Add(this, new DeadEyeRoofContinueLaserState.MyData());
        }
        DeadEyeRoofContinueLaserState.MyData data = enemy.StateData[this] as DeadEyeRoofContinueLaserState.MyData;


        if (data.AttachTransforms[0] == null)
        {
            data.AttachTransforms[0] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_L);
            data.AttachTransforms[1] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_R);
            data.AttachTransforms[2] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_TAIL_POINT_R);
            data.AttachTransforms[3] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_TAIL_POINT_L);
            data.AttachTransforms[4] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_L);
            data.AttachTransforms[5] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_R);
        }
        for (int i = 0; i < 6; i++)
        {
            data.LaserObject[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Roof_Range03");
            data.HintObject[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Range01_LaserIndic");
            if (data.LaserObject[i].GetComponent<LaserScript>() == null)
            {
                data.LaserObject[i].AddComponent<LaserScript>();
            }
            data.LaserObject[i].GetComponent<LaserScript>().SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.CONTINUE_RAY);
            data.LaserObject[i].GetComponent<LaserScript>().Attacker = enemy;
            data.LaserObject[i].SetActive(false);
            // Hints start hidden; Update shows each one before its laser.
            data.HintObject[i].SetActive(false);
        }
        data.InnerState = 0;
        data.InnerVFXState = 0;
        float sideOffset = Random.Range(30f, 45f);
        // Vector3.left is turned by a random 30–45 degree yaw and Vector3.right the opposite way,
        // which gives a forward-left direction and its mirrored forward-right.
        Vector3 forwardDir = Quaternion.Euler(0, sideOffset, 0) * Vector3.left;
        Vector3 backOffDir = Quaternion.Euler(0, -sideOffset, 0) * Vector3.right;
        float upOffset = DeadEyeParameter.DEAD_EYE_CONTINUE_RAY_SPAWN_DISTANCE;

        // Slots alternate left and right at one, two and three spawn distances, so each pair
        // starts farther from the boss.
        data.StartDirection[0] = forwardDir * upOffset;
        data.StartDirection[1] = backOffDir * upOffset;

        data.StartDirection[2] = forwardDir * upOffset * 2;
        data.StartDirection[3] = backOffDir * upOffset * 2;

        data.StartDirection[4] = forwardDir * upOffset * 3;
        data.StartDirection[5] = backOffDir * upOffset * 3;
        // The first four charge effects show at once. The last two, on bones shared with slots 0
        // and 1, stay hidden until Update reaches their prepare times.
        for (int i = 0; i < 4; i++)
        {
            data.PrepareVFX[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Laser_Charge_small");
            data.PrepareVFX[i].transform.parent = data.AttachTransforms[i];
            data.PrepareVFX[i].transform.localPosition = Vector3.zero;
            data.PrepareVFX[i].SetActive(true);
        }
        for (int i = 4; i < 6; i++)
        {
            data.PrepareVFX[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Laser_Charge_small");
            data.PrepareVFX[i].transform.parent = data.AttachTransforms[i];
            data.PrepareVFX[i].transform.localPosition = Vector3.zero;
            data.PrepareVFX[i].SetActive(false);
        }

        enemy.PlaySound(AudioName.DEADEYE_LASER_LONG0);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        // Because the boss keeps facing the target, the local spawn offsets below follow its
        // current facing.
        enemy.LookAtTargetHorizontal();

        DeadEyeRoofContinueLaserState.MyData data = enemy.StateData[this] as DeadEyeRoofContinueLaserState.MyData;

        if (data.InnerState < 6)
        {
            // Slot n's hint and aim point are set once, after laser n-1 has gone out, or right
            // away for slot 0.
            if (!data.HintObject[data.InnerState].activeSelf &&
                ((data.InnerState == 0) || (!data.LaserObject[data.InnerState - 1].activeSelf)))
            {
                // The local offset is turned into world space from the boss and lowered to the
                // target's height. The speed then points horizontally from that spot toward the
                // target at ray speed.
                data.Positions[data.InnerState] = enemy.GetPosition() + enemy.GetTransform().TransformDirection(data.StartDirection[data.InnerState]);
                data.Positions[data.InnerState].y = enemy.GetTargetPosition().y;

                data.Speeds[data.InnerState] = enemy.GetTargetPosition() - data.Positions[data.InnerState];
                data.Speeds[data.InnerState].y = 0;
                data.Speeds[data.InnerState] = data.Speeds[data.InnerState].normalized * (float)DeadEyeParameter.DEAD_EYE_CONTINUE_RAY_SPEED;

                data.HintObject[data.InnerState].transform.position = data.Positions[data.InnerState];
                data.HintObject[data.InnerState].transform.forward = data.Speeds[data.InnerState];
                data.HintObject[data.InnerState].SetActive(true);


            }
        }


        if (data.InnerState < 6)
        {
            // Laser n fires when the animation time reaches shot time n. Its charge effect is then
            // returned and InnerState moves on, so each slot fires once.
            if (enemy.CurrentAnimTime >= DeadEyeParameter.DEAD_EYE_CONTINUE_RAY_SHOT_TIME[data.InnerState])
            {
                enemy.PlaySound(AudioName.DEADEYE_LASER_LONG1);
                data.LaserObject[data.InnerState].SetActive(true);
                data.StartTime[data.InnerState] = Time.time;
                Pool.sGetInstance().Deallocate(data.PrepareVFX[data.InnerState]);
                data.InnerState++;
            }
        }



        for (int i = 0; i < 6; i++)
        {
            if (data.LaserObject[i].activeSelf)
            {
                // Each laser lives DEAD_EYE_CONTINUE_RAY_DURATION seconds from its own start time,
                // then it and its hint are hidden. While it is live, it stays on its bone and its
                // aim point moves by speed times frame time.
                if (Time.time - data.StartTime[i] > DeadEyeParameter.DEAD_EYE_CONTINUE_RAY_DURATION)
                {
                    data.LaserObject[i].SetActive(false);
                    data.HintObject[i].SetActive(false);
                }
                else
                {
                    data.LaserObject[i].transform.position = data.AttachTransforms[i].position;
                    data.Positions[i] += data.Speeds[i] * Time.deltaTime;
                    data.LaserObject[i].transform.LookAt(data.Positions[i]);
                }
            }
        }
        if (data.InnerVFXState < 2)
        {
            if (enemy.CurrentAnimTime >= DeadEyeParameter.DEAD_EYE_CONTINUE_RAY_SHOW_PREPARE_VFX_TIME[data.InnerVFXState])
            {
                // Prepare time k reveals charge effect 4+k, so the two late effects appear in
                // order.
                data.PrepareVFX[data.InnerVFXState + 4].SetActive(true);
                data.InnerVFXState++;
            }
        }
    }
    public override void End(Enemy enemy)
    {
        DeadEyeRoofContinueLaserState.MyData data = enemy.StateData[this] as DeadEyeRoofContinueLaserState.MyData;
        foreach (GameObject go in data.LaserObject)
        {
            Pool.sGetInstance().Deallocate(go);
        }
        foreach (GameObject go in data.HintObject)
        {
            Pool.sGetInstance().Deallocate(go);
        }
        // Charge effects below InnerState were already returned when their lasers fired, so only
        // the unfired ones are released here.
        for (int i = data.InnerState; i < 6; i++)
        {
            Pool.sGetInstance().Deallocate(data.PrepareVFX[i]);
        }
    }

    public override bool IsFinish(GameUnit gameUnit)
    {
        DeadEyeRoofContinueLaserState.MyData data = gameUnit.StateData[this] as DeadEyeRoofContinueLaserState.MyData;
        // The state is done once all six lasers have fired, laser 5 has gone out and the animation
        // time has reached 1.
        return data.InnerState >= 6 && !data.LaserObject[5].activeSelf && gameUnit.CurrentAnimTime >= 1;
    }
}
