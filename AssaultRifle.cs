/*
 * Makes a rifle weapon that fires hitscan rays and draws a moving tracer from the muzzle, with a
 * spark effect that shows while firing and is hidden by StopFire. In play, Init builds the spark
 * under the muzzle transform and CreateTrajectory aims the muzzle from the player's facing and
 * vertical angle. Attack spends energy, casts one damage ray through a BulletRay and spawns a
 * tracer. UIInit and CreateTrajectoryUI do the same visual work for a display avatar. Gun ID 25
 * switches tracer, spark, shot mark and bullet speed to its own set.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssaultRifle : Weapon {

	public AssaultRifle()
		: base () {
	}
	
	public override WeaponType GetWeaponType()
	{
		return WeaponType.AssaultRifle;			
	}

	public override string GetAnimationSuffix()
	{
		return "assault";
	}

	public override string GetAnimationSuffixAlter()
	{
		return "assault";

	}

	public override EAimType GetAttackAimType()
	{
		return EAimType.LOOK_AT;
	}

	public override void CreateTrajectoryUI(GameObject avatar, GameObject gunObj, GameObject gunObjL)
	{
		// Plays the shot sound at the avatar's position, not the player's, since this path serves
		// a display avatar.
		AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_01_SMG, avatar, avatar.transform.position);

		gunfire = GetGunFire(gunObj);
		Vector3 dir = gunfire.transform.forward.normalized;
		// Draws the tracer from the global EffectPool rather than the gameWorld pool used by
		// CreateTrajectory and Attack.
		GameObject bullet = EffectPool.GetInstance().GetEffectPool(GetBulletEffectPoolType()).CreateObject(gunfire.transform.position, dir);
        
        if (bullet != null) {
			FireLineScript fireLine = bullet.GetComponent<FireLineScript>();
			fireLine.beginPos = gunfire.position;
			// The tracer runs 100 units along the muzzle's forward direction; a muzzle at the
			// origin facing +z ends at (0,0,100).
			fireLine.endPos = gunfire.position + dir * 100;
            fireLine.speed = GetBulletSpeed();
		}

		if (gunfireObj != null)
		{
			gunfireObj.SetActive(true);
		}
	}
	
	public override void UIInit(GameObject weaponObj, GameObject weaponObjL)
	{
		gunfire = GetGunFire(weaponObj);

		Object obj = Resources.Load(GetGunFireString());
		// Looks for a spark already parented here under Unity's default clone name, so repeated
		// UIInit calls reuse it instead of stacking copies.
		Transform gunFireChild = gunfire.FindChild(obj.name + "(Clone)");

		if (gunFireChild == null)
		{
			gunfireObj = UnityEngine.Object.Instantiate(obj, gunfire.position, Quaternion.identity) as GameObject;
			gunfireObj.transform.parent = gunfire;
		}
		else
		{	
			gunfireObj = gunFireChild.gameObject;
		}
		
		// The spark starts hidden until a shot turns it on.
		StopFire();		
	}
	
	public override void Init(Player player)
	{
		base.Init(player);

		//Bullet fire 
		Object obj = Resources.Load(GetGunFireString());
		gunfireObj = UnityEngine.Object.Instantiate(obj, gunfire.position, Quaternion.identity) as GameObject;
		gunfireObj.transform.parent = gunfire;

		// The sound timer is set to half of attackFrenquency, so 0.2 gives 0.1.
		playSoundTimer.SetTimer(attackFrenquency / 2, true);
		StopFire();
	}

	public override void Loop(float deltaTime)
	{

	}

	public override void StopFire()
	{
		if(gunfireObj != null)
		{
			gunfireObj.SetActive(false);
		}
	}

	public override void PlayIdleAnim()
	{
		StopFire();
	}
	
	public override void GunOff()
	{
		base.GunOff();
	}

	public override void PlaySound()
	{
		AudioManager.GetInstance().PlaySoundSingleLoop(AudioName.GUN_01_SMG, player.GetObject(), player.GetTransform());
	}

	public override void StopSound()
	{
		AudioManager.GetInstance().StopSound(AudioName.GUN_01_SMG, player.GetObject());
	}

	public override void StopSoundForUI(GameObject avatar)
	{
		AudioManager.GetInstance().StopSound(AudioName.GUN_01_SMG, avatar);
	}

	public override void CreateTrajectory()
	{
		base.CreateTrajectory();
		
		//Direction
		Vector3 dir = player.GetTransform().forward;

		dir = dir.normalized;

		//Change to aim
		gunfire.transform.rotation = player.GetTransform().rotation;
		// AngleAxis takes degrees: the muzzle first copies the player's rotation, then tilts by
		// player.AngleV about its negated right axis, and dir is read back from the tilted muzzle.
		gunfire.transform.rotation = Quaternion.AngleAxis(player.AngleV, -gunfire.transform.right) * gunfire.transform.rotation;
		dir = gunfire.transform.forward.normalized;

		//Create bullet
		GameObject bullet = gameWorld.GetEffectPool(GetBulletEffectPoolType()).CreateObject(gunfire.transform.position, dir);
        
        if (bullet != null) {
			FireLineScript fireLine = bullet.GetComponent<FireLineScript>();
			fireLine.beginPos = gunfire.position;
			fireLine.endPos = gunfire.position + dir * 100;
            fireLine.speed = GetBulletSpeed();
		}
	
		//Active gun effect
		if (gunfireObj != null)
		{
			gunfireObj.SetActive(true);
		}
	}

	public override void Attack(float deltaTime)
	{
		//User enegy used
		GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);

		//Active gun effect
		if (gunfireObj != null)
		{
			gunfireObj.SetActive(true);
		}

		//Attack
		Vector3 dir = new Vector3();
		// GetWeaponRay returns the ray and also fills dir, which the tracer below follows.
		Ray ray = GetWeaponRay(gunfire, out dir);

		List<Ray> rayList = new List<Ray>();
		// ShootDetect takes a list of rays; this rifle passes a single ray per shot.
		rayList.Add(ray);

		BulletRay bulletR = BulletScript.CreateBullet(BulletType.Ray, player) as BulletRay;
		
		if (bulletR != null)
		{
			DamageProperty damagePro = CreateDamageProperty();
			// Knockback is the ray direction scaled by 2, and the hit point comes from aimTarget.
			damagePro.hitForce = ray.direction*2;
			damagePro.hitpoint = aimTarget;
			bulletR.ShootDetect(damagePro, rayList, 40, gameWorld.GetEffectPool(GetShootMark()), range, 0, 1);
		}
		//Create bullet

		GameObject bullet = gameWorld.GetEffectPool(GetBulletEffectPoolType()).CreateObject(gunfire.transform.position, dir);
        
        if (bullet != null) {
			FireLineScript fireLine = bullet.GetComponent<FireLineScript>();
			fireLine.beginPos = gunfire.position;
			fireLine.endPos = gunfire.position + dir * 100;
            fireLine.speed = GetBulletSpeed();
		}
		
		attacked = false;
	    lastAttackTime = Time.time;
	}	
	
	protected virtual EffectPoolType GetBulletEffectPoolType()
	{
		if (GunID == 25)
		{
			return EffectPoolType.W25_BULLET;
		}
		return EffectPoolType.W1_TRAJECTORY;
	}
	
	private float GetBulletSpeed() {
		// VS mode doubles tracer speed: gun 25 gets 200 there and 100 otherwise, other guns get
		// 150 and 75.
		int numOfPlayer = GameApp.GetInstance().GetGameMode().IsVSMode() ? 2 : 1;
		if (gunID == 25) return 100 * numOfPlayer;
        return 75 * numOfPlayer;
	}
	
	private string GetGunFireString() {
        if (gunID == 25) return EffectName.W25_SPARK;
		return EffectName.W1_SPARK;
	}
	
	private EffectPoolType GetShootMark() {
		if (gunID == 25) return EffectPoolType.W25_SHOOTMARK;
		return EffectPoolType.W1_SHOOT_MARK;
	}
}
