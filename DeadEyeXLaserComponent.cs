/*
 * Runs a two-beam sweeping laser attack across a unit state's start, per-frame update and end
 * calls. Start takes two laser objects and two charge effects from the pool, keeps them in a
 * MyData stored in the unit's StateData under the state, and pins the charge effects to the left
 * and right back bones. Update is a small phase machine: phase 0 waits for the animation to reach
 * X_RAY_CHECK_TIME.x and then fires, phase 1 sweeps the two aim points until X_RAY_CHECK_TIME.y,
 * and phase 2 idles. Start must run before Update and End, because both read StateData[state]
 * directly.
 */
using UnityEngine;

public class DeadEyeXLaserComponent : GameUnitStateComponent
{
	#region MyData
	/// <summary>
	/// Per-unit, per-state storage. Each array holds a left entry at index 0 and a right entry at
	/// index 1. InnerState is 0 while charging, 1 while sweeping and 2 once the beams are hidden.
	/// </summary>
	public class MyData : GameUnitStateData
	{
		public int InnerState = 0;
		
		public Transform[] AttachTransforms = new Transform[2];
		public GameObject[] LaserObject = new GameObject[2];
		public LaserScript[] LaserScript = new LaserScript[2];
		
		public Vector3[] Positions = new Vector3[2];
		public Vector3[] Speeds = new Vector3[2];
		
		public GameObject[] PrepareVFX = new GameObject[2];
	}
	#endregion
	
	public void Start(GameUnit gameUnit, GameUnitState state, bool isModifyRadius = false)
	{
		if (!gameUnit.StateData.ContainsKey(state))
			gameUnit.StateData.Add(state, new MyData());
		
		MyData data = gameUnit.StateData[state] as MyData;
		
		// MyData stays in StateData between uses, so the two bones are looked up only on the first
		// Start for this unit.
		if (data.AttachTransforms[0] == null)
		{
			data.AttachTransforms[0] = gameUnit.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_L);
			data.AttachTransforms[1] = gameUnit.GetTransform().FindChild(BoneName.DEADEYE_LASER_BACK_POINT_R);
		}
		
		for (int i = 0; i < 2; i++)
		{
			data.LaserObject[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Range01_Laser");
			// A pooled object may already carry a LaserScript from an earlier allocation, so one
			// is added only when it is missing.
			if (data.LaserObject[i].GetComponent<LaserScript>() == null)
			{
				data.LaserObject[i].AddComponent<LaserScript>();
			}
			data.LaserObject[i].GetComponent<LaserScript>().SetDamageInfo(
				DeadEyeParameter.GetInstance(), 
				(int)DeadEyeParameter.DamageParameterIndex.X_RAY_DAMAGE);
			data.LaserObject[i].GetComponent<LaserScript>().Attacker = gameUnit;
			
			if (isModifyRadius)
			{
				data.LaserObject[i].GetComponent<LaserScript>().SetRadius(2.0f);
			}
			
			// The beams stay hidden through the charge phase; Update turns them on when the phase
			// ends.
			data.LaserObject[i].SetActive(false);
			
			data.PrepareVFX[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Laser_Charge_small");
			data.PrepareVFX[i].transform.parent = data.AttachTransforms[i];
			data.PrepareVFX[i].transform.localPosition = Vector3.zero;
			
			// This call sits inside the loop, so the sound is played once for each beam.
			gameUnit.PlaySound(AudioName.DEADEYE_LASER_LONG0);
		}
		
		data.InnerState = 0;
		
		UpdateTargetPositionOnGround(gameUnit, 20.0f, true);
	}
	
	public void Update(GameUnit gameUnit, GameUnitState state)
	{
		MyData data = gameUnit.StateData[state] as MyData;
		
		if (data.InnerState == 0)
		{
			UpdateTargetPositionOnGround(gameUnit, 20.0f, false);
			
			if (gameUnit.CurrentAnimTime >= DeadEyeParameter.X_RAY_CHECK_TIME.x)
			{
				gameUnit.PlaySound(AudioName.DEADEYE_LASER_LONG1);
				UpdateTargetPositionOnGround(gameUnit, 20.0f, true);
				
				for (int i = 0; i < 2; i++)
				{
					data.LaserObject[i].SetActive(true);
					
					// The charge effects go back to the pool here, which is why End releases them
					// only while InnerState is still 0.
					Pool.sGetInstance().Deallocate(data.PrepareVFX[i]);
				}
				
				Vector3 deltaPosition = gameUnit.GetTargetPosition() - gameUnit.GetPosition();
				// InverseLerp clamps to 0..1 and measures the full 3D distance before y is
				// cleared. A target 20 units away gives half of ROOF_X_RAY_OFFSET, and 40 or more
				// units gives the full offset.
				float offsetMagnitude = DeadEyeParameter.ROOF_X_RAY_OFFSET * Mathf.InverseLerp(0.0f, 40.0f, deltaPosition.magnitude);
				deltaPosition.y = 0.0f;
				deltaPosition = deltaPosition.normalized;
				
				// Each beam is turned 45 degrees to opposite sides of the facing direction, so the
				// two sweeps cross. For a facing of +Z, Speeds[0] is about (-0.707, 0, 0.707).
				data.Speeds[0] = Quaternion.Euler(0, -45, 0) * deltaPosition;
				data.Speeds[1] = Quaternion.Euler(0, 45, 0) * deltaPosition;
				
				// Each aim point starts 10 units back along its own sweep direction from the
				// target, pulled toward the unit by offsetMagnitude. It therefore reaches the
				// shifted target after 10 / X_RAY_SPEED seconds.
				data.Positions[0] = -data.Speeds[0] * 10f + gameUnit.GetTargetPosition() - offsetMagnitude * deltaPosition;
				data.Positions[1] = -data.Speeds[1] * 10f + gameUnit.GetTargetPosition() - offsetMagnitude * deltaPosition;

				// The vectors are scaled only after the start points are set, so the 10-unit
				// back-off above uses unit-length directions.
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
			for (int i = 0; i < 2; i++)
			{
				// The beam origin is set again every frame so that it follows the animated bones.
				data.LaserObject[i].transform.position = data.AttachTransforms[i].position;
				
				data.Positions[i] += data.Speeds[i] * Time.deltaTime;
				data.LaserObject[i].transform.LookAt(data.Positions[i]);
			}
			
			// Phase 2 has no branch in Update, so the hidden beams stay allocated until End
			// returns them to the pool.
			if (gameUnit.CurrentAnimTime >= DeadEyeParameter.X_RAY_CHECK_TIME.y)
			{
				data.InnerState++;
				
				for (int i = 0; i < 2; i++)
				{
					data.LaserObject[i].SetActive(false);
				}
			}
		}
	}
	
	public void End(GameUnit gameUnit, GameUnitState state)
	{
		MyData data = gameUnit.StateData[state] as MyData;
		for (int i = 0; i < 2; i++)
		{
			Pool.sGetInstance().Deallocate(data.LaserObject[i]);
			if (data.InnerState == 0)
				Pool.sGetInstance().Deallocate(data.PrepareVFX[i]);
		}
	}
}
