/*
 * Shared base for Crimson Queen funnel laser states, which keep per-enemy progress in MyData and
 * call one of two methods to fill EndPositions with one end point per funnel. CalculateDirection
 * picks an aim point near the target, or a random one, and points the nearest funnel at it. It
 * then spreads the other funnels' end points evenly around the enemy. On a multiplayer master it
 * sends the result to the network manager. CalculateDirectionSimple instead fans points out from
 * the enemy's forward direction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CrimsonQueenBaseFunnelLaserState : EnemyState
{
	public CrimsonQueenBaseFunnelLaserState()
	{
	}

	public void CalculateDirection(Enemy enemy, CrimsonQueenBaseFunnelLaserState.MyData data, float laserRadius)
	{
		data.MoveSpeed = CrimsonQueenParameter.FUNNEL_LASER_MOVE_SPEED;
		Vector3 position;
		if (enemy.GetTarget() != null)
		{
			position = enemy.GetTarget().GetPosition();
			Vector3 targetOffset = enemy.GetPosition() - position;
			targetOffset.y = 0f;
			// A target farther than laserRadius horizontally, like a missing target, is replaced
			// by a random horizontal point at 0.8 of the radius, so the aim point stays inside the
			// circle.
			if (targetOffset.sqrMagnitude > laserRadius * laserRadius)
			{
				Vector3 onUnitSphere = UnityEngine.Random.onUnitSphere;
				onUnitSphere.y = 0f;
				position = enemy.GetPosition() + onUnitSphere * laserRadius * 0.8f;
			}
		}
		else
		{
			Vector3 onUnitSphere2 = UnityEngine.Random.onUnitSphere;
			onUnitSphere2.y = 0f;
			position = enemy.GetPosition() + onUnitSphere2 * laserRadius * 0.8f;
		}
		float nearestSqrDistance = float.MaxValue;
		int nearestIndex = -1;
		for (int i = 0; i < data.Funnels.Count; i++)
		{
			Vector3 funnelOffset = data.Funnels[i].GetPosition() - position;
			float sqrMagnitude = funnelOffset.sqrMagnitude;
			if (sqrMagnitude < nearestSqrDistance)
			{
				nearestIndex = i;
				nearestSqrDistance = sqrMagnitude;
			}
		}
		// Funnels must not be empty here, since nearestIndex would still be -1.
		Funnel funnel = data.Funnels[nearestIndex];
		Vector3 funnelToTarget = position - data.Funnels[nearestIndex].GetPosition();
		funnelToTarget.y = 0f;
		Vector3 funnelToEnemy = enemy.GetPosition() - data.Funnels[nearestIndex].GetPosition();
		funnelToEnemy.y = 0f;
		Vector3 normalized = funnelToTarget.normalized;
		// The cross product's length is the enemy's distance from the funnel's aim line, so the
		// Sqrt is half the chord that line cuts from the circle of laserRadius around the enemy.
		Vector3 cross = Vector3.Cross(normalized, funnelToEnemy);
		float magnitude = cross.magnitude;
		float laserLength = Mathf.Sqrt(laserRadius * laserRadius - magnitude * magnitude);
		if (data.AttackNum > 0)
		{
			laserLength *= 2f;
		}
		Vector3 enemyPosition = enemy.GetPosition();
		enemyPosition.y = data.Funnels[nearestIndex].GetPosition().y;
		Vector3 end = funnel.GetPosition() + normalized * laserLength - enemyPosition;
		// The end offset from the enemy is turned in equal steps starting at the nearest funnel
		// and wrapping with modulo; e.g. 4 funnels get 0, 90, 180 and 270 degrees.
		float angleStep = 360f / (float)data.Funnels.Count;
		for (int j = 0; j < data.Funnels.Count; j++)
		{
			Vector3 rotatedEnd = Quaternion.Euler(0f, angleStep * (float)j, 0f) * end;
			int index = (nearestIndex + j) % data.Funnels.Count;
			data.EndPositions[index] = enemyPosition + rotatedEnd;
		}
		data.AttackNum++;
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && enemy.IsMasterPlayer)
		{
			EnemyStateDataRequest enemyStateDataRequest = new EnemyStateDataRequest((int)enemy.EnemyID, enemy.GetConditionStateId(this));
			enemyStateDataRequest.Data.AddByte((byte)data.InnerState);
			enemyStateDataRequest.Data.AddByte((byte)data.AttackNum);
			enemyStateDataRequest.Data.AddByte((byte)data.EndPositions.Count);
			foreach (Vector3 endPosition in data.EndPositions)
			{
				// Coordinates go out as shorts in tenths, truncated, so 12.34 becomes 123, and
				// values must stay within about ±3276.7.
				enemyStateDataRequest.Data.AddShort((short)(endPosition.x * 10f));
				enemyStateDataRequest.Data.AddShort((short)(endPosition.y * 10f));
				enemyStateDataRequest.Data.AddShort((short)(endPosition.z * 10f));
			}
			GameApp.GetInstance().GetNetworkManager().SendRequest(enemyStateDataRequest);
		}
	}

	public void CalculateDirectionSimple(Enemy enemy, CrimsonQueenBaseFunnelLaserState.MyData data, float radius)
	{
		Vector3 offset = enemy.GetTransform().forward * radius;
		float angleStep = 360f / (float)data.Funnels.Count;
		for (int i = 0; i < data.Funnels.Count; i++)
		{
			Vector3 point = Quaternion.Euler(0f, angleStep * (float)i, 0f) * offset;
			point.y = 0f;
			data.EndPositions[i] = data.Funnels[i].GetPosition() + point;
		}
	}

	public class MyData : GameUnitStateData
	{
		public int InnerState;

		public int InnerState2;

		public List<Vector3> EndPositions = new List<Vector3>();

		public List<Funnel> Funnels;

		public Vector3 StartPosition;

		public float MoveSpeed;

		public int AttackNum;

		public float BeeFlyBackStartTime;

		public MyData()
		{
		}
	}
}
