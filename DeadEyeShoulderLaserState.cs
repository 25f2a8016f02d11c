/*
 * Fires two beams from the boss's shoulders. The timing lives in a component that keys its data by
 * the calling state, and the enemy state adds the animation and turning. Start caches the shoulder
 * bones, allocates beams with damage info and hidden charge effects, then updates the ground
 * target. Update plays a one-shot dust effect, shows the charge effects, fires the beams at
 * SHOULDER_RAY_CHECK_TIME.x and hides them at SHOULDER_RAY_CHECK_TIME.y, tracking the target until
 * firing. End returns the beams, and the charge effects if they are still held.
 */
using UnityEngine;

public class DeadEyeShoulderLaserComponent : GameUnitStateComponent
{
	public class MyData : GameUnitStateData
	{
		public int InnerState;
		/// <summary>
		/// Guards the one-time dust effect, which is timed apart from InnerState.
		/// </summary>
		public bool HasShownVFX;
		
		public UnityEngine.Transform[] AttachTransforms = new UnityEngine.Transform[2];
		public GameObject[] LaserObject = new GameObject[2];
		public GameObject[] PrepareVFX = new GameObject[2];
	};
	
	public DeadEyeShoulderLaserComponent()
    {
    }

	public void Start(GameUnit gameUnit, GameUnitState state)
	{
		if (!gameUnit.StateData.ContainsKey(state))
		{
			gameUnit.StateData.Add(state, new MyData());
		}

		MyData myData = gameUnit.StateData[state] as MyData;
		
		// Both are reset on each Start because the data object is reused across runs.
		myData.InnerState = 0;
		myData.HasShownVFX = false;
		
		if (myData.AttachTransforms[0] == null)
		{
			myData.AttachTransforms[0] = gameUnit.GetTransform().FindChild(BoneName.DEADEYE_SHOULDER_L);
			myData.AttachTransforms[1] = gameUnit.GetTransform().FindChild(BoneName.DEADEYE_SHOULDER_R);
		}
		
		// Allocate
		for (int i = 0; i < 2; ++i)
		{
			myData.LaserObject[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Range03_Laser");
			
			// Pooled beams may come without a LaserScript, so one is added before the damage
			// setup.
			if (myData.LaserObject[i].GetComponent<LaserScript>() == null)
			{
				myData.LaserObject[i].AddComponent<LaserScript>();
			}
			
			myData.LaserObject[i].GetComponent<LaserScript>().SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.SHOULDER_RAY);
			myData.LaserObject[i].GetComponent<LaserScript>().Attacker = gameUnit;
			myData.LaserObject[i].SetActive(false);
			
			// VFX
			myData.PrepareVFX[i] = Pool.sGetInstance().Allocate("SW2_Effect/B2_Laser_Charge_big");
			myData.PrepareVFX[i].transform.parent = myData.AttachTransforms[i];
			myData.PrepareVFX[i].transform.localPosition = UnityEngine.Vector3.zero;
			// Charge effects start hidden and are shown only when InnerState leaves 0.
			myData.PrepareVFX[i].SetActive(false);
		}
		
		// Update target position
		UpdateTargetPositionOnGround(gameUnit, 200.0f, true, true);
	}
	
