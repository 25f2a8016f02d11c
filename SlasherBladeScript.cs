/*
 * A blade that grows from MinScale to MaxScale while it flies. On its first floor contact it
 * levels out into a horizontal slide at SpeedValue. A wall removes it, and it is destroyed after
 * ten seconds.
 */
using UnityEngine;

public class SlasherBladeScript : BaseLaserScript {
	
	public float SpeedValue;
	public Vector3 Speed;
	
	
	public float MinScale;
	public float MaxScale;
	public float ScaleSpeed;
	private bool mHitGround;
	private float mCurrentScale;
	private float mStartTime;
	
	
	
	private HitCheck mHitCheck = new HitCheck();
	
	// Reset
	void Start () {
		mCurrentScale = MinScale;
		transform.localScale = new Vector3(mCurrentScale, mCurrentScale, mCurrentScale);
		
		mHitCheck.Clear();
		mStartTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.Translate(Speed*Time.deltaTime,Space.World);
		
		// For example, MinScale 1, MaxScale 3 and ScaleSpeed 2 reach full size after one second
		// and then stay clamped.
		mCurrentScale = Mathf.Clamp(mCurrentScale + ScaleSpeed * Time.deltaTime, MinScale, MaxScale);
		transform.localScale = new Vector3(mCurrentScale, mCurrentScale, mCurrentScale);
		
		if(Time.time-mStartTime>10){
			Object.Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.gameObject.layer==PhysicsLayer.WALL_AGAINST_BULLET){
			Object.DestroyObject(gameObject);
		}
		else if(!mHitGround && other.gameObject.layer==PhysicsLayer.FLOOR){
			mHitGround = true;
			Speed.y = 0;
			// For example, Speed (3,-4,0) with SpeedValue 10 becomes (3,0,0), then (10,0,0).
			Speed = Speed.normalized * SpeedValue;
		}
		
		// This still runs for the wall or floor contact, because destruction is deferred to the
		// end of the frame.
		mHitCheck.OnHit(Attacker,other.gameObject,DamageType,Damage, PlayerDamageType,0);
		
	}
}
