/*
 * Base of bullet hit logic. CreateBullet picks the ray or projectile kind and keeps the owner. The
 * hit helpers apply a hit to an enemy locally, or send a hit request for a remote player. When the
 * owner isn't a Player, the local player counts as the attacker.
 */
using UnityEngine;

public class BulletScript
{
	protected GameUnit mOwner;

	public static BulletScript CreateBullet(BulletType bulletType, GameUnit owner)
	{
		BulletScript bullet;
		if (bulletType == BulletType.Ray)
		{
			bullet = new BulletRay();
		}
		else
		{
			bullet = new BulletProjectile();
		}
		bullet.mOwner = owner;
		return bullet;
	}

	protected Player GetAttacker()
	{
		Player attacker = mOwner as Player;
		if (attacker == null && GameApp.GetInstance().GetGameWorld() != null)
		{
			attacker = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		}
		return attacker;
	}

	protected bool HitEnemy(Enemy enemy, DamageProperty dp)
	{
		if (enemy == null || !enemy.InPlayingState())
		{
			return false;
		}
		int damage = dp.damage;
		float buff = dp.buff;
		// The enemy's hit handling may change damage and buff, so both are put back for later
		// targets of the same shot.
		enemy.HitEnemy(GetAttacker(), dp);
		dp.damage = damage;
		dp.buff = buff;
		return true;
	}

	protected bool HitRemotePlayer(RemotePlayer rp, DamageProperty dp)
	{
		Player attacker = GetAttacker();
		// Players out of play, on the attacker's team or covered by a shield are skipped. Nothing
		// is applied locally; the request carries the hit.
		if (rp == null || !rp.InPlayingState() || rp.IsSameTeam(attacker) || rp.IsInAnyShields(dp))
		{
			return false;
		}
		GameApp.GetInstance().GetNetworkManager().SendRequest(new PlayerHitPlayerRequest(dp, rp.GetChannelID(), 0));
		return true;
	}

	protected bool HitCollider(Collider c, DamageProperty dp)
	{
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		GameObject root = Enemy.GetRootObjectByCollider(c);
		// A collider on the enemy layer, or under a root tagged ENEMY_ROOT, is looked up by the
		// root's name. Remote player and boss layers count only in versus mode.
		if (c.gameObject.layer == PhysicsLayer.ENEMY || root.tag == TagName.ENEMY_ROOT)
		{
			return HitEnemy(world.GetEnemyByID(root.name), dp);
		}
		if ((c.gameObject.layer == PhysicsLayer.REMOTE_PLAYER || c.gameObject.layer == PhysicsLayer.BOSS) && GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			foreach (RemotePlayer rp in world.GetRemotePlayers())
			{
				if (rp != null && rp.GetObject() == root)
				{
					return HitRemotePlayer(rp, dp);
				}
			}
		}
		return false;
	}
}
