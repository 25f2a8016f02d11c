/*
 * Fires two beams, one from each back bone, whose aim points sweep across the target in an X.
 * Start allocates the pooled beams with damage info set, hides them, and puts a charge effect on
 * each bone. At ROOF_X_RAY_CHECK_TIME.x, Update shows the beams, releases the charge effects and
 * sets up the two sweeps. Until ROOF_X_RAY_CHECK_TIME.y it moves the aim points, then it hides the
 * beams. End returns the beams, and also the charge effects if firing never began.
 */
using UnityEngine;

public class DeadEyeRoofXLaserState : EnemyState
{
	public class MyData : GameUnitStateData
	{
		public int InnerState; // 0 : Preparing
	
		/// <summary>
		/// Index 0 is the left back bone and 1 the right; the beams and charge effects use the same
		/// indexes.
		/// </summary>
		public UnityEngine.Transform[] AttachTransforms = new UnityEngine.Transform[2];
		public GameObject[] LaserObject = new GameObject[2];
		public UnityEngine.Vector3[] Positions = new UnityEngine.Vector3[2];
		public UnityEngine.Vector3[] Speeds = new UnityEngine.Vector3[2];
		public GameObject[] PrepareVFX = new GameObject[2];
	};
	
	public DeadEyeRoofXLaserState()
    {
    }
	
	public override void Start(Enemy enemy)
	{
		enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_RANGE1, WrapMode.ClampForever);
		
		enemy.LookAtTargetHorizontal();
		
		if (!enemy.StateData.ContainsKey(this))
		{
			enemy.StateData.Add(this, new MyData());
		}

		MyData myData = enemy.StateData[this] as MyData;
		
		if (myData.AttachTransforms[0] == null)
		{
			myData.AttachTransforms[0] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_L);
			myData.AttachTransforms[1] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_R);
		}
		
		// Allocate
		for (int i = 0; i < 2; ++i)
		{
			myData.LaserObject[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Range01_Laser");
			
			// A pooled beam may have no LaserScript yet, so one is added before its damage info
			// and attacker are set.
			if (myData.LaserObject[i].GetComponent<LaserScript>() == null)
			{
				myData.LaserObject[i].AddComponent<LaserScript>();
			}
			
			myData.LaserObject[i].GetComponent<LaserScript>().SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.ROOF_X_RAY);
			myData.LaserObject[i].GetComponent<LaserScript>().Attacker = enemy;
			myData.LaserObject[i].SetActive(false);
			
			// VFX
			myData.PrepareVFX[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Laser_Charge_small");
			myData.PrepareVFX[i].transform.parent = myData.AttachTransforms[i];
			myData.PrepareVFX[i].transform.localPosition = UnityEngine.Vector3.zero;
		}
		
		myData.InnerState = 0;
		
		enemy.PlaySound(AudioName.DEADEYE_LASER_LONG0);
	}
	
	public override void Update(Enemy enemy, float deltaTime)
	{	
		enemy.LookAtTargetHorizontal();
		
		MyData myData = enemy.StateData[this] as MyData;
		
		if (myData.InnerState == 0 && enemy.CurrentAnimTime >= DeadEyeParameter.ROOF_X_RAY_CHECK_TIME.x)
		{
			enemy.PlaySound(AudioName.DEADEYE_LASER_LONG1);
			
			for (int i = 0; i < 2; ++i)
			{
				myData.LaserObject[i].SetActive(true);
				
				// VFX
				Pool.sGetInstance().Deallocate(myData.PrepareVFX[i]);
			}
								
			UnityEngine.Vector3 direction = enemy.GetTargetPosition() - enemy.GetPosition();
			// Distance is taken in 3D before the height is dropped. InverseLerp clamps it to 0..1,
			// so at 20 units the aim shifts back toward the boss by half of ROOF_X_RAY_OFFSET, and
			// at 40 or more by all of it.
			float deltaPosition = UnityEngine.Mathf.InverseLerp(0.0f, 40.0f, direction.magnitude) * DeadEyeParameter.ROOF_X_RAY_OFFSET;
			direction.y = 0.0f;
			direction = direction.normalized;

			// The two sweep directions lie 45° either side of the boss-to-target line.
			myData.Speeds[0] = UnityEngine.Quaternion.Euler(0, -45, 0) * direction;
			myData.Speeds[1] = UnityEngine.Quaternion.Euler(0, 45, 0) * direction;
			
			// Each aim point starts 10 units behind the shifted target point along its own sweep
			// direction. At equal speed, both points reach that point at the same moment, which
			// draws an X.
			myData.Positions[0] = -myData.Speeds[0] * 10.0f + enemy.GetTargetPosition() - deltaPosition * direction;
			myData.Positions[1] = -myData.Speeds[1] * 10.0f + enemy.GetTargetPosition() - deltaPosition * direction;
			
			myData.Speeds[0] *= DeadEyeParameter.ROOF_X_RAY_SPEED;
			myData.Speeds[1] *= DeadEyeParameter.ROOF_X_RAY_SPEED;

			myData.LaserObject[0].transform.position = myData.AttachTransforms[0].position;
			myData.LaserObject[1].transform.position = myData.AttachTransforms[1].position;

			myData.LaserObject[0].transform.LookAt(myData.Positions[0]);
			myData.LaserObject[1].transform.LookAt(myData.Positions[1]);
			
			myData.InnerState++;
		}
		else if (myData.InnerState == 1)
		{
			for (int i = 0; i < 2; ++i)
			{
				// While firing, each beam stays pinned to its bone and follows its aim point,
				// which moves with Time.deltaTime.
				myData.LaserObject[i].transform.position = myData.AttachTransforms[i].position;		
				myData.Positions[i] += myData.Speeds[i] * UnityEngine.Time.deltaTime;
				myData.LaserObject[i].transform.LookAt(myData.Positions[i]);
			}	
			
			if (enemy.CurrentAnimTime >= DeadEyeParameter.ROOF_X_RAY_CHECK_TIME.y)
			{
				myData.InnerState++;
				
				for (int i = 0; i < 2; ++i)
				{
					myData.LaserObject[i].SetActive(false);
				}
			}
		}
	}

	public override void End(Enemy enemy)
	{
		MyData myData = enemy.StateData[this] as MyData;
		
		for (int i = 0; i < 2; ++i)
		{
			Pool.sGetInstance().Deallocate(myData.LaserObject[i]);
			
			// VFX
			if (myData.InnerState == 0)
				Pool.sGetInstance().Deallocate(myData.PrepareVFX[i]);
		}		
	}
}
