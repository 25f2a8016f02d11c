/*
 * Runs a roof attack in which eight beams fire from four bones, two beams per bone, at ground
 * points that then slide toward the target. Start plays the clamped animation, allocates pooled
 * beams and ground markers (hidden) plus four charge effects, and picks mirrored random offsets
 * for the points. Update moves InnerState from 0 to 3 by animation time: it places the markers and
 * shows the beams, then hides the beams, then swaps the markers for damaging ground lasers. Each
 * frame, any visible beam is also re-aimed. End returns the pooled objects; it releases the charge
 * effects only if they are still held.
 */
using UnityEngine;

public class DeadEyeRoofNetLaserState : EnemyState
{
	/// <summary>
	/// Beam count; the bone table pairs two beams per bone, and both the charge effects and the
	/// left/right split use half of it.
	/// </summary>
	public const int LaserNum = 8;

	public class MyData : GameUnitStateData
	{
		/// <summary>
		/// Runs from 0 to 3 in Update; End reads it to tell whether the charge effects are still
		/// held.
		/// </summary>
		public int InnerState; // 0 : Preparing
	
		public UnityEngine.Transform[] AttachTransforms = new UnityEngine.Transform[LaserNum];
		public GameObject[] LaserObject = new GameObject[LaserNum];
		public GameObject[] HintObject = new GameObject[LaserNum];
		public LaserScript[] LaserScript = new LaserScript[LaserNum];
		/// <summary>
		/// Local-space offsets from the enemy, turned into world ground points once, when the beams
		/// fire.
		/// </summary>
		public UnityEngine.Vector3[] StartDirection = new UnityEngine.Vector3[LaserNum];
		/// <summary>
		/// World points the beams aim at; while a beam is visible its point moves by Speeds every
		/// frame.
		/// </summary>
		public UnityEngine.Vector3[] Positions = new UnityEngine.Vector3[LaserNum];
		public UnityEngine.Vector3[] Speeds = new UnityEngine.Vector3[LaserNum];
		public GameObject[] PrepareVFX = new GameObject[LaserNum / 2];
	};
	
	public DeadEyeRoofNetLaserState()
    {
    }

	public override void Start(Enemy enemy)
	{
		enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_RANGE4, WrapMode.ClampForever);
		
		enemy.LookAtTargetHorizontal();
		
		if (!enemy.StateData.ContainsKey(this))
		{
			enemy.StateData.Add(this, new MyData());
		}

		MyData myData = enemy.StateData[this] as MyData;
		
