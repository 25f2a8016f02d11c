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
			Vector3 vector = enemy.GetPosition() - position;
			vector.y = 0f;
			if (vector.sqrMagnitude > laserRadius * laserRadius)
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
		float num = float.MaxValue;
		int num2 = -1;
		for (int i = 0; i < data.Funnels.Count; i++)
		{
			Vector3 vector2 = data.Funnels[i].GetPosition() - position;
			float sqrMagnitude = vector2.sqrMagnitude;
			if (sqrMagnitude < num)
			{
				num2 = i;
				num = sqrMagnitude;
			}
		}
		Funnel funnel = data.Funnels[num2];
		Vector3 vector3 = position - data.Funnels[num2].GetPosition();
		vector3.y = 0f;
		Vector3 vector4 = enemy.GetPosition() - data.Funnels[num2].GetPosition();
		vector4.y = 0f;
		Vector3 normalized = vector3.normalized;
		Vector3 vector5 = Vector3.Cross(normalized, vector4);
		float magnitude = vector5.magnitude;
		float num3 = Mathf.Sqrt(laserRadius * laserRadius - magnitude * magnitude);
		if (data.AttackNum > 0)
		{
			num3 *= 2f;
		}
		Vector3 position2 = enemy.GetPosition();
		position2.y = data.Funnels[num2].GetPosition().y;
		Vector3 end = funnel.GetPosition() + normalized * num3 - position2;
		float num4 = 360f / (float)data.Funnels.Count;
		for (int j = 0; j < data.Funnels.Count; j++)
		{
			Vector3 vector6 = Quaternion.Euler(0f, num4 * (float)j, 0f) * end;
			int index = (num2 + j) % data.Funnels.Count;
			data.EndPositions[index] = position2 + vector6;
		}
		data.AttackNum++;
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && enemy.IsMasterPlayer)
		{
			EnemyStateDataRequest enemyStateDataRequest = new EnemyStateDataRequest((int)enemy.EnemyID, enemy.GetConditionStateId(this));
			enemyStateDataRequest.Data.AddByte((byte)data.InnerState);
			enemyStateDataRequest.Data.AddByte((byte)data.AttackNum);
			enemyStateDataRequest.Data.AddByte((byte)data.EndPositions.Count);
			foreach (Vector3 vector7 in data.EndPositions)
			{
				enemyStateDataRequest.Data.AddShort((short)(vector7.x * 10f));
				enemyStateDataRequest.Data.AddShort((short)(vector7.y * 10f));
				enemyStateDataRequest.Data.AddShort((short)(vector7.z * 10f));
			}
			GameApp.GetInstance().GetNetworkManager().SendRequest(enemyStateDataRequest);
		}
	}

	public void CalculateDirectionSimple(Enemy enemy, CrimsonQueenBaseFunnelLaserState.MyData data, float radius)
	{
		Vector3 vector = enemy.GetTransform().forward * radius;
		float num = 360f / (float)data.Funnels.Count;
		for (int i = 0; i < data.Funnels.Count; i++)
		{
			Vector3 point = Quaternion.Euler(0f, num * (float)i, 0f) * vector;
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
