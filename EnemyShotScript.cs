/*
 * Moves an enemy projectile each frame along a straight or gravity-bent path. A raycast over each
 * frame's step keeps a fast shot from skipping through the local player, a bullet-blocking wall
 * or, when CheckFloor is set, the floor. A hit from that ray or from a trigger contact goes to
 * Explode, which damages only the local player and then calls Dead. A shot that hits nothing dies
 * after ten seconds. Dead hides or destroys the object and then runs onDead.
 */
using System;
using UnityEngine;

public class EnemyShotScript : MonoBehaviour
{
	[NonSerialized]
	public Enemy attacker;
	[NonSerialized]
	public EnemyType enemyType;
	[NonSerialized]
	public EnemyDamageType damageType = EnemyDamageType.Normal;
	[NonSerialized]
	public PlayerDamageType PlayerDamageType;
	[NonSerialized]
	public TrajectoryType trType = TrajectoryType.Straight;
	[NonSerialized]
	public Vector3 speed;
	[NonSerialized]
	public int attackDamage;
	[NonSerialized]
	public int areaDamage;
	[NonSerialized]
	public float explodeRadius;
	[NonSerialized]
	public bool CheckFloor = true;
	/// <summary>
	/// When set, Dead deactivates the object instead of destroying it, so the object stays in the
	/// scene.
	/// </summary>
	[NonSerialized]
	public bool DoNotDestroy;
	[NonSerialized]
	public Action onDead;

	private const float LIFE_TIME = 10f;

	protected float mCreateTime;

	void Start()
	{
		mCreateTime = Time.time;
	}

	void Update()
	{
		if (trType == TrajectoryType.Parabola)
		{
			speed += Physics.gravity * Time.deltaTime;
		}
		Vector3 step = speed * Time.deltaTime;
		int layerMask = (1 << PhysicsLayer.PLAYER) | (1 << PhysicsLayer.WALL_AGAINST_BULLET);
		if (CheckFloor)
		{
			layerMask |= 1 << PhysicsLayer.FLOOR;
		}
		RaycastHit hit;
		// A zero-length step has no direction to cast along, so the raycast is skipped. The ray
		// reaches exactly this frame's travel, so the shot stops at the hit point instead of
		// moving past a thin wall.
		if (step.sqrMagnitude > 0f && Physics.Raycast(new Ray(transform.position, step), out hit, step.magnitude, layerMask))
		{
			transform.position = hit.point;
			Explode(hit.collider);
			return;
		}
		transform.position += step;
		// Lifetime is checked only on frames with no hit, because a hit has already ended the
		// shot.
		if (Time.time - mCreateTime > LIFE_TIME)
		{
			Dead();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		int layer = other.gameObject.layer;
		if (layer == PhysicsLayer.PLAYER || layer == PhysicsLayer.WALL_AGAINST_BULLET || (CheckFloor && layer == PhysicsLayer.FLOOR))
		{
			Explode(other);
		}
	}

	protected void Explode(Collider other)
	{
		Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		if (player != null)
		{
			if (damageType == EnemyDamageType.Normal)
			{
				if (other != null && other.gameObject.layer == PhysicsLayer.PLAYER)
				{
					player.OnHit(new DamageProperty(attacker, attackDamage, PlayerDamageType));
				}
			}
			else if ((player.GetTransform().position - transform.position).sqrMagnitude < explodeRadius * explodeRadius)
			{
				int damage = (other != null && other.gameObject.layer == PhysicsLayer.PLAYER) ? attackDamage : areaDamage;
				player.OnHit(new DamageProperty(attacker, damage, PlayerDamageType));
			}
		}
		Dead();
	}

	protected void Dead()
	{
		if (DoNotDestroy)
		{
			gameObject.SetActive(false);
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		if (onDead != null)
		{
			onDead();
		}
	}
}
