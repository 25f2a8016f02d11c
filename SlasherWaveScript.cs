/*
 * One piece of a slasher wave. It takes its damage settings from the root script and sends
 * contacts through the root's shared hit checker.
 */
using UnityEngine;

public class SlasherWaveScript : MonoBehaviour {
	
	public Transform ParentTransform;
	public SlasherWaveRootScript RootScript;
	
	private float mStartTime;
	private int mDamage;
	private byte mDamageType;
	private float mKnockSpeed;
	private PlayerDamageType mPlayerDamageType;
	

	/// <summary>
	/// Copies the root's values once at Start, so later changes on the root do not reach this
	/// piece.
	/// </summary>
	void Start () {
		mStartTime=Time.time;
		mDamage=RootScript.Damage;
		mKnockSpeed = RootScript.KnockSpeed;
		mDamageType=RootScript.DamageType;
		mPlayerDamageType=RootScript.PlayerDamageType;
	}
	
	void OnTriggerEnter(Collider other) {
		// The remaining steps run only when the shared checker reports a hit.
		if(RootScript.mHitCheck.OnPassiveHit(RootScript.Attacker,other.gameObject,mDamageType,mDamage,mPlayerDamageType,mKnockSpeed)){
			Player player=null;
			if(other.gameObject.layer==PhysicsLayer.PLAYER)	{
				player=GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
				// On stage index 0 with the boss-final sub-stage, a hit on the local player sets
				// its wave-hit flag.
				if(player.GetUserState().GetSelectedStageIndex()==0
					&&player.GetUserState().GetSelectedSubStageIndex()==Global.BOSS_FINAL_SUB_STAGE_ID){
					player.mGetSlasherWaveHited=true;
				}
			}else if(other.gameObject.layer==PhysicsLayer.REMOTE_PLAYER){
				// The remote player's object name must be its numeric user ID, because int.Parse
				// throws otherwise.
				int userID = int.Parse(other.gameObject.name);
				player=GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(userID);
			}
		}
	}
}
