/*
 * Runs the middle dash phase. Start loops the run animation, heads for the target at a speed
 * chosen by mind state, resets the dash skill's attack and attaches smoke. In InnerState 0, Update
 * follows the target on the navmesh until it is within DASH_LOCK_DISTANCE. It then fixes
 * DashTarget past the target, or short of a wall, and commits to it. In InnerState 1, it switches
 * to the DASH03 state once near DashTarget. Hits are checked every frame, and End stops movement,
 * smoke and sound.
 */
using UnityEngine;

public class DeadEyeRushAttackState2 : EnemyState
{
	public class MyData : GameUnitStateData
	{
		public int InnerState; // 0 : Running, 1 : Triggered attack
		
		public GameObject Vfx;
	};
	
	public DeadEyeRushAttackState2()
    {
    }
	
	public override void Start(Enemy enemy)
	{
		if (!enemy.StateData.ContainsKey(this))
		{
			enemy.StateData.Add(this, new MyData());
		}

		MyData myData = enemy.StateData[this] as MyData;
		DeadEye boss = (DeadEye)enemy;
		
		myData.InnerState = 0;
		enemy.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
		// Speed arrays are indexed by the boss's mind state cast to int.
		enemy.MoveToward(enemy.GetTargetPosition(), boss.DashAttackParameter.DASH_SPEED[(int)boss.GetMindState()]);
		boss.ResetAttack(boss.mSkill.DashAttackSkill);
		
		// VFX
		GameObject obj = (GameObject)UnityEngine.Resources.Load("SW2_Effect/B2_Dash02_smoke");
		myData.Vfx = (GameObject)UnityEngine.Object.Instantiate(obj, enemy.GetPosition(), UnityEngine.Quaternion.identity);
		// Parented to the boss so the smoke travels with the dash; it is instantiated, not pooled,
		// and End destroys it.
		myData.Vfx.transform.parent = enemy.GetTransform();
	}

	public override void Update(Enemy enemy, float deltaTime)
	{		
		MyData myData = enemy.StateData[this] as MyData;
		DeadEye boss = (DeadEye)enemy;
		sDashAttack dashAttackSkill = boss.DashAttackParameter;
		
		if (myData.InnerState == 0)
		{	
			float lockingDistance = dashAttackSkill.DASH_LOCK_DISTANCE;
            // Squared distances are compared, so no square root is taken on each frame while
            // chasing.
            float lockingDistanceSqrt = lockingDistance * lockingDistance;
			float curDst = (enemy.GetPosition() - enemy.GetTargetPosition()).sqrMagnitude;
            if (curDst >= lockingDistanceSqrt)
			{
				enemy.UpdateNavMeshInDash(false, dashAttackSkill.DASH_SPEED[(int)boss.GetMindState()]);
            }
			else
			{
				// もはや位置を更新する
				UnityEngine.Vector3 dir = enemy.GetTargetPosition() - enemy.GetPosition();
				
				float dst = dir.magnitude;
				
				dir = dir.normalized;
				
				// 设置射线来找(假如前方为墙壁——也就是玩家的另一边就是墙壁)
				UnityEngine.Ray ray = new UnityEngine.Ray(enemy.GetPosition() + new UnityEngine.Vector3(0, 0.5f, 0), dir);
	
				int mask = 1 << PhysicsLayer.WALL_AGAINST_PALYER;
				
				UnityEngine.RaycastHit raycastHit = new UnityEngine.RaycastHit();
	
	            // The ray reaches past the target by the overshoot plus the wall margin. Example:
	            // target 8 away, DASH_OVER_DISTANCE 3, margin 1 gives a ray 12 long. A wall hit 10
	            // away sets dst to 9; with no hit, dst becomes 11.
	            if (UnityEngine.Physics.Raycast(ray, out raycastHit, dst + dashAttackSkill.DASH_OVER_DISTANCE + DeadEyeParameter.MINIMUM_DISTANCE_BEFORE_WALL, mask))
				{
					UnityEngine.Vector3 v = enemy.GetPosition() + new UnityEngine.Vector3(0, 0.5f, 0) - raycastHit.point;
					dst = Mathf.Max(0f, v.magnitude - DeadEyeParameter.MINIMUM_DISTANCE_BEFORE_WALL);
				}
				else
				{
					dst += dashAttackSkill.DASH_OVER_DISTANCE;
				}
				
				// DashTarget is fixed once here, and the DASH03 state keeps moving toward it.
				boss.DashTarget = enemy.GetPosition() + dir * dst;
				
				float speed = dashAttackSkill.DASH_SPEED1[(int)boss.GetMindState()];
				
				enemy.MoveToward(boss.DashTarget, speed);
				
				myData.InnerState++;
			}
		}
		else if (myData.InnerState == 1)
		{
			float stopDistance = dashAttackSkill.DASH_STOP_DISTANCE;
            float stopDistanceSqrt = stopDistance * stopDistance;
            float curDst = (enemy.GetPosition() - boss.DashTarget).sqrMagnitude;
            if (curDst < stopDistanceSqrt)
			{
				// 这是最后的移动，请移动到DEAD_EYE_DASH03_ATTACK_STATE
				enemy.SetState(DeadEye.DEAD_EYE_DASH03_ATTACK_STATE, true);
				
				// Moving to 2 keeps the state switch from being issued again if Update runs once
				// more.
				myData.InnerState++;
			}
		}
		
		enemy.CheckHit2(boss.mSkill.DashAttackSkill);
		
		if (enemy.IsAnimationTriggered(0.0f) || enemy.IsAnimationTriggered(0.5f))
		{
			enemy.PlaySound(AudioName.DEADEYE_DASH);
		}
	}

	public override void End(Enemy enemy)
	{
		enemy.StopNavMesh();
		
		MyData myData = enemy.StateData[this] as MyData;
		
		// VFX
		UnityEngine.Object.Destroy(myData.Vfx);
		
		enemy.StopSound(AudioName.DEADEYE_DASH);
	}
}