		// Bones are looked up only on first use of this data. Index pairs share a bone, so beams
		// 0–1, 2–3, 4–5 and 6–7 start from the same point.
		if (myData.AttachTransforms[0] == null)
		{
			myData.AttachTransforms[0] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_TAIL_POINT_L);
			myData.AttachTransforms[1] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_TAIL_POINT_L);
			myData.AttachTransforms[2] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_L);
			myData.AttachTransforms[3] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_L);
			myData.AttachTransforms[4] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_TAIL_POINT_R);
			myData.AttachTransforms[5] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_TAIL_POINT_R);
			myData.AttachTransforms[6] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_R);
			myData.AttachTransforms[7] = enemy.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_R);
		}
		
		// Allocate
		for (int i = 0; i < LaserNum; ++i)
		{
			myData.LaserObject[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Roof_Range04");
			myData.HintObject[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Roof_Range04_Ground");
			
			myData.LaserObject[i].SetActive(false);
			myData.HintObject[i].SetActive(false);
		}
		
		// VFX
		for (int i = 0; i < LaserNum / 2; ++i)
		{
			myData.PrepareVFX[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Laser_Charge_small");
			// One charge effect per distinct bone: i * 2 picks the first index of each pair.
			myData.PrepareVFX[i].transform.parent = myData.AttachTransforms[i * 2];
			myData.PrepareVFX[i].transform.localPosition = UnityEngine.Vector3.zero;
		}
		
		myData.InnerState = 0;
		
		// Calculate start direction
		float angle1 = UnityEngine.Random.Range(30.0f, 45.0f);
		// The two directions mirror each other. With angle1 = 30, dir1 ≈ (-0.87, 0, 0.5) and dir2
		// ≈ (0.87, 0, 0.5), both forward and outward in the enemy's local frame.
		UnityEngine.Vector3 dir1 = UnityEngine.Quaternion.Euler(0.0f, angle1, 0.0f) * UnityEngine.Vector3.left;
		UnityEngine.Vector3 dir2 = UnityEngine.Quaternion.Euler(0.0f, -angle1, 0.0f) * UnityEngine.Vector3.right;				
		
		// Each side places four points at 1 to 4 times the spawn distance along its own direction,
		// making a line of marks leading away from the boss.
		myData.StartDirection[0] = dir1 * DeadEyeParameter.DEAD_EYE_NET_RAY_SPAWN_DISTANCE;
		myData.StartDirection[1] = dir1 * DeadEyeParameter.DEAD_EYE_NET_RAY_SPAWN_DISTANCE * 2;
		myData.StartDirection[2] = dir1 * DeadEyeParameter.DEAD_EYE_NET_RAY_SPAWN_DISTANCE * 3;
		myData.StartDirection[3] = dir1 * DeadEyeParameter.DEAD_EYE_NET_RAY_SPAWN_DISTANCE * 4;
		
		myData.StartDirection[4] = dir2 * DeadEyeParameter.DEAD_EYE_NET_RAY_SPAWN_DISTANCE;
		myData.StartDirection[5] = dir2 * DeadEyeParameter.DEAD_EYE_NET_RAY_SPAWN_DISTANCE * 2;
		myData.StartDirection[6] = dir2 * DeadEyeParameter.DEAD_EYE_NET_RAY_SPAWN_DISTANCE * 3;
		myData.StartDirection[7] = dir2 * DeadEyeParameter.DEAD_EYE_NET_RAY_SPAWN_DISTANCE * 4;		
		
		enemy.PlaySound(AudioName.DEADEYE_LASER_LONG0);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{	
		enemy.LookAtTargetHorizontal();
		
		MyData myData = enemy.StateData[this] as MyData;
		
		if (myData.InnerState == 0 && enemy.CurrentAnimTime >= DeadEyeParameter.DEAD_EYE_NET_RAY_CHECK_TIME.x)
		{
			myData.InnerState++;
									
			for (int i = 0; i < LaserNum; ++i)
			{
				// Offsets become world space through the enemy's facing at this moment, then are
				// dropped to the target's height.
				myData.Positions[i] = enemy.GetPosition() + enemy.GetTransform().TransformDirection(myData.StartDirection[i]);
				myData.Positions[i].y = enemy.GetTargetPosition().y; // On ground
			}
			
			// Each side steers as one group. All four left beams share the heading from point 1
			// toward the target, and all four right beams the heading from point 5, so the points
			// in a group travel in parallel. A point already level with the target gets a zero
			// heading and does not move.
			UnityEngine.Vector3 targetDirLeft = enemy.GetTargetPosition() - myData.Positions[1];
			targetDirLeft.y = 0.0f;
			targetDirLeft = targetDirLeft.normalized;
			
			UnityEngine.Vector3 targetDirRight = enemy.GetTargetPosition() - myData.Positions[5];
			targetDirRight.y = 0.0f;
			targetDirRight = targetDirRight.normalized;			
			
			for (int i = 0; i < LaserNum; ++i)
			{
				// Left
				if (i < 4)
				{
					myData.Speeds[i] = targetDirLeft * DeadEyeParameter.DEAD_EYE_NET_RAY_SPEED;
				}
				else
				{
					myData.Speeds[i] = targetDirRight * DeadEyeParameter.DEAD_EYE_NET_RAY_SPEED;
				}
				
				// Markers are placed and oriented only here; they do not follow the moving aim
				// points.
				myData.HintObject[i].transform.position = myData.Positions[i];
				myData.HintObject[i].transform.forward = myData.Speeds[i];
			}
			
			// Show laser
			for (int i = 0; i < LaserNum; ++i)
			{
				myData.LaserObject[i].SetActive(true);
				myData.HintObject[i].SetActive(true);
			}
			
			// Release VFX
			for (int i = 0; i < LaserNum / 2; ++i)
			{
				// The charge effects go back to the pool here, which is why End releases them only
				// while InnerState is still 0.
				Pool.sGetInstance().Deallocate(myData.PrepareVFX[i]);
			}
			
			enemy.PlaySound(AudioName.DEADEYE_ROOF_RANGE04);
		}
		else if (myData.InnerState == 1)
		{
			if (enemy.CurrentAnimTime >= DeadEyeParameter.DEAD_EYE_NET_RAY_LASER_DISAPPEAR_TIME)
			{
				myData.InnerState++;
				
				// Hide laser
				for (int i = 0; i < LaserNum; ++i)
				{
					myData.LaserObject[i].SetActive(false);
				}
			}
		}
		else if (myData.InnerState == 2)
		{
			if (enemy.CurrentAnimTime >= DeadEyeParameter.DEAD_EYE_NET_RAY_CHECK_TIME.y)
			{
				myData.InnerState++;
				
				for (int i = 0; i < LaserNum; ++i)
				{
					myData.HintObject[i].SetActive(false);
					// Each marker is replaced by a damaging ground laser at the marker's position
					// and heading. These objects are not kept in MyData, so End does not return
					// them.
					var groundLaser = Pool.sAllocate("SW2_Effect/B2_Roof_Range04_Groundout", myData.HintObject[i].transform.position);
					groundLaser.transform.forward = myData.HintObject[i].transform.forward;
					groundLaser.GetComponent<LaserScript>().SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.NET_RAY);
					groundLaser.GetComponent<LaserScript>().Attacker = enemy;
				}
				
				enemy.PlaySound(AudioName.DEADEYE_ROOF_RANGE04_END);
			}
		}		
		
		// Update positions
		for (int i = 0; i < LaserNum; ++i)
		{
			// Only visible beams, those in InnerState 1, are moved. Each is pinned to its bone and
			// aimed at its point, which advances by Speeds times Time.deltaTime, not by the
			// deltaTime argument.
			if (myData.LaserObject[i].activeSelf)
			{
				myData.LaserObject[i].transform.position = myData.AttachTransforms[i].position;		
				myData.Positions[i] += myData.Speeds[i] * UnityEngine.Time.deltaTime;
				myData.LaserObject[i].transform.LookAt(myData.Positions[i]);
			}	
		}
	}

	public override void End(Enemy enemy)
	{
		MyData myData = enemy.StateData[this] as MyData;
		
		// Start allocates lasers and markers on every run, so End returns all of them however far
		// the state got.
		foreach (GameObject laser in myData.LaserObject)
		{
			Pool.sGetInstance().Deallocate(laser);
		}
		
		foreach (GameObject hint in myData.HintObject)
		{
			Pool.sGetInstance().Deallocate(hint);
		}
		
		if (myData.InnerState == 0)
		{
			foreach (GameObject prepare in myData.PrepareVFX)
			{
				Pool.sGetInstance().Deallocate(prepare);
			}
		}
	}
}
