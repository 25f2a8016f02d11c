/*
 * Runs the Crimson Queen dash attack by InnerState in MyData. Step 0 winds up while turning to the
 * target, step 1 dashes toward it along the nav mesh, step 2 carries on to DashTarget, and step 3
 * plays the recovery animation until IsFinish. The dash effect is pooled once per enemy, parented
 * to it and afterwards only toggled. Step 1 advances on the master or through DoResponse, which
 * reads a step number and dash point from a network buffer.
 */
using UnityEngine;

public class CrimsonQueenDashAttackState : EnemyState
{
	public CrimsonQueenDashAttackState()
	{
	}

	public override void Start(Enemy enemy)
	{
		CrimsonQueenDashAttackState.MyData data = base.GetData<CrimsonQueenDashAttackState.MyData>(enemy);
		data.InnerState = 0;
		enemy.PlayAnimation(AnimationString.BOSS_DASH01, WrapMode.ClampForever);
		enemy.LookAtTargetHorizontal();
		// Allocated only when MyData holds none, so re-entering reuses the same object, which End
		// only deactivates.
		if (data.DashVFX == null)
		{
			data.DashVFX = Pool.sAllocate("SW2_Effect/B5_rush", enemy.GetPosition(), enemy.GetTransform().forward);
			data.DashVFX.transform.parent = enemy.GetTransform();
			data.DashVFX.transform.localEulerAngles = Vector3.zero;
			data.DashVFX.SetActive(false);
		}
		enemy.PlaySound(AudioName.CRIMSONQUEEN_DASH01);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
		CrimsonQueenDashAttackState.MyData data = base.GetData<CrimsonQueenDashAttackState.MyData>(enemy);
		CrimsonQueen crimsonQueen = enemy as CrimsonQueen;
		sDashAttack dashAttackParameter = crimsonQueen.DashAttackParameter;
		if (data.InnerState == 0)
		{
			if (enemy.IsAnimationFinish())
			{
				data.InnerState = 1;
				enemy.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
				enemy.MoveToward(enemy.GetTargetPosition(), dashAttackParameter.DASH_SPEED[crimsonQueen.GetMindStateInt()]);
				enemy.ResetAttack(crimsonQueen.mSkill.DashAttackSkill);
				data.DashVFX.SetActive(true);
				enemy.PlaySound(AudioName.CRIMSONQUEEN_DASH02);
			}
			else
			{
				LookAtTargetPosition(enemy, CrimsonQueenParameter.DASH_ROTATE_SPEED);
			}
		}
		else if (data.InnerState == 1)
		{
			enemy.CheckHit2(crimsonQueen.mSkill.DashAttackSkill);
			// While still at least DASH_LOCK_DISTANCE away horizontally the queen keeps steering;
			// inside it the master picks DashTarget with ChooseDashOverPoint and moves to step 2.
			if (enemy.GetHorizontalSqrDistanceFromTarget() >= dashAttackParameter.DASH_LOCK_DISTANCE * dashAttackParameter.DASH_LOCK_DISTANCE)
			{
				enemy.UpdateNavMeshInDash(false, dashAttackParameter.DASH_SPEED[crimsonQueen.GetMindStateInt()]);
			}
			else if (enemy.IsMasterPlayer)
			{
				data.InnerState++;
				data.DashTarget = ChooseDashOverPoint(crimsonQueen, dashAttackParameter, data.InnerState, CrimsonQueenParameter.MINIMUM_DISTANCE_BEFORE_WALL);
			}
		}
		else if (data.InnerState == 2)
		{
			enemy.CheckHit2(crimsonQueen.mSkill.DashAttackSkill);
			// The dash ends within DASH_STOP_DISTANCE of DashTarget, compared squared to avoid a
			// square root.
			if ((enemy.GetPosition() - data.DashTarget).sqrMagnitude < dashAttackParameter.DASH_STOP_DISTANCE * dashAttackParameter.DASH_STOP_DISTANCE)
			{
				data.InnerState++;
				enemy.PlayAnimation(AnimationString.BOSS_DASH03, WrapMode.ClampForever);
			}
		}
	}

	public override void End(Enemy enemy)
	{
		enemy.StopNavMesh();
		CrimsonQueenDashAttackState.MyData data = base.GetData<CrimsonQueenDashAttackState.MyData>(enemy);
		if (data.DashVFX != null)
		{
			data.DashVFX.SetActive(false);
		}
	}

	public override bool IsFinish(GameUnit gameUnit)
	{
		CrimsonQueenDashAttackState.MyData myData = gameUnit.StateData[this] as CrimsonQueenDashAttackState.MyData;
		return myData.InnerState == 3 && gameUnit.IsAnimationFinish();
	}

	public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
	{
		CrimsonQueenDashAttackState.MyData data = base.GetData<CrimsonQueenDashAttackState.MyData>(gameUnit);
		byte b = buffer.ReadByte();
		// The message applies only when its step byte is ahead of the local InnerState, so a
		// repeated or late one is ignored; e.g. byte 2 at local step 1 reads DashTarget, starts
		// the move and sets step 2.
		if ((int)b > data.InnerState)
		{
			data.DashTarget = buffer.ReadVector3();
			CrimsonQueen crimsonQueen = gameUnit as CrimsonQueen;
			sDashAttack dashAttackParameter = crimsonQueen.DashAttackParameter;
			float speed = dashAttackParameter.DASH_SPEED1[crimsonQueen.GetMindStateInt()];
			crimsonQueen.MoveToward(data.DashTarget, speed);
			data.InnerState++;
		}
	}

	public class MyData : GameUnitStateData
	{
		public int InnerState;

		public Vector3 DashTarget;

		public GameObject DashVFX;

		public MyData()
		{
		}
	}
}
