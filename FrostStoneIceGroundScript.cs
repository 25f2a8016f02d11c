/*
 * A timed patch of ice that hurts grounded local players at a fixed rate while they stand in its
 * trigger, and removes itself once Duration has passed.
 */
using UnityEngine;

public class FrostStoneIceGroundScript : BaseLaserScript {
	
	[System.NonSerialized] public float Interval=1.0f;
	[System.NonSerialized] public float Duration;

	private float mStartTime;
	
	
	
	private HitCheck mHitCheck = new HitCheck();

	// Reset
	public void Reset(){ 
		mHitCheck.Clear();
		// The hit checker limits repeat damage to once per Interval while a player stays inside.
		mHitCheck.Interval = Interval;
		mHitCheck.mTransform=transform;
		// Lifts the patch 0.1 above its spawn point.
		transform.Translate(0,0.1f,0);
		mStartTime=Time.time;
}
	
	// Update is called once per frame
	private void Update () {
		
		if(Time.time-mStartTime>Duration){
			Object.Destroy(gameObject);
		}
	}
	
	private void OnTriggerStay(Collider other) {
			
			if(other.gameObject.layer==PhysicsLayer.PLAYER){
				Player player=GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
				// Players with the fly skill take no damage.
				bool isFlying=player.GetSkills().GetSkill(SkillsType.FLY)>0;
				if(!isFlying){
					mHitCheck.OnPassiveHit(Attacker,other.gameObject,DamageType,Damage,PlayerDamageType,0);	
				}	
			}
		
	}
}
