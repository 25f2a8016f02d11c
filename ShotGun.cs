/*
 * Shotgun weapon. Each Attack plays the shotgun sound, spends energy and shows a muzzle spark,
 * then fires one ray bullet that carries several spread rays. CreateTrajectory adds the same sound
 * and spark after the base trajectory.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShotGun : Weapon
{
	public ShotGun()
	{
		maxCapacity = 9999;
		IsSelectedForBattle = false;
	}

	public override WeaponType GetWeaponType()
	{
		return WeaponType.ShotGun;
	}

	public override EAimType GetIdleAimType()
	{
		return EAimType.ANGLE;
	}

	public override void CreateTrajectory()
	{
		base.CreateTrajectory();
		AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_02_SHOTGUN, player.GetTransform().position);
		gameWorld.GetEffectPool(EffectPoolType.W2_SPARK).CreateObject(gunfire.position, Vector3.zero, gunfire.rotation);
	}

	public override void Attack(float deltaTime)
	{
		lastAttackTime = Time.time;
		AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_02_SHOTGUN, player.GetTransform().position);
		GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);
		gameWorld.GetEffectPool(EffectPoolType.W2_SPARK).CreateObject(gunfire.position, Vector3.zero, gunfire.rotation);

		List<Ray> rays = new List<Ray>();
		// At least one ray is always cast, even when bulletCount is zero or negative; bulletCount
		// 6 gives six rays.
		for (int i = 0; i < Mathf.Max(1, bulletCount); i++)
		{
			rays.Add(GetShotGunRay(gunfire));
		}
		BulletRay bullet = BulletScript.CreateBullet(BulletType.Ray, player) as BulletRay;
		if (bullet != null)
		{
			DamageProperty dp = CreateDamageProperty();
			// Knockback follows only the first ray's direction, scaled by 2.
			dp.hitForce = rays[0].direction * 2.0f;
			// The last argument is 1 divided by the ray count, such as 0.25 for four rays.
			// Mathf.Max keeps a zero bulletCount from dividing by zero.
			bullet.ShootDetect(dp, rays, 60, gameWorld.GetEffectPool(EffectPoolType.W2_SHOOT_MARK), range, 0.0f, 1.0f / Mathf.Max(1, bulletCount));
		}
	}
}
