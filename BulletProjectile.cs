/*
 * Applies an explosion at a point. Each enemy whose hit collider reaches the radius takes the hit,
 * as do remote players in versus mode, and the attacker itself when hurtSelf is set. An optional
 * penetration set decides whether an id already hit may be hit again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BulletProjectile : BulletScript
{
	public void ExplosionDetect(DamageProperty dp, GameObject directTarget, bool directHit, int force, HashSet<PenerateHitInfo> penetratingTargets, Vector3 position, float radius, bool hurtSelf, bool fromSkill)
	{
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		Player attacker = GetAttacker();
		int baseDamage = dp.damage;
		dp.hitpoint = position;
		dp.isActiveSkill = dp.isActiveSkill || fromSkill;
		// Iterates over a copy, so hits that change the enemy collection don't break the loop.
		foreach (object o in new ArrayList(world.GetEnemies().Values))
		{
			Enemy enemy = o as Enemy;
			if (enemy == null || Vector3.Distance(enemy.GetPosition(), position) > radius + enemy.GetHitColliderRadius() || !CouldHit(penetratingTargets, enemy.EnemyID))
			{
				continue;
			}
			// Damage is reset for each target so one target's bonus doesn't carry over. A direct
			// hit on directTarget adds the direct-hit skill as a fraction: base 100 with 0.25
			// gives 125.
			dp.damage = baseDamage;
			if (directHit && directTarget != null && directTarget == enemy.GetObject() && attacker != null)
			{
				dp.damage = (int)(baseDamage * (1 + attacker.GetSkills().GetSkill(SkillsType.RPG_DIRECT_HIT_DAMAGE_INCREASE)));
			}
			dp.hitForce = (enemy.GetPosition() - position).normalized * force;
			HitEnemy(enemy, dp);
		}
		if (GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			foreach (RemotePlayer rp in world.GetRemotePlayers())
			{
				if (rp != null && Vector3.Distance(rp.GetPosition(), position) <= radius + rp.GetHitColliderRadius() && CouldHit(penetratingTargets, rp.GetChannelID()))
				{
					dp.damage = baseDamage;
					HitRemotePlayer(rp, dp);
				}
			}
		}
		if (hurtSelf && attacker != null && Vector3.Distance(attacker.GetPosition(), position) <= radius)
		{
			dp.damage = baseDamage;
			attacker.OnHit(dp);
		}
		// Puts back the caller's base damage, since dp is shared with the caller.
		dp.damage = baseDamage;
	}

	/// <summary>
	/// With no set there is no limit. A known id defers to its entry's CouldHit, and a new id is
	/// recorded with the current time and may be hit. Enemy ids and channel ids share the set.
	/// </summary>
	protected bool CouldHit(HashSet<PenerateHitInfo> targets, int id)
	{
		if (targets == null)
		{
			return true;
		}
		foreach (PenerateHitInfo info in targets)
		{
			if (info.enemyID == id)
			{
				return info.CouldHit();
			}
		}
		targets.Add(new PenerateHitInfo(id, Time.time));
		return true;
	}
}
