/*
 * A thrown snowball that arcs under gravity and is removed after ten seconds. On landing it
 * damages everyone within the explode radius, and it can place a ground effect and play a sound.
 */
using UnityEngine;

public class FrostStoneBigSnowBallScript : BaseLaserScript {
	
	[System.NonSerialized] public Vector3 Speed;
	[System.NonSerialized] public float Gravity;
	[System.NonSerialized] public float ExplodeRadius;
	[System.NonSerialized]public string Vfx;
	[System.NonSerialized]public string VfxSound;
	[System.NonSerialized]public float VfxDuration;
	
	private float mStartTime;
	
	private HitCheck mHitCheck = new HitCheck();
	
	// Reset
	public void Reset(){
		mHitCheck.Clear();
		mStartTime=Time.time;
	}
	
	private void Update () {
		
		// Move a bullet
		Vector3 velocity = Speed;
		Speed.y += Gravity * Time.deltaTime;
		// Moves by the average of the old and new velocity. For example, with Speed.y 10, Gravity
		// -20 and a 0.1 s frame, Speed.y becomes 8 and the step uses 9, so the ball moves 0.9 up.
		velocity = (velocity + Speed) / 2.0f;
		transform.Translate(velocity*Time.deltaTime,Space.World);
		
		// Time limit for destroying a bullet
		if(Time.time-mStartTime>10){
			Object.Destroy(gameObject);
		}
	}
	
	private void OnTriggerEnter(Collider other) {
		// Contacts in the first half second are ignored, so the ball cannot burst on the floor it
		// was launched from.
		if(Time.time-mStartTime>0.5f){
			if(other.gameObject.layer==PhysicsLayer.FLOOR
				|| other.gameObject.layer==PhysicsLayer.WALL_AGAINST_BULLET){
				Object.Destroy(gameObject);
				// Destroy is deferred to the end of the frame, so this splash check and the
				// effects below still run. CheckHit takes the squared radius.
				mHitCheck.CheckHit(Attacker,transform.position,ExplodeRadius*ExplodeRadius,DamageType,Damage, PlayerDamageType);
				if(Vfx!=string.Empty){
					// Casts down from one unit above the ball, up to 10 units, so the effect sits
					// on the floor surface.
					Ray ray=new Ray(transform.position+Vector3.up,Vector3.down);
					RaycastHit rayHit;
					if(Physics.Raycast(ray, out rayHit,10,(1<<PhysicsLayer.FLOOR)))
					{
						Pool.sAllocate(Vfx,rayHit.point,VfxDuration);
					}
					else
					{
						Debug.Log("No floor.");
					}
				}
				if(VfxSound!=null){
					AudioManager.GetInstance().PlaySoundAt(VfxSound,transform.position);
				}
			}
		}
	}
}