	public void Update(GameUnit gameUnit, GameUnitState state)
	{
		MyData myData = gameUnit.StateData[state] as MyData;
		
		if (!myData.HasShownVFX && gameUnit.CurrentAnimTime >= DeadEyeParameter.SHOULDER_RAY_VFX_TIME)
		{
			myData.HasShownVFX = true;
			
			// Show VFX
			GameObject laserDustPrefab = (GameObject)UnityEngine.Resources.Load("SW2_Effect/B2_Range03_Laserdust");
			// The dust is instantiated from Resources with the unit's rotation and is not tracked,
			// so End leaves it alone.
			UnityEngine.Object.Instantiate(laserDustPrefab, gameUnit.GetPosition(), gameUnit.GetTransform().rotation);
		}
		
		if (myData.InnerState == 0)
		{
			// Update target position
			UpdateTargetPositionOnGround(gameUnit, 40.0f, false, true);
			
			if (gameUnit.CurrentAnimTime >= DeadEyeParameter.SHOULDER_RAY_PREPARE_VFX_SHOW_TIME)
			{
				gameUnit.PlaySound(AudioName.DEADEYE_RANGE03);
				
				myData.InnerState++;
				
				for (int i = 0; i < 2; ++i)
				{
					myData.PrepareVFX[i].SetActive(true);
				}
			}
		}
		else if (myData.InnerState == 1)
		{
			// Update target position
			UpdateTargetPositionOnGround(gameUnit, 40.0f, false, true);
			
			if (gameUnit.CurrentAnimTime >= DeadEyeParameter.SHOULDER_RAY_CHECK_TIME.x)
			{
				for (int i = 0; i < 2; ++i)
				{
					myData.LaserObject[i].SetActive(true);
					myData.LaserObject[i].transform.position = myData.AttachTransforms[i].position;		
	
					// The aim point lies straight ahead along the unit's facing, at the current
					// distance to the target. Enemy units aim one unit above it; other units aim
					// at the target itself. The beams are placed and aimed only once, here.
					UnityEngine.Vector3 target = gameUnit.GetPosition() + gameUnit.GetTransform().forward * UnityEngine.Vector3.Magnitude(gameUnit.GetPosition() - gameUnit.GetTargetPosition());
	
					if (gameUnit.GameUnitType  == EGameUnitType.ENEMY)
					{
						myData.LaserObject[i].transform.LookAt(target + UnityEngine.Vector3.up);
					}
					else
					{
						myData.LaserObject[i].transform.LookAt(gameUnit.GetTargetPosition());
					}
					
					// VFX
					Pool.sGetInstance().Deallocate(myData.PrepareVFX[i]);
				}
				
				myData.InnerState++;
			}
		}
		else if (myData.InnerState == 2)
		{
			if (gameUnit.CurrentAnimTime >= DeadEyeParameter.SHOULDER_RAY_CHECK_TIME.y)
			{
				myData.InnerState++;
				
				for (int i = 0; i < 2; ++i)
				{
					myData.LaserObject[i].SetActive(false);
				}
			}
		}
	}
	
	public void End(GameUnit gameUnit, GameUnitState state)
	{
		MyData myData = gameUnit.StateData[state] as MyData;
		
		for (int i = 0; i < 2; ++i)
		{
			Pool.sGetInstance().Deallocate(myData.LaserObject[i]);
			
			// From InnerState 2 on, the charge effects were already returned when the beams fired.
			if (myData.InnerState <= 1)
				Pool.sGetInstance().Deallocate(myData.PrepareVFX[i]);
		}		
	}
}

public class DeadEyeShoulderLaserState : EnemyState
{
	/// <summary>
	/// The component keeps no per-unit data; everything is stored in StateData under this state, so
	/// one instance serves any enemy.
	/// </summary>
	private DeadEyeShoulderLaserComponent component = new DeadEyeShoulderLaserComponent();
	
	public DeadEyeShoulderLaserState()
    {
    }
	
	public override void Start(Enemy enemy)
	{
		enemy.PlayAnimation(AnimationString.DEAD_EYE_SHOULDER_RAY, WrapMode.ClampForever);
		
		enemy.LookAtTargetHorizontal();
		
		component.Start(enemy, this);
	}
	
	public override void Update(Enemy enemy, float deltaTime)
	{
		DeadEyeShoulderLaserComponent.MyData myData = enemy.StateData[this] as DeadEyeShoulderLaserComponent.MyData;
				
		// Turning toward the target each frame matters, because the beam aim point is built from
		// the unit's forward.
		LookAtTargetPosition(enemy, DeadEyeParameter.SHOULDER_RAY_ROTATE_SPEED);
		
		component.Update(enemy, this);
	}

	public override void End(Enemy enemy)
	{
		component.End(enemy, this);
	}
}
