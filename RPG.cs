/*
 * Fires one rocket projectile per attack, spends energy and, in multiplayer, tells the server
 * about the shot. Init and UIInit set the same fire and explosion sounds, so in-game and menu
 * instances sound alike. CreateTrajectoryUI draws a menu preview: a half-size rocket effect with
 * its projectile behaviour off and a line drawn 100 units along the muzzle's forward axis.
 * GetRocketEffect is the hook that subclasses override to change the effect both paths spawn.
 */
using UnityEngine;

public class RPG : Weapon 
{
	protected const float shootLastingTime = 0.5f;
	/// <summary>
	/// Static, so BulletCount reads and writes one count shared by every RPG and subclass instance.
	/// </summary>
	protected static int sbulletCount;

	private GameObject trajectoryObject;
    protected AlphaAnimationScript aas;

    public RPG() 
    {
        maxCapacity = 9999;
        IsSelectedForBattle = false;
    }
	public override WeaponType GetWeaponType()
	{
		return WeaponType.RPG;		
	}

    public override string GetAnimationSuffix()
    {
        return "RPG";
    }

    public override string GetAnimationSuffixAlter()
    {
        return "RPG";
    }
    
    public override bool IsTypeOfLoopShootingWeapon()
    {
        return false;
    }

    public override EAimType GetIdleAimType()
    {
        return EAimType.ANGLE;
    }

    public override EAimType GetAttackAimType()
    {
        return EAimType.ANGLE;
    }

    protected virtual EffectPoolType GetRocketEffect()
    {
        return EffectPoolType.W3_ROCKET;
    }
	
	public override void IdleZoom(float deltaTime)
	{
        GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToRPG(deltaTime);
	}

	public override void AttackZoom(float deltaTime)
	{
        GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToRPG(deltaTime);
	}

    public override int BulletCount
    {
        get
        {
            return sbulletCount;
        }

        set
        {
            sbulletCount = value;
        }
    }

	public override void GunOn()
	{
        base.GunOn();

        PlayIdleAnimGunOn();
    }
	
	public override void Init(Player player)
	{
		base.Init(player);

        // Can be null when the gun model lacks the component; Attack checks for that before
        // starting the animation.
        aas = gun.GetComponent<AlphaAnimationScript>();
        FireSoundName = AudioName.GUN_03_RPG;
        ExplodeSoundName = AudioName.GUN_03_RPG_BOOM;
	}

    public override void UIInit(GameObject weaponObj, GameObject weaponObjL) 
    {
        base.UIInit(weaponObj, weaponObjL);
        FireSoundName = AudioName.GUN_03_RPG;
        ExplodeSoundName = AudioName.GUN_03_RPG_BOOM;
    }
	
	public override void CreateTrajectoryUI(GameObject avatar, GameObject gunObj, GameObject gunObjL)
	{
		AudioManager.GetInstance().PlaySoundAt(FireSoundName, avatar.transform.position);

		gunfire = GetGunFire(gunObj);

		Vector3 dir = gunfire.transform.forward.normalized;
		
		trajectoryObject = EffectPool.GetInstance().GetEffectPool(GetRocketEffect()).CreateObject(gunfire.position, Vector3.zero, gunfire.rotation);
		// The preview must not fly or hit anything, so the projectile behaviour is switched off
		// and only the line script drives the visual.
		trajectoryObject.GetComponent<ProjectileScript>().enabled = false;
        trajectoryObject.transform.localScale = Vector3.one * 0.5f;
		FireLineScript fls = GameWorld.GetComponent<FireLineScript>(trajectoryObject);
		fls.enabled = true;
		fls.beginPos = gunfire.position;
		// The line runs along the muzzle's forward axis and does not depend on any aim target.
		fls.endPos = gunfire.position + dir * 100;
		AutoDestroyScript ads = GameWorld.GetComponent<AutoDestroyScript>(trajectoryObject);
		// Gives the preview a life of 1 and attaches the explosion sound to its removal.
		ads.life = 1;
		ads.enabled = true;
		ads.type = AutoDestroyType.UNABLE;
		ads.destroySound = this.ExplodeSoundName;
	}

	public override void Attack(float deltaTime)
	{
        lastAttackTime = Time.time;

        //fire sound
        AudioManager.GetInstance().PlaySound(FireSoundName);

        //reduce enegy
        GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);

        if (aas != null) aas.StartAnimation();

		Vector3 localRayDir;
		// localRayDir serves as the spawn direction, the projectile direction and the network
		// direction alike.
		Ray ray = GetWeaponRay(gunfire, out localRayDir);
		
		//display bullet effect
        GameObject effect = gameWorld.GetEffectPool(GetRocketEffect()).CreateObject(gunfire.position, localRayDir, Quaternion.identity);
        // The preview path shrinks objects of this effect to half size, so full scale is set again
        // here.
        effect.transform.localScale = Vector3.one;
        AutoDestroyScript ads = effect.GetComponent<AutoDestroyScript>();
        // These components may be absent; when present they are turned off, so the preview line
        // and timed removal do not act on a live rocket.
        if (ads != null) ads.enabled = false;
        FireLineScript fls = effect.GetComponent<FireLineScript>();
        if (fls != null) fls.enabled = false;
        ProjectileScript script = effect.GetComponent<ProjectileScript>();
		script.enabled = true;
		script.isLocal = true;
		script.dir = localRayDir;
		script.flySpeed = bulletSpeed;
        script.explodeRadius = GetBombRange();
        script.hitForce = hitForce;
        // The rocket gets a life of 10, against 8 for each QuadrupleFist projectile.
        script.life = 10;
		script.damage = (int)damage;
		script.GunType = WeaponType.RPG;
		script.targetPos = aimTarget;
        script.weapon = this;
		
		//均匀发送
		if(GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			// Carries the same muzzle position and direction that the local projectile uses.
			PlayerFireRocketRequest request = new PlayerFireRocketRequest(gunID, gunfire.position, localRayDir);

			//通知服务器fire
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
		}
    }

	/// <summary>
	/// Does nothing; this weapon reports that it is not a loop-shooting weapon, so each attack is a
	/// single shot.
	/// </summary>
	public override void StopFire()
	{
	}
}
