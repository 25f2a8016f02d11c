/*
 * Deals area damage around the vehicle once its cooldown passes. All enemies and remote players go
 * into one reused list, and each unit that is still playing and inside the radius is hit with a
 * new critical damage property. Enemies are hit locally, while unshielded remote players are sent
 * to the server as a hit request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ATVMiniSaw : VehicleWeapon
{
	private List<GameUnit> mTargetList = new List<GameUnit>();

	public override void Init(Player player, float baseDamage, float damageRatio, float damageRadius, float attackFrequency, PlayerDamageType damageType, float bulletSpeed)
	{
		base.Init(player, baseDamage, damageRatio, damageRadius, attackFrequency, damageType, bulletSpeed);
		this.mWeaponType = EVehicleWeaponType.ATV_MINI_SAW;
	}

	public override void Attack()
	{
		if (this.CoolDown() == false)
		{
			return;
		}
		this.mLastAttackTime = Time.time;
		// The list is a field kept between calls, so without clearing it the units from the last
		// sweep would be hit again.
		this.mTargetList.Clear();
		Hashtable enemies = GameApp.GetInstance().GetGameWorld().GetEnemies();
		foreach (Enemy enemy in enemies.Values)
		{
			this.mTargetList.Add(enemy);
		}
		List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
		foreach (RemotePlayer unit in remotePlayers)
		{
			this.mTargetList.Add(unit);
		}
		foreach (GameUnit gameUnit in this.mTargetList)
		{
			if (gameUnit.InPlayingState())
			{
				// Squared distances avoid a square root: with radius 3, a unit 2.5 away gives 6.25
				// < 9 and is hit.
				if (Vector3.SqrMagnitude(this.mPlayer.GetTransform().position - gameUnit.GetTransform().position) < this.mDamageRadius * this.mDamageRadius)
				{
					DamageProperty damageProperty = this.CreateDamageProperty();
					if (gameUnit.GameUnitType == EGameUnitType.ENEMY)
					{
						((Enemy)gameUnit).HitEnemy(this.mPlayer, damageProperty);
					}
					else if (gameUnit.GameUnitType == EGameUnitType.REMOTE_PLAYER && !((Player)gameUnit).IsInAnyShields(damageProperty))
					{
						this.mPlayer.HitTargetShowCrossHit(false);
						PlayerHitPlayerRequest request = new PlayerHitPlayerRequest(damageProperty, ((Player)gameUnit).GetChannelID(), 0);
						GameApp.GetInstance().GetNetworkManager().SendRequest(request);
					}
				}
			}
		}
	}

	public override DamageProperty CreateDamageProperty()
	{
		DamageProperty damageProperty = base.CreateDamageProperty();
		// Every saw hit is made critical with factor 1, replacing whatever values the base class
		// set.
		damageProperty.criticalAttack = true;
		damageProperty.damageFactor = 1;
		return damageProperty;
	}
}
