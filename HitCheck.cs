/*
 * Limits skill damage so the same GameObject is hit at most once per interval, then applies the
 * hit according to game mode. In boss-versus-player mode, damage to players goes out as a
 * PlayerHitPlayerRequest unless a shield covers it; otherwise the local player's OnHit is called
 * directly. A dictionary holds one Timer per target and is shared by all hit paths through CanHit;
 * Clear resets it. mTransform must be set before OnHit or OnPassiveHit is called with a positive
 * knockSpeed, because knockback direction is measured from it.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * Check hit event for skill, so that the same target is only hit
 * once within the interval.
 */
public class HitCheck {
	public float Interval;

	public Transform mTransform;

	/// <summary>
	/// Keys are target GameObjects, so repeated hits on one object share a single Timer until Clear
	/// empties the table.
	/// </summary>
	private Dictionary<GameObject, Timer> mHitDictionary = new Dictionary<GameObject, Timer>();
	
	public HitCheck() {
		Interval = 999f;
	}

	public HitCheck(float interval) {
		Interval = interval;
	}

	bool IsLocalBoss {
		get {
			return GameApp.GetInstance().GetGameMode().IsBossVSPlayer() && 
					GameApp.GetInstance().GetGameWorld().GetLocalPlayer().IsBoss;
		}
	}

	/**
	 * Clear all existing hit dictionary.
	 */
	public void Clear() {
		mHitDictionary.Clear();
	}

	/**
	 * Check whether target could be hit.
	 */
	public bool CanHit(GameObject go) {
		// The first check on a target stores a new Timer built from the current Interval and
		// allows the hit at once. Later checks allow it only when that timer's Ready2 returns
		// true.
		if (!mHitDictionary.ContainsKey(go)) {
			mHitDictionary[go] = new Timer(Interval);
			return true;
		} else {
			if (mHitDictionary[go].Ready2()) {
				return true;
			} else {
				return false;
			}
		}
	}

	/**
	 * Check whether player hit remote player in boss vs player.
	 * Or hit local player in multi playing/pve.
	 */
	public bool OnHit(GameUnit attacker, GameObject target, byte DamageType, 
					int Damage, PlayerDamageType PlayerDamageType,
		 			float knockSpeed = 0) {
		Player player = null;
		if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer()) {
			if (IsLocalBoss && target.layer == PhysicsLayer.REMOTE_PLAYER && CanHit(target)) {
				// The remote player's object name is parsed as its user ID, so int.Parse throws if
				// the name is not numeric.
				int userID = int.Parse(target.name);
				player = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(userID);
				
				DamageProperty property = new DamageProperty(attacker, Damage, 
											PlayerDamageType);
				property.weaponid = DamageType;
				property.mAttackerType = AttackerType.PLAYER_BOSS;
				if (!player.IsInAnyShields(property)) {
					PlayerHitPlayerRequest request = new PlayerHitPlayerRequest(property,
														userID, 0);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
				// True is returned even when a shield stopped the request, so the caller still
				// treats the target as hit.
				return true;
			}
		} else {
			if (target.layer == PhysicsLayer.PLAYER && CanHit(target)) {
				player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
				DamageProperty property = new DamageProperty(attacker, Damage, 
											PlayerDamageType);
				property.EnemySkillType = DamageType;
				player.OnHit(property);
				if (knockSpeed > 0) {
					// Forward is flattened to the horizontal plane before it is compared with the
					// direction from this transform to the player. If the attacker stands directly
					// in front, that direction points opposite the facing, the angle is 180 and
					// the speed is negated. If the attacker is behind, the angle is 0 and the
					// speed stays positive.
					Vector3 vec1 = new Vector3(player.GetTransform().forward.x, 0, player.GetTransform().forward.z);
			    	Vector3 vec2 = player.GetPosition() - mTransform.position;
					float angle = Vector3.Angle(vec1, vec2);
					float knockedSpeed = knockSpeed;
					if (Mathf.Abs(angle) > 90) {
						knockedSpeed = -knockedSpeed;
					}
					player.OnKnocked(knockedSpeed);
					// In multiplayer the signed speed is also sent by channel ID, so other clients
					// apply the same knockback.
					if (GameApp.GetInstance().GetGameMode().IsMultiPlayer()) {
						PlayerOnKnockedRequest request = new PlayerOnKnockedRequest(knockedSpeed, player.GetChannelID());
						GameApp.GetInstance().GetNetworkManager().SendRequest(request);
					}
				}
				return true;
			}
		}
		return false;
	}

