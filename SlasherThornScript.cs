/*
 * A thorn thrown under gravity. It sticks where it lands on a floor or wall, and explodes either
 * on touching a player or once ExplosionTime has passed. In a boss-versus-player match, only the
 * boss's client resolves the blast: it sends hit requests for remote players in range and in view,
 * and damages shields that block the way. In other modes each client checks only its own local
 * player. SetSlasher must be called before the explosion so that damage has an attacker.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class SlasherThornScript : BaseLaserScript {
	public Vector3 Speed;
	public float ExplodeRadius;
	public float ExplosionTime;
	
	private GameUnit mSlasher;
	private float mStartTime;
	private bool mIsStop;
	
	
	// Use this for initialization
	void Start () {
		// ExplosionTime is counted from spawn, not from landing, so a thorn that lands late
		// explodes soon after it stops.
		mStartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(mIsStop){
			if(Time.time - mStartTime > ExplosionTime){
				Explode();
			}
		}else{
			// Adds the scene gravity to the vertical speed every frame, and the thorn then moves
			// by the updated speed.
			Speed += Physics.gravity.y * Vector3.up * Time.deltaTime;
			transform.Translate(Speed * Time.deltaTime, Space.World);
			// Points the thorn along its travel direction.
			transform.LookAt(transform.position + Speed*10);
		}
	}
	
	
	void OnTriggerEnter(Collider other) {
		
		if(other.gameObject.layer==PhysicsLayer.FLOOR
			 || other.gameObject.layer==PhysicsLayer.WALL_AGAINST_BULLET){
			// Landing only freezes the thorn; the timer in Update then sets off the explosion.
			mIsStop = true;
		} else if(other.gameObject.layer==PhysicsLayer.PLAYER
		 || other.gameObject.layer == PhysicsLayer.REMOTE_PLAYER){
			// Touching a local or remote player explodes the thorn at once, even mid-flight.
			Explode();
		}
	}
	
	void Explode(){
	
		UnityEngine.Object o = Resources.Load("_Old/_Effect/Mutalisk/bug_04_bow");
		Instantiate(o as GameObject, transform.position, Quaternion.identity);
	
		
		// Only the boss player's client applies this branch. The other clients skip the damage but
		// still show the effect and sound.
		if(GameApp.GetInstance().GetGameMode().IsBossVSPlayer()){
			if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer().IsBoss){
				List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
				foreach(RemotePlayer remotePlayer in remotePlayers){
					Vector3 toPlayer  = remotePlayer.GetTransform().position - transform.position;
					if(toPlayer.sqrMagnitude < ExplodeRadius * ExplodeRadius){
						// Aims at one unit above the remote player's position.
						Ray ray = new Ray(transform.position, remotePlayer.GetTransform().position + new Vector3(0, 1, 0) - transform.position);
			            RaycastHit hit;
						// The first collider the ray hits among walls, shields and remote players
						// decides the outcome. A wall hit deals no damage.
						Physics.Raycast(ray, out hit, ExplodeRadius, (1 << PhysicsLayer.WALL_AGAINST_BULLET) | (1 << PhysicsLayer.VOID_SHIELD) | (1 << PhysicsLayer.REMOTE_PLAYER));
						// If the ray hits nothing, hit keeps its default value and its collider is
						// null, so this check skips it.
						if(hit.collider != null && hit.collider.gameObject != null){
							if(hit.collider.gameObject.layer == PhysicsLayer.REMOTE_PLAYER && (hit.collider.transform.IsChildOf(remotePlayer.GetTransform()) || (remotePlayer.mVehicle != null && hit.collider.transform.IsChildOf(remotePlayer.mVehicle.GetTransform())))){
								
								DamageProperty damageProperty=new DamageProperty(mSlasher,Damage,PlayerDamageType);
								damageProperty.weaponid=7;
								damageProperty.mAttackerType=AttackerType.PLAYER_BOSS;
								PlayerHitPlayerRequest req=new PlayerHitPlayerRequest(damageProperty,remotePlayer.GetChannelID(),(byte)0);
								GameApp.GetInstance().GetNetworkManager().SendRequest(req);
							}else if(hit.collider.gameObject.layer == PhysicsLayer.VOID_SHIELD) {
								DamageProperty damageProperty=new DamageProperty(mSlasher,Damage,PlayerDamageType);
								damageProperty.weaponid=7;
								ShieldScript shield = hit.collider.transform.root.GetComponent<ShieldScript>();
								shield.PlayerHitShield(damageProperty);
							}
						}
					}
				}
			}
		} else {
			// Outside boss-versus-player mode, damage is only applied to this client's own player.
			Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
			Vector3 toPlayer  = player.GetTransform().position - transform.position;
			if(toPlayer.sqrMagnitude < ExplodeRadius * ExplodeRadius){
				Ray ray = new Ray(transform.position, player.GetTransform().position - transform.position);
	            RaycastHit hit;
				float rayLength = (transform.position - player.GetTransform().position).magnitude;
	            // Casts exactly the distance to the player, so only a wall between the thorn and
	            // the player blocks the damage.
	            if(!Physics.Raycast(ray, out hit, rayLength, (1 << PhysicsLayer.WALL_AGAINST_BULLET))){
					player.OnHit(new DamageProperty(mSlasher,Damage,PlayerDamageType));
	            }
			}
		}
		
		AudioManager.GetInstance().PlaySoundAt(AudioName.SLASHER_SPIKE_EXPLODE,transform.position);
		DestroyObject(gameObject);
	}
	
	public void SetSlasher(GameUnit attacker){
		mSlasher = attacker;
	}
}
