/*
 * Casts each ray against enemies, remote players and bosses, stopping at a wall or the floor,
 * where it may leave a mark at markRate percent. Penetrating shots keep going within range, up to
 * MAX_PENETRATE_COUNT casts per ray.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletRay : BulletScript
{
	public const int MAX_PENETRATE_COUNT = 8;
	public const int HIT_LAYERS = (1 << PhysicsLayer.ENEMY) | (1 << PhysicsLayer.REMOTE_PLAYER) | (1 << PhysicsLayer.BOSS) | (1 << PhysicsLayer.WALL_AGAINST_BULLET) | (1 << PhysicsLayer.FLOOR);

	public void ShootDetect(DamageProperty damageProperty, List<Ray> listRay, int markRate, ObjectPool shootMarkPool, float range, float deductRate, float damageRate = 1.0f, bool penetrate = false)
	{
		int baseDamage = damageProperty.damage;
		foreach (Ray ray in listRay)
		{
			Vector3 origin = ray.origin;
			float left = range;
			for (int i = 0; i < MAX_PENETRATE_COUNT && left > 0; i++)
			{
				RaycastHit hit;
				if (!Physics.Raycast(new Ray(origin, ray.direction), out hit, left, HIT_LAYERS))
				{
					break;
				}
				int layer = hit.collider.gameObject.layer;
				if (layer == PhysicsLayer.WALL_AGAINST_BULLET || layer == PhysicsLayer.FLOOR)
				{
					if (shootMarkPool != null && Random.Range(0, 100) < markRate)
					{
						shootMarkPool.CreateObject(hit.point + hit.normal * 0.01f, hit.normal);
					}
					break;
				}
				// Damage falls with total distance travelled and is never below 1. Example: base
				// 100, damageRate 1, deductRate 0.01 and distance 30 give 70.
				float distance = range - left + hit.distance;
				damageProperty.damage = Mathf.Max(1, (int)(baseDamage * damageRate * Mathf.Max(0, 1 - deductRate * distance)));
				damageProperty.hitpoint = hit.point;
				HitCollider(hit.collider, damageProperty);
				if (!penetrate)
				{
					break;
				}
				// The next cast starts just past the hit point so the same collider isn't hit
				// again, and that step is taken off the remaining range.
				left -= hit.distance + 0.01f;
				origin = hit.point + ray.direction * 0.01f;
			}
		}
		// Puts back the base damage for the caller after the per-hit values.
		damageProperty.damage = baseDamage;
	}
}