	/**
	 * Check for all enemy's player hit.
	 */
	public void CheckHit(GameUnit attacker, Vector3 position, float radiusSqr, byte DamageType, int Damage, PlayerDamageType playerDamageType) {
		if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer()) {
			List<RemotePlayer> players = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
			foreach(RemotePlayer player in players) {
				// CanHit runs before the range test, so a player outside the radius still gets a
				// timer entry the first time it is checked.
				if(CanHit(player.GetObject()) && 
					Vector3.SqrMagnitude(position - player.GetPosition()) < radiusSqr) {
					DamageProperty property = new DamageProperty(attacker, Damage, playerDamageType);
					property.weaponid = DamageType;
					property.mAttackerType = AttackerType.PLAYER_BOSS;
					if (!player.IsInAnyShields(property)) {
						PlayerHitPlayerRequest request = new PlayerHitPlayerRequest(property, player.GetChannelID(), 0);
						GameApp.GetInstance().GetNetworkManager().SendRequest(request);
					}
				}
			}
		} else {
			// Outside boss mode only the local player is tested, and its damage is applied locally
			// without a request.
			Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
			if (CanHit(player.GetObject()) && 
					Vector3.SqrMagnitude(position - player.GetPosition()) < radiusSqr) {
				DamageProperty property = new DamageProperty(attacker, Damage, playerDamageType);
				property.EnemySkillType = DamageType;
				player.OnHit(property);
			}
		}  
	}

	/**
	 * Check whether the local player is hit by the target passed in.
	 * According to gameobject passed in. 
	 * No physic raycast will be performed at this function. 
	 */
	public bool OnPassiveHit(GameUnit attacker, GameObject target, byte DamageType, 
					int Damage, PlayerDamageType playerDamageType, float knockSpeed = 0) {
		// CanHit is evaluated before the IsBoss test, so a boss's object is recorded in the
		// dictionary even though it is never damaged here.
		if (target.layer == PhysicsLayer.PLAYER && 
			CanHit(target) && !GameApp.GetInstance().GetGameWorld().GetLocalPlayer().IsBoss) {
			Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
			if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer()) {
				DamageProperty property = new DamageProperty(attacker, Damage, 
											playerDamageType);
				property.weaponid = DamageType;
				property.mAttackerType = AttackerType.PLAYER_BOSS;
				if (!player.IsInAnyShields(property)) {
					PlayerHitPlayerRequest request = new PlayerHitPlayerRequest(property,
														player.GetChannelID(), 0);
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
			} else {
				DamageProperty property = new DamageProperty(attacker, Damage, 
										playerDamageType);
				property.EnemySkillType = DamageType;
				player.OnHit(property);	
			}
			// Knockback is applied in both modes, after the damage step and regardless of any
			// shield result.
			if (knockSpeed > 0) {
				Vector3 vec1 = new Vector3(player.GetTransform().forward.x, 0, player.GetTransform().forward.z);
		    	Vector3 vec2 = player.GetPosition() - mTransform.position;
				float angle = Vector3.Angle(vec1, vec2);
				float knockedSpeed = knockSpeed;
				if (Mathf.Abs(angle) > 90) {
					knockedSpeed = -knockedSpeed;
				}
				player.OnKnocked(knockedSpeed);
				if (GameApp.GetInstance().GetGameMode().IsMultiPlayer()) {
					PlayerOnKnockedRequest request = new PlayerOnKnockedRequest(knockedSpeed, player.GetChannelID());
					GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				}
			}
			return true;
		}
		return false;
	}
}
