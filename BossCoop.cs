/*
 * Coordinates two bosses that fight together. Init takes their spawn spots from objects tagged
 * BOSS_SPAWN_POINT, and SetBoss pairs them (both must be non-null). Each boss then asks for an
 * attack spot placed relative to its partner.
 */
using UnityEngine;

public class BossCoop
{
	private const float ATTACK_DISTANCE = 8f;

	public Vector3 mBoss1Position;
	public Vector3 mBoss2Position;

	private EnemyBoss mBoss1;
	private EnemyBoss mBoss2;

	public void Init()
	{
		GameObject[] points = GameObject.FindGameObjectsWithTag(TagName.BOSS_SPAWN_POINT);
		// With a single spawn point both bosses share it; with none, both positions stay at zero.
		if (points.Length > 0)
		{
			mBoss1Position = points[0].transform.position;
			mBoss2Position = points[points.Length > 1 ? 1 : 0].transform.position;
		}
	}

	public void SetBoss(EnemyBoss lBoss1, EnemyBoss lBoss2)
	{
		mBoss1 = lBoss1;
		mBoss2 = lBoss2;
		mBoss1.IsInBossCoop = true;
		mBoss2.IsInBossCoop = true;
	}

	private EnemyBoss GetPartner(EnemyBoss enemyBoss)
	{
		return enemyBoss == mBoss1 ? mBoss2 : mBoss1;
	}

	public Vector3 GetAttackPosition(EnemyBoss enemyBoss)
	{
		Vector3 target = enemyBoss.GetTargetPosition();
		EnemyBoss partner = GetPartner(enemyBoss);
		// With a living partner, the spot is ATTACK_DISTANCE past the target on the side away from
		// the partner, so the two flank it. With the partner dead or missing, the direction is
		// flipped, which puts the spot 8 units from the target on the boss's own side.
		Vector3 dir = target - (partner != null && !partner.IsDead ? partner.GetPosition() : enemyBoss.GetPosition());
		dir.y = 0f;
		if (partner == null || partner.IsDead)
		{
			dir = -dir;
		}
		return target + dir.normalized * ATTACK_DISTANCE;
	}

	public void OnGotHitInDash(EnemyBoss enemyBoss)
	{
		EnemyBoss partner = GetPartner(enemyBoss);
		// The partner is sent to idle only on the copy that is the master player.
		if (partner != null && !partner.IsDead && partner.IsMasterPlayer)
		{
			partner.SetState(Enemy.IDLE_STATE, true);
		}
	}
}
