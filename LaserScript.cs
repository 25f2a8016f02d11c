/*
 * A stationary damage trigger that hits anything touching it at most once per Interval, with
 * knock-back.
 */
using UnityEngine;

public class LaserScript : BaseLaserScript {
	
	public float Interval=0.2f;
	
	private HitCheck mHitCheck = new HitCheck();
	
	// Reset
	void Start () {
		mHitCheck.Clear();
		// Interval is set in the Inspector, and 0.2 s is its default.
		mHitCheck.Interval = Interval;
		mHitCheck.mTransform=transform;
	}
	
	void OnTriggerStay(Collider other) {
			mHitCheck.OnHit(Attacker,other.gameObject,DamageType,Damage,PlayerDamageType,KnockSpeed);
	}

	void OnTriggerEnter(Collider other) {
			mHitCheck.OnHit(Attacker,other.gameObject,DamageType,Damage,PlayerDamageType,KnockSpeed);
	}
}
