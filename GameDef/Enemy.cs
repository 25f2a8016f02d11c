/*
 * Finds the enemy root object for a hit collider. It climbs the parents until it reaches an object
 * tagged ENEMY_ROOT or the top of the hierarchy.
 */
using UnityEngine;

namespace GameDef
{
	public class Enemy
	{
		public static GameObject GetRootObjectByCollider(Collider col)
		{
			Transform t = col.transform;
			while (t.parent != null && t.gameObject.tag != TagName.ENEMY_ROOT)
			{
				t = t.parent;
			}
			return t.gameObject;
		}
	}
}
