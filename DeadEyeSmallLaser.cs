/*
 * Moves a small laser at a constant Speed each frame. Each trigger contact is passed to mHitCheck.
 */
using UnityEngine;
using System;

public class DeadEyeSmallLaser : BaseLaserScript 
{
    [NonSerialized]
    public Vector3 Speed;

    HitCheck mHitCheck = new HitCheck();

    /// <summary>
    /// Clears mHitCheck's stored state so a reused laser starts fresh.
    /// </summary>
    public void Reset()
    {
        mHitCheck.Clear();
    }

	// Update is called once per frame
	void Update () 
    {
        transform.Translate(Speed * Time.deltaTime, Space.World);
	}

    void OnTriggerEnter(Collider other)
    {
        // Hitting the floor or a bullet-blocking wall destroys the laser, but the hit on that
        // collider is still passed to mHitCheck in the same call.
        if (other.gameObject.layer == PhysicsLayer.FLOOR || other.gameObject.layer == PhysicsLayer.WALL_AGAINST_BULLET)
            Destroy(gameObject);

        mHitCheck.OnHit(Attacker, other.gameObject, DamageType, Damage, PlayerDamageType, 0.0f);
    }
}
