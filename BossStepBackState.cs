/*
 * Moves a boss straight back from where it faces while it keeps turning toward its target. Its
 * speed eases from a maximum down to a minimum, and the boss goes idle when the step-back
 * animation ends. Start works out the distance and speeds and stores them in per-enemy MyData,
 * which Update reads each frame.
 */
using UnityEngine;

public class BossStepBackState : EnemyState
{
	public class MyData : GameUnitStateData
	{
		public float Speed;
		public float MinSpeed;
		public float Deceleration;
		public Vector3 Destination;
	}

	public BossStepBackState()
	{
	}

	public override void Start(Enemy enemy)
	{
		EnemyBoss boss = enemy as EnemyBoss;
		MyData data = GetData<MyData>(enemy);
		sStepBack stepBack = boss.StepBack;

		enemy.LookAtTargetHorizontal();
		enemy.PlayAnimation(AnimationString.BOSS_STEP_BACK, WrapMode.ClampForever);

		Transform t = enemy.GetTransform();
		Vector3 start = t.position + new Vector3(0f, 0.5f, 0f);
		Vector3 dir = -t.forward;
		float distance = stepBack.BACK_DISTANCE;
		RaycastHit hit;
		// The ray starts half a unit above the feet. A wall within the back distance plus the
		// margin shortens the step so the boss stops MINIMUM_DISTANCE_BEFORE_WALL short of it.
		// Example: distance 5, margin 1, wall hit at 3 gives a step of 2; a negative result is
		// clamped to 0.
		if (Physics.Raycast(new Ray(start, dir), out hit, distance + stepBack.MINIMUM_DISTANCE_BEFORE_WALL, 1 << PhysicsLayer.WALL_AGAINST_PALYER))
		{
			distance = (start - hit.point).magnitude - stepBack.MINIMUM_DISTANCE_BEFORE_WALL;
		}
		distance = Mathf.Max(0f, distance);

		// The speeds scale with distance, so a shorter step also moves slower. The deceleration
		// takes the speed from max to min over BACK_TIME. Example: max 2, min 1, time 0.5 and
		// distance 3 give speed 6, minimum 3 and deceleration 6 per second.
		data.Speed = stepBack.BACK_MAXIMUM_SPEED * distance;
		data.MinSpeed = stepBack.BACK_MINIMUM_SPEED * distance;
		data.Deceleration = (stepBack.BACK_MAXIMUM_SPEED - stepBack.BACK_MINIMUM_SPEED) / stepBack.BACK_TIME * distance;
		data.Destination = t.position + dir * distance;
		enemy.MoveToward(data.Destination, data.Speed);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		MyData data = GetData<MyData>(enemy);
		enemy.LookAtTargetHorizontal();
		if (data.Speed > data.MinSpeed)
		{
			data.Speed = Mathf.Max(data.MinSpeed, data.Speed - data.Deceleration * deltaTime);
			enemy.MoveToward(data.Destination, data.Speed);
		}
		if (!enemy.IsNewState && enemy.AnimationPlayed(AnimationString.BOSS_STEP_BACK, 1.0f))
		{
			enemy.SetState(Enemy.IDLE_STATE, true);
		}
	}

	public override void End(Enemy enemy)
	{
		// Tells the condition graph the move has stopped.
		enemy.HandleMessage(EConditionMessage.EStopMove);
	}
}
