/*
 * Moves a projectile each frame along its velocity, optionally turning toward a tracked enemy or
 * player and bending under gravity, and explodes it on a raycast hit or when its life runs out, or
 * splits it after a short delay. Explosion effects and sound play on every copy, while damage is
 * worked out only where isLocal is set, through a projectile bullet's explosion check.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectileScript : MonoBehaviour
{
	public const float TRACKING_TURN_SPEED = 4.0f;
	public const float SPLIT_TIME = 0.3f;
	public const int HIT_LAYERS = (1 << PhysicsLayer.ENEMY) | (1 << PhysicsLayer.REMOTE_PLAYER) | (1 << PhysicsLayer.WALL_AGAINST_BULLET) | (1 << PhysicsLayer.FLOOR);

	public int damage;
	public Vector3 dir;
	public float explodeRadius;
	public float flySpeed;
	public WeaponType GunType;
	public float life;
	public bool isLocal;
	public Vector3 targetPos;
	public float hitForce;
	public Weapon weapon;
	public Enemy trackingEnemy;
	public Player trackingPlayer;
	public bool isMine;
	public bool isSplited;
	public bool isSpliting;
	public bool isUseGravity;
	public EVehicleWeaponType VehicleWeaponType;
	public byte bagIndex;
	public ATVMiniRPG vehicleWeapon;

	protected float mStartTime;
	protected Vector3 mVelocity;

	private void OnEnable()
	{
		mStartTime = Time.time;
		// Zeroing the velocity makes the next Update rebuild it from dir and flySpeed, so a
		// reactivated object takes its new direction.
		mVelocity = Vector3.zero;
	}

	private void Update()
	{
		if (mVelocity == Vector3.zero)
		{
			mVelocity = dir.normalized * flySpeed;
		}
		Vector3 pos = transform.position;
		if (Time.time - mStartTime > life)
		{
			Explode(pos, null);
			return;
		}
		// A splitting projectile is replaced after SPLIT_TIME by the weapon's split pieces,
		// created only on the local side, and is then hidden without exploding.
		if (isSpliting && Time.time - mStartTime > SPLIT_TIME)
		{
			isSpliting = false;
			SplitRPG split = weapon as SplitRPG;
			if (split != null && isLocal)
			{
				split.Split(pos, mVelocity.normalized);
			}
			gameObject.SetActive(false);
			return;
		}
		Vector3 target;
		if (GetTrackingTarget(out target))
		{
			// Blends the heading toward the target by TRACKING_TURN_SPEED times deltaTime, about
			// 0.067 at 60 frames a second, then rescales so the speed stays flySpeed.
			mVelocity = Vector3.Lerp(mVelocity.normalized, (target - pos).normalized, TRACKING_TURN_SPEED * Time.deltaTime).normalized * flySpeed;
		}
		if (isUseGravity)
		{
			mVelocity += Physics.gravity * Time.deltaTime;
		}
		Vector3 step = mVelocity * Time.deltaTime;
		RaycastHit hit;
		// Casting along this frame's step before moving keeps a fast projectile from passing
		// through a thin collider between frames.
		if (step != Vector3.zero && Physics.Raycast(new Ray(pos, step.normalized), out hit, step.magnitude, HIT_LAYERS))
		{
			Explode(hit.point, hit.collider);
			return;
		}
		transform.position = pos + step;
		if (step != Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(step);
		}
	}

	protected bool GetTrackingTarget(out Vector3 target)
	{
		target = Vector3.zero;
		// An enemy target wins over a player one; a player is aimed at one unit above its
		// position.
		if (trackingEnemy != null && trackingEnemy.InPlayingState())
		{
			target = trackingEnemy.GetColliderCenterPosition();
			return true;
		}
		if (trackingPlayer != null && trackingPlayer.InPlayingState())
		{
			target = trackingPlayer.GetPosition() + Vector3.up;
			return true;
		}
		return false;
	}

	protected void Explode(Vector3 pos, Collider hitCollider)
	{
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		world.GetEffectPool(EffectPoolType.W3_ROCKET_BOOM_5).CreateObject(pos, Vector3.zero, Quaternion.identity);
		string sound = weapon != null && !string.IsNullOrEmpty(weapon.ExplodeSoundName) ? weapon.ExplodeSoundName : AudioName.GUN_03_RPG_BOOM;
		AudioManager.GetInstance().PlaySoundAt(sound, pos);
		if (isLocal)
		{
			Player owner = weapon != null && weapon.player != null ? weapon.player : world.GetLocalPlayer();
			DamageProperty dp = weapon != null && weapon.player != null ? weapon.CreateDamageProperty() : new DamageProperty(owner, damage, PlayerDamageType.EXPLOSION);
			dp.damage = damage;
			dp.wType = GunType;
			dp.isLocal = true;
			dp.isVehicle = vehicleWeapon != null;
			dp.vehicleWeaponType = VehicleWeaponType;
			BulletProjectile bullet = BulletScript.CreateBullet(BulletType.Projectile, owner) as BulletProjectile;
			bullet.ExplosionDetect(dp, hitCollider != null ? Enemy.GetRootObjectByCollider(hitCollider) : null, hitCollider != null, (int)hitForce, new HashSet<PenerateHitInfo>(), pos, explodeRadius, false, isMine);
		}
		// Clearing the targets keeps a reactivated object from homing on old ones.
		trackingEnemy = null;
		trackingPlayer = null;
		gameObject.SetActive(false);
	}
}
