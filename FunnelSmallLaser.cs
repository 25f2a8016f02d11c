/*
 * A straight-flying laser bolt that damages what it touches. It is deactivated, not destroyed, on
 * floor or wall contact or after five seconds.
 */
using UnityEngine;

public class FunnelSmallLaser : BaseLaserScript {
	
	[System.NonSerialized]	public float Speed;
	
	private float mStartTime;
	
	
	
	private HitCheck mHitCheck = new HitCheck();
	
	
	// Reset
	public void Reset(){
		mHitCheck.Clear();
		mStartTime=Time.time;
	}
	
	// Update is called once per frame
	private void Update () {
		
		// Moves along its own forward axis, so its direction comes from its spawn rotation.
		transform.Translate(Speed*transform.forward*Time.deltaTime,Space.World);
		
		if(Time.time-mStartTime>5){
			gameObject.SetActive(false);
		}
		
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.gameObject.layer==PhysicsLayer.FLOOR
				 || other.gameObject.layer==PhysicsLayer.WALL_AGAINST_BULLET){
			gameObject.SetActive(false);
		}
		// This runs for every contact, including the floor or wall that just deactivated the bolt.
		mHitCheck.OnHit(Attacker,other.gameObject,DamageType,Damage,PlayerDamageType,0);
	}
}
