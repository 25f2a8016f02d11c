/*
 * An arcing projectile that hurts what it touches in flight. It disappears with an effect and
 * sound on floor or wall contact, and is removed after ten seconds.
 */
using UnityEngine;

public class ParaHitCheckScript : BaseLaserScript {
	
	[System.NonSerialized]	public Vector3 Speed;	
	[System.NonSerialized]	public float Gravity;
	[System.NonSerialized]	public string Vfx;
	[System.NonSerialized]	public string VfxSound;
	[System.NonSerialized]	public float VfxDuration;
	
	private float mStartTime;
	
	
	
	private HitCheck mHitCheck = new HitCheck();
			
	// Reset
	public void Reset(){
		mHitCheck.Clear();
		mStartTime=Time.time;
	}
	
	// Update is called once per frame
	private void Update () {
		
		Vector3 velocity = Speed;
		Speed.y += Gravity * Time.deltaTime;
		// Uses the same averaged-velocity step as the big snowball, which keeps the arc consistent
		// whatever the frame rate.
		velocity = (velocity + Speed) / 2.0f;
		transform.Translate(velocity*Time.deltaTime,Space.World);
		
		if(Time.time-mStartTime>10){
			Object.Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		
	// Contacts within 0.2 s of Reset are ignored, so the projectile does not react to its launch
	// point.
	if(Time.time-mStartTime>0.2f){
			if(other.gameObject.layer==PhysicsLayer.FLOOR
				|| other.gameObject.layer==PhysicsLayer.WALL_AGAINST_BULLET){
				Object.Destroy(gameObject);
				if(Vfx!=null){
					Pool.sAllocate(Vfx,transform.position,VfxDuration);
				}
				if(VfxSound!=null){
					AudioManager.GetInstance().PlaySoundAt(AudioName.FROSTSTONE_SNOWBALL_END,null,transform.position);
				}
			}
			else{
			
					// Contacts that are neither floor nor wall go to the hit checker.
					mHitCheck.OnHit(Attacker,other.gameObject,DamageType,Damage,PlayerDamageType,0);
			
			}
		}
	}
}
