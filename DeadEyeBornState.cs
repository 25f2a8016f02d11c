/*
 * Runs the DeadEye's entry attack. Two charge effects glow on the back points; at
 * X_RAY_CHECK_TIME.x two pooled lasers switch on and sweep toward the local player, and at
 * X_RAY_CHECK_TIME.y they switch off. Start creates the nav-mesh agent and takes the lasers and
 * charge effects from the pool. Update moves through InnerState 0 (charging), 1 (sweeping) and 2
 * (done). End returns the objects to the pool. The charge effects are released when the lasers
 * fire, so End releases them only if the state ends during phase 0.
 */
using UnityEngine;

public class DeadEyeBornState : EnemyState
{
    public DeadEyeBornState()
    {

    }

    public override void Start(Enemy enemy)
    {
        enemy.PlayAnimation(AnimationString.DEAD_EYE_X_RAY, WrapMode.ClampForever);
        enemy.CreateNavMeshAgent();
        if (!enemy.StateData.ContainsKey(this))
        {
            enemy.StateData.Add(this, new MyData());
        }
        MyData data = enemy.StateData[this] as MyData;

        // The bone lookups run once per data object; later runs reuse the cached transforms.
        if (data.AttachTransforms[0] == null)
        {
            data.AttachTransforms[0] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_L);
            data.AttachTransforms[1] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_R);
        }

        for (int i = 0; i < 2; ++i)
        {
            // Each Start takes a fresh pair of lasers and charge effects from the pool, and End
            // hands the lasers back.
            data.LaserObject[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Range01_Laser");

            // A pooled laser may already carry a LaserScript, so one is added only when absent.
            // Damage info and attacker are set again on every allocation.
            if (data.LaserObject[i].GetComponent<LaserScript>() == null)
            {
                data.LaserObject[i].AddComponent<LaserScript>();
            }
            data.LaserObject[i].GetComponent<LaserScript>().SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.X_RAY);
            data.LaserObject[i].GetComponent<LaserScript>().Attacker = enemy;
            data.LaserObject[i].SetActive(false);
            data.PrepareVFX[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Laser_Charge_small");
            data.PrepareVFX[i].transform.parent = data.AttachTransforms[i];
            data.PrepareVFX[i].transform.localPosition = Vector3.zero;
        }
        data.InnerState = 0;
        enemy.PlaySound(AudioName.DEADEYE_LASER_LONG0);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        MyData data = enemy.StateData[this] as MyData;
        if (data.InnerState == 0)
        {
            if (enemy.CurrentAnimTime >= DeadEyeParameter.X_RAY_CHECK_TIME.x)
            {
                enemy.PlaySound(AudioName.DEADEYE_LASER_LONG1);
                for (int i = 0; i < 2; i++)
                {
                    data.LaserObject[i].SetActive(true);
                    Pool.sGetInstance().Deallocate(data.PrepareVFX[i]);
                }
                LocalPlayer player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
                // The sweep is aimed at this client's local player, and the height is dropped so
                // the beams sweep flat.
                Vector3 dir = player.GetPosition() - enemy.GetPosition();
                dir.y = 0;
                dir = dir.normalized;
                // Each aim point starts 10 units back along a direction turned 45 degrees from the
                // player direction and 5 units short of the player. For example, with dir (0,0,1)
                // and the player at the origin, point 0 starts near (7.07,0,-12.07) and moves
                // along (-0.707,0,0.707). It reaches (0,0,-5) after 10 units of travel, where it
                // crosses point 1.
                data.Speeds[0] = Quaternion.Euler(0, -45, 0) * dir;
                data.Speeds[1] = Quaternion.Euler(0, 45, 0) * dir;
                data.Positions[0] = -data.Speeds[0] * 10f + player.GetPosition() - dir * 5f;
                data.Positions[1] = -data.Speeds[1] * 10f + player.GetPosition() - dir * 5f;
                // Scaling happens after the start points are placed, so the 10-unit offset uses
                // unit-length directions.
                data.Speeds[0] *= DeadEyeParameter.X_RAY_SPEED;
                data.Speeds[1] *= DeadEyeParameter.X_RAY_SPEED;
                data.LaserObject[0].transform.position = data.AttachTransforms[0].position;
                data.LaserObject[1].transform.position = data.AttachTransforms[1].position;
                data.LaserObject[0].transform.LookAt(data.Positions[0]);
                data.LaserObject[1].transform.LookAt(data.Positions[1]);
                data.InnerState++;
            }
        }
        else if (data.InnerState == 1)
        {
            // Each frame the beams follow their bones and aim at points moving at Speeds, so the
            // two beams sweep inward across each other.
            for (int i = 0; i < 2; i++)
            {
                data.LaserObject[i].transform.position = data.AttachTransforms[i].position;
                data.Positions[i] += data.Speeds[i] * Time.deltaTime;
                data.LaserObject[i].transform.LookAt(data.Positions[i]);
            }
            if (enemy.CurrentAnimTime >= DeadEyeParameter.X_RAY_CHECK_TIME.y)
            {
                data.InnerState++;
                for (int i = 0; i < 2; i++)
                {
                    data.LaserObject[i].SetActive(false);
                }
            }
        }
    }

    public override void End(Enemy enemy)
    {
        MyData data = enemy.StateData[this] as MyData;
        for (int i = 0; i < 2; ++i)
        {
            Pool.sGetInstance().Deallocate(data.LaserObject[i]);
            // After phase 0 the charge effects have already been returned in Update, so they are
            // released here only while still charging.
            if (data.InnerState == 0)
            {
                Pool.sGetInstance().Deallocate(data.PrepareVFX[i]);
            }
        }
    }

    public class MyData : GameUnitStateData
    {
        public int InnerState;

        public Transform[] AttachTransforms = new Transform[2];

        public GameObject[] LaserObject = new GameObject[2];

        public LaserScript[] LaserScript = new LaserScript[2];

        public Vector3[] Positions = new Vector3[2];

        public Vector3[] Speeds = new Vector3[2];

        public GameObject[] PrepareVFX = new GameObject[2];
    }
}
