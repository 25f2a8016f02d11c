/*
 * A boss fireball that flies in a straight line at Speed and is destroyed 10 s after Reset. When
 * it touches the floor, a bullet-blocking wall or a player, it deals area damage around its
 * position, places an optional effect on the floor beneath it and plays an optional sound. Reset
 * must be called on spawn, because both timers measure from mStartTime.
 */
using UnityEngine;

public class CerberliskBigFireBallScript : BaseLaserScript
{
	[System.NonSerialized] public Vector3 Speed;
	[System.NonSerialized] public float ExplodeRadius;
	[System.NonSerialized] public string Vfx;
	[System.NonSerialized] public string VfxSound;
	[System.NonSerialized] public float VfxDuration;

	private float mStartTime;

	private HitCheck mHitCheck = new HitCheck();

	public void Reset()
	{
		mHitCheck.Clear();
		mStartTime = Time.time;
	}

	private void Update()
	{
		transform.Translate(Speed * Time.deltaTime, Space.World);
		if (Time.time - mStartTime > 10)
		{
			Object.Destroy(gameObject);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Contacts in the first 0.1 s are ignored, so the ball does not burst at its spawn point.
		if (Time.time - mStartTime > 0.1f)
		{
			if (other.gameObject.layer == PhysicsLayer.FLOOR
				|| other.gameObject.layer == PhysicsLayer.WALL_AGAINST_BULLET
				|| other.gameObject.layer == PhysicsLayer.PLAYER
				|| other.gameObject.layer == PhysicsLayer.REMOTE_PLAYER)
			{
				// Unity destroys the object at the end of the frame, so the damage and effects
				// below still run.
				Object.Destroy(gameObject);
				// The radius is squared for the hit check, so 5 becomes 25.
				mHitCheck.CheckHit(Attacker, transform.position, ExplodeRadius * ExplodeRadius, DamageType, Damage, PlayerDamageType);
				if (!string.IsNullOrEmpty(Vfx))
				{
					// Casts down from one unit above the ball, up to 10 units, against the floor
					// only, so the effect lands on the ground. With no floor there, no effect is
					// placed.
					Ray ray = new Ray(transform.position + Vector3.up, Vector3.down);
					RaycastHit rayHit;
					if (Physics.Raycast(ray, out rayHit, 10, (1 << PhysicsLayer.FLOOR)))
					{
						Pool.sAllocate(Vfx, rayHit.point, VfxDuration);
					}
				}
				if (VfxSound != null)
				{
					AudioManager.GetInstance().PlaySoundAt(VfxSound, transform.position);
				}
			}
		}
	}
}
