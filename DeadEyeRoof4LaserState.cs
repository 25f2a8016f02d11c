/*
 * Fires four parallel lasers from the boss's back and tail bones, which sweep across the ground
 * toward and past the target. Start allocates pooled lasers, hint markers and charge effects,
 * lines the hints up in front of the target and gives them all one shared speed. Update waits for
 * the first check time, swaps the charge effects for the lasers, moves each aim point every frame
 * and hides everything at the second check time. End returns the pooled objects.
 */
using UnityEngine;

public class DeadEyeRoof4LaserState : EnemyState
{

    public class MyData : GameUnitStateData
    {

        public int InnerState = 0;


        /// <summary>
        /// All arrays share one index, so slot i's laser, hint, charge effect, aim point and speed
        /// all belong to bone i.
        /// </summary>
        public Transform[] AttachTransforms = new Transform[4];

        public GameObject[] HintObject = new GameObject[4];
        public GameObject[] LaserObject = new GameObject[4];

        public Vector3[] Positions = new Vector3[4];
        public Vector3[] Speeds = new Vector3[4];

        public GameObject[] PrepareVFX = new GameObject[4];

    }


    public override void Start(Enemy enemy)
    {

        enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_RANGE2, WrapMode.ClampForever);

        enemy.LookAtTargetHorizontal();

        if (!enemy.StateData.ContainsKey(this))//add
        {
            enemy.StateData.Add(this, new DeadEyeRoof4LaserState.MyData());
        }
        DeadEyeRoof4LaserState.MyData data = enemy.StateData[this] as DeadEyeRoof4LaserState.MyData;

        // Bones are looked up once per enemy and cached in the reused data.
        if (data.AttachTransforms[0] == null)
        {
            data.AttachTransforms[0] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_L);
            data.AttachTransforms[1] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_TAIL_POINT_L);
            data.AttachTransforms[2] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_TAIL_POINT_R);
            data.AttachTransforms[3] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_R);
        }
        for (int i = 0; i < 4; i++)
        {
            data.LaserObject[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Range02_Laser");
            data.HintObject[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Range01_LaserIndic");
            // A pooled object may already carry a LaserScript from earlier use, so one is added
            // only when missing. Damage info and attacker are set on every entry.
            if (data.LaserObject[i].GetComponent<LaserScript>() == null)
            {
                data.LaserObject[i].AddComponent<LaserScript>();
            }
            data.LaserObject[i].GetComponent<LaserScript>().SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.ROOF_4_RAY);
            data.LaserObject[i].GetComponent<LaserScript>().Attacker = enemy;

            data.LaserObject[i].SetActive(false);
            data.PrepareVFX[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Laser_Charge_small");
            data.PrepareVFX[i].transform.parent = data.AttachTransforms[i];
            data.PrepareVFX[i].transform.localPosition = Vector3.zero;
        }
        data.InnerState = 0;
        float heightOffset = Random.Range(-3f, 3f);
        float forwardOffset = 5f;
        float upOffset = 5;
        // This points horizontally from the target toward the boss, so every aim point starts 5
        // units in front of the target.
        Vector3 enemyToPlayer = enemy.GetPosition() - enemy.GetTargetPosition();
        enemyToPlayer.y = 0;
        enemyToPlayer = enemyToPlayer.normalized;

        // A value in -1.2..1.2 is clamped to -0.5..0.5, so the whole row shifts sideways by at
        // most half a spacing.
        float pos26_offset = Random.Range(-0.6f, 0.6f) * 2;
        pos26_offset = Mathf.Clamp(pos26_offset, -0.5f, 0.5f);
        for (int i = 0; i < 4; i++)
        {
            data.Positions[i] = enemy.GetTargetPosition() + enemyToPlayer * upOffset;
            // The side slot is i-1.5+offset times 5, so with offset 0 the points sit at -7.5,
            // -2.5, 2.5 and 7.5 units toward the boss's left.
            data.Positions[i] += (-enemy.GetTransform().right) * (i - 1.5f + pos26_offset) * forwardOffset;

            // Every speed is the boss's horizontal forward times the ray speed, so all four aim
            // points drift together.
            data.Speeds[i] = enemy.GetTransform().forward;
            data.Speeds[i].y = 0;
            data.Speeds[i] = data.Speeds[i].normalized;
            data.Speeds[i] *= (float)DeadEyeParameter.DEAD_EYE_ROOF_4_RAY_SPEED;

            data.HintObject[i].transform.position = data.Positions[i];
            data.HintObject[i].transform.forward = data.Speeds[i];
            data.HintObject[i].SetActive(true);
        }
        enemy.PlaySound(AudioName.DEADEYE_LASER_LONG0);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {

        DeadEyeRoof4LaserState.MyData data = enemy.StateData[this] as DeadEyeRoof4LaserState.MyData;

        if (data.InnerState == 0)
        {
            if (enemy.CurrentAnimTime >= DeadEyeParameter.DEAD_EYE_ROOF_4_RAY_CHECK_TIME.x)
            {
                enemy.PlaySound(AudioName.DEADEYE_LASER_LONG1);

                for (int i = 0; i < 4; i++)
                {
                    data.LaserObject[i].transform.position = data.AttachTransforms[i].position;
                    data.LaserObject[i].transform.LookAt(data.Positions[i]);
                    data.LaserObject[i].SetActive(true);
                    // Charge effects are returned when the lasers appear. For this reason End
                    // returns them only while InnerState is still 0.
                    Pool.sGetInstance().Deallocate(data.PrepareVFX[i]);

                }
                data.InnerState++;
            }

        }



        else if (data.InnerState == 1)
        {

            for (int i = 0; i < 4; i++)
            {
                data.LaserObject[i].transform.position = data.AttachTransforms[i].position;
                // Each laser stays anchored to its bone while its aim point advances by speed
                // times frame time, which turns the beam into a sweep.
                data.Positions[i] += data.Speeds[i] * Time.deltaTime;
                data.LaserObject[i].transform.LookAt(data.Positions[i]);

            }

            if (enemy.CurrentAnimTime >= DeadEyeParameter.DEAD_EYE_ROOF_4_RAY_CHECK_TIME.y)
            {
                // InnerState 2 is terminal: after it, Update does nothing until the state ends.
                data.InnerState++;

                for (int i = 0; i < 4; i++)
                {
                    data.LaserObject[i].SetActive(false);
                    data.HintObject[i].SetActive(false);
                }
            }
        }
    }
    public override void End(Enemy enemy)
    {
        DeadEyeRoof4LaserState.MyData data = enemy.StateData[this] as DeadEyeRoof4LaserState.MyData;
        for (int i = 0; i < 4; i++)
        {
            Pool.sGetInstance().Deallocate(data.LaserObject[i]);
            Pool.sGetInstance().Deallocate(data.HintObject[i]);
            if (data.InnerState == 0)
            {
                Pool.sGetInstance().Deallocate(data.PrepareVFX[i]);
            }
        }
    }
}
