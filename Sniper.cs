/*
 * Sniper weapon that aims with LOOK_AT and fires one ray bullet along the weapon ray, with the
 * rail gun sound and an energy cost.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sniper : Weapon
{
	public Sniper()
	{
		FireSoundName = AudioName.GUN_07_RailgunShot;
	}

	public override WeaponType GetWeaponType()
	{
		return WeaponType.Sniper;
	}

	public override EAimType GetAttackAimType()
	{
		return EAimType.LOOK_AT;
	}

	public override void Attack(float deltaTime)
	{
		lastAttackTime = Time.time;
		AudioManager.GetInstance().PlaySoundAt(FireSoundName, player.GetTransform().position);
		GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);

		Vector3 dir;
		Ray ray = GetWeaponRay(gunfire, out dir);
		List<Ray> rayList = new List<Ray>();
		rayList.Add(ray);
		BulletRay bullet = BulletScript.CreateBullet(BulletType.Ray, player) as BulletRay;
		if (bullet != null)
		{
			DamageProperty dp = CreateDamageProperty();
			dp.hitForce = ray.direction * 2.0f;
			// Unlike the shotgun, the damage also carries aimTarget as its hit point.
			dp.hitpoint = aimTarget;
			bullet.ShootDetect(dp, rayList, 40, gameWorld.GetEffectPool(EffectPoolType.W4_SHOOT_MARK), range, 0.0f, 1.0f, true);
		}
		attacked = false;
	}
}
