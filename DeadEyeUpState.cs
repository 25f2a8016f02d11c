/*
 * Lifts the boss up to the roof. Start stops navmesh movement, sets the rise speeds, finds the
 * roof height with an upward ray, records the start time and detaches the shadow. After
 * ROOF_UP_TIME, Update raises the boss while it is below that height and shrinks the shadow until
 * it is turned off. IsFinish ends the state at roof height. End hides the shadow and plays the
 * landing sound.
 */
using UnityEngine;

public class DeadEyeUpState : EnemyState
{
	public class MyData : GameUnitStateData
	{
		public UnityEngine.Vector3 Speed;
		public UnityEngine.Vector3 SpeedRotate;
		public UnityEngine.Vector3 Position;
		
		public int InnerState;
	};

	public DeadEyeUpState()
    {
    }

	public override void Start(Enemy enemy)
	{
		enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_UP, WrapMode.ClampForever);
		
		enemy.StopNavMesh();
		
		DeadEye boss = (DeadEye)enemy;
		
		if (!enemy.StateData.ContainsKey(this))
		{
			enemy.StateData.Add(this, new MyData());
		}

		MyData myData = enemy.StateData[this] as MyData;
		
		myData.InnerState = 0;
		// Speed is rebuilt on each Start because Update lowers it; SpeedRotate adds extra lift for
		// the early rise and never changes.
		myData.Speed = new UnityEngine.Vector3(0, DeadEyeParameter.ROOF_UP_SPEED, 0);
		myData.SpeedRotate = new UnityEngine.Vector3(0, DeadEyeParameter.ROOF_UP_SPEED + DeadEyeParameter.ROOF_UP_EXTRA_SPEED, 0);
		
		// Find roof
		UnityEngine.Ray ray = new UnityEngine.Ray(enemy.GetPosition() + new UnityEngine.Vector3(0, 0.5f, 0), UnityEngine.Vector3.up);
		
		int mask = 1 << PhysicsLayer.WALL_AGAINST_PALYER;
			
		UnityEngine.RaycastHit raycastHit = new UnityEngine.RaycastHit();
	
        // Roof height comes from a 50-unit upward ray on the wall layer; on a miss, Position keeps
        // its previous value.
        if (UnityEngine.Physics.Raycast(ray, out raycastHit, 50.0f, mask))
		{
			myData.Position = raycastHit.point;
		}
		else
		{
			UnityEngine.Debug.LogError("No roof");
		}					
		
		// Record
		boss.GroundRoofStartTime = UnityEngine.Time.time;
		
		// On roof
		boss.Shadow.transform.parent = null;
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		MyData myData = enemy.StateData[this] as MyData;
		
		if (enemy.CurrentAnimTime >= DeadEyeParameter.ROOF_UP_TIME)
		{			
			UnityEngine.Vector3 pos = enemy.GetTransform().position;
			
			if (pos.y < myData.Position.y)
			{
				DeadEye boss = (DeadEye)enemy;
				
				// Moving...
				if (enemy.CurrentAnimTime <= 0.6f)
				{
					enemy.GetTransform().position = enemy.GetTransform().position + myData.SpeedRotate * UnityEngine.Time.deltaTime;	
				}
				else
				{	
					enemy.GetTransform().position = enemy.GetTransform().position + myData.Speed * UnityEngine.Time.deltaTime;	
				}
				
				// Deceleration applies in both phases, so Speed is already lower when the switch
				// at 0.6 happens.
				myData.Speed.y -= DeadEyeParameter.ROOF_UP_DECELERATE * UnityEngine.Time.deltaTime;
				
				// Scale falls by 2 per second, so a shadow of scale 1 is gone after 0.5 s and is
				// then turned off.
				boss.Shadow.transform.localScale -= UnityEngine.Vector3.one * UnityEngine.Time.deltaTime * 2;
				
				if (boss.Shadow.transform.localScale.x < 0)
				{
					boss.Shadow.transform.localScale = UnityEngine.Vector3.zero;
					boss.SetShadow(false);
				}
			}
		}
	}

	public override void End(Enemy enemy)
	{
		DeadEye boss = (DeadEye)enemy;
		
		boss.SetShadow(false);
		
		enemy.PlaySound(AudioName.DEADEYE_ROOF_DOWN);
	}

	public override bool IsFinish(GameUnit gameUnit)
	{
		MyData myData = gameUnit.StateData[this] as MyData;
		// Finishes once the boss reaches the roof height found in Start.
		return gameUnit.GetTransform().position.y >= myData.Position.y;
	}
}
