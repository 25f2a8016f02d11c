/*
 * An ice spike with two damage profiles. While its rise animation plays, it deals the first damage
 * with knock-back. After that it deals the second damage with no knock-back. When Duration runs
 * out, it breaks itself through its destructible component and plays a sound as it is destroyed.
 * Reset must run before the first Update, because it finds mScript and mAnimation.
 */
using UnityEngine;

public class FrostStoneIceSpikeScript : BaseLaserScript {
	
	[System.NonSerialized] public float Interval=1.0f;
	[System.NonSerialized] public float Duration;

	private float mStartTime;
	private DestructibleObjectScript mScript;
	private Animation mAnimation;
	[System.NonSerialized] public int Damage2;		
	[System.NonSerialized] public byte DamageType2;
	[System.NonSerialized] public PlayerDamageType PlayerDamageType2;
	[System.NonSerialized] public string VFXSound;
	
	private HitCheck mHitCheck = new HitCheck();

	// Reset
	public void Reset(){ 
		mHitCheck.Clear();
		mHitCheck.Interval = Interval;
		mAnimation=gameObject.GetComponentInChildren<Animation>() as Animation;
		mHitCheck.mTransform=transform;
		transform.Translate(0,0.1f,0);
		mStartTime=Time.time;
		mScript=gameObject.GetComponent<DestructibleObjectScript>();
}
	
	// Update is called once per frame
	private void Update () {
		
		if(Time.time-mStartTime>Duration){
			// Deals enough damage to destroy the destructible component, so expiry goes through
			// the normal break path.
			mScript.OnHit(99999999,false);
		}

		// Removes the object only once the destructible component reports that it is destroyed.
		if(mScript.mDestroyed){
			Destroy(gameObject);
		}
	}

	private void OnTriggerEnter(Collider other) {
			
			
		// A normalizedTime below 1.0 means the rise animation has not finished yet.
		if(mAnimation != null && mAnimation["b3_spike_up"].normalizedTime<1.0f){
			mHitCheck.OnPassiveHit(Attacker,other.gameObject,DamageType,Damage,PlayerDamageType, FrostStoneParameter.ICE_SPIKE_KNOCK_SPEED);
		}else{
			mHitCheck.OnPassiveHit(Attacker,other.gameObject,DamageType2,Damage2,PlayerDamageType2,0);
		}
			
	}
	
	private void OnTriggerStay(Collider other) {

		if(mAnimation != null && mAnimation["b3_spike_up"].normalizedTime<1.0f){
			mHitCheck.OnPassiveHit(Attacker,other.gameObject,DamageType,Damage,PlayerDamageType, FrostStoneParameter.ICE_SPIKE_KNOCK_SPEED);
		}else{
			mHitCheck.OnPassiveHit(Attacker,other.gameObject,DamageType2,Damage2,PlayerDamageType2,0);
		}
		
	}

	void OnDestroy()
	{
		// Checks that the audio manager exists, because this runs on every destroy.
		if(VFXSound!=null && AudioManager.GetInstance()!= null){
			AudioManager.GetInstance().PlaySoundAt(VFXSound,transform.position);
		}
	}

	/// <summary>
	/// The type value indexes both the boss damage table and DAMAGE_TYPES, and it is narrowed to a
	/// byte.
	/// </summary>
	public void SetDamageInfo2(BossParameter param, int type){
		DamageType2=(byte) type;
		Damage2=param.GetDamage(type);
		PlayerDamageType2=param.DAMAGE_TYPES[type];
	}
}
