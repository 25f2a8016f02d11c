/*
 * Implements a punch weapon that launches a pooled projectile instead of striking directly. Attack
 * plays the fire sound, spends energy, takes an object from the fist effect pool and sets it up as
 * a live ProjectileScript aimed along the weapon ray. In multiplayer it also sends a fire-rocket
 * request with the muzzle position and direction. The UI preview reuses the same pooled prefab: it
 * disables the projectile logic and drives the object as a half-scale FireLineScript tracer
 * instead. Init and UIInit set the fire and explode sounds and the Animation that both paths play.
 */
using UnityEngine;

public class Fist : Weapon
{
    protected const float shootLastingTime = 0.5f;
    
    protected GameObject trajectoryObject;
    protected AlphaAnimationScript aas;
    protected Animation mAnimation;
    
    public Fist()
    {
        maxCapacity = 9999;
        IsSelectedForBattle = false;
    }

    public override WeaponType GetWeaponType()
    {
        return WeaponType.Fist;
    }

    public override string GetAnimationSuffix()
    {
        return "fist";
    }

    public override string GetAnimationSuffixAlter()
    {
        return "fist";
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

    public override void IdleZoom(float deltaTime)
    {
        GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToRPG(deltaTime);
    }

    public override void AttackZoom(float deltaTime)
    {
        GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToRPG(deltaTime);
    }

    public override void GunOn()
    {
        base.GunOn();
    }

    public override void Init(Player player)
    {
        base.Init(player);

        // aas stays null if the gun has no AlphaAnimationScript, which is why Attack checks it
        // before use.
        aas = (gun.GetComponent("AlphaAnimationScript") as AlphaAnimationScript);

        FireSoundName = AudioName.GUN_03_RPG;
        ExplodeSoundName = AudioName.GUN_03_RPG_BOOM;
        mAnimation = gun.animation;
    }

    public override void UIInit(GameObject weaponObj, GameObject weaponObjL)
    {
        base.UIInit(weaponObj, weaponObjL);
        FireSoundName = AudioName.GUN_03_RPG;
        ExplodeSoundName = AudioName.GUN_03_RPG_BOOM;
        mAnimation = weaponObj.animation;
        if (mAnimation != null)
        {
            mAnimation.Play("idle");
        }
    }

    public override void CreateTrajectoryUI(GameObject avatar, GameObject gunObj, GameObject gunObjL)
    {
        AudioManager.GetInstance().PlaySoundAt(FireSoundName, avatar.transform.position);

        gunfire = GetGunFire(gunObj);
        Vector3 dir = avatar.transform.forward.normalized;

        // Each pooled object carries ProjectileScript, FireLineScript and AutoDestroyScript, and
        // the enabled flags decide whether it acts as a real projectile or a preview tracer. Both
        // this method and Attack set every flag explicitly, because a reused object keeps whatever
        // state its last use left.
        trajectoryObject = (EffectPool.GetInstance().GetEffectPool(GetFistVFX()).CreateObject(gunfire.position,
                                                           Vector3.zero,
                                                           avatar.transform.rotation));
        // The preview shrinks the object to half size; Attack sets the scale back to one because a
        // reused object can still carry this 0.5.
        trajectoryObject.transform.localScale = Vector3.one * 0.5f;
        ((ProjectileScript)trajectoryObject.GetComponent("ProjectileScript")).enabled = false;
        FireLineScript flScript = ((FireLineScript)trajectoryObject.GetComponent("FireLineScript"));
        flScript.enabled = true;
        flScript.beginPos = gunfire.position;
        flScript.endPos = gunfire.position + dir * 100.0f;
        AutoDestroyScript adScript = ((AutoDestroyScript)trajectoryObject.GetComponent("AutoDestroyScript"));
        adScript.enabled = true;
        adScript.type = AutoDestroyType.UNABLE;
        // The preview tracer carries the explode sound on its AutoDestroyScript.
        adScript.destroySound = ExplodeSoundName;

        if (mAnimation)
        {
            mAnimation.Play("attack");
        }
    }

    public override void Attack(float deltaTime)
    {
        lastAttackTime = Time.time;
        AudioManager.GetInstance().PlaySound(FireSoundName);

        GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);

        if (aas != null)
        {
            aas.StartAnimation();
        }

        // create projectile
        Vector3 dir;
        var ray = GetWeaponRay(gunfire, out dir);
        // The projectile gets its heading from the direction returned by the weapon ray, and
        // starts at the muzzle.
        GameObject traj = gameWorld.GetEffectPool(GetFistVFX()).CreateObject(gunfire.position, dir, Quaternion.identity);
        traj.transform.localScale = Vector3.one;
        ((AutoDestroyScript)traj.GetComponent("AutoDestroyScript")).enabled = false;
        ((FireLineScript)traj.GetComponent("FireLineScript")).enabled = false;
        ProjectileScript pjScript = ((ProjectileScript)traj.GetComponent("ProjectileScript"));
        pjScript.enabled = true;
        pjScript.isLocal = true;
        pjScript.dir = dir;
        // Speed, blast radius from GetBombRange, force, target point and a back-reference to this
        // weapon are copied onto the projectile. The damage cast truncates, so 37.8 becomes 37.
        pjScript.flySpeed = bulletSpeed;
        pjScript.explodeRadius = GetBombRange();
        pjScript.hitForce = hitForce;
        pjScript.life = 10f;
        pjScript.damage = (int)(damage);
        pjScript.GunType = WeaponType.Fist;
        pjScript.targetPos = aimTarget;
        pjScript.weapon = this;

        // Only in multiplayer is the shot sent to the network, with the gun id, muzzle position
        // and direction.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            // send fire rocket request
            var request = new PlayerFireRocketRequest(gunID, gunfire.position, dir);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
        if (mAnimation)
        {
            // The attack clip blends in over 0.1 s, and the idle clip blends back over 0.3 s from
            // the idle update or PlayIdleAnim.
            mAnimation.CrossFade("attack", 0.1f);
        }
    }

    public override void StopFire()
    {
    }

    public override void UpdateIdleState(float deltaTime)
    {
        base.UpdateIdleState(deltaTime);
        if (mAnimation)
        {
            mAnimation.CrossFade("idle", 0.3f);
        }
    }

    public override void PlayIdleAnim()
    {
        base.PlayIdleAnim();
        if (mAnimation)
        {
            mAnimation.CrossFade("idle", 0.3f);
        }
    }

    /// <summary>
    /// Subclasses can override this to launch a different pooled effect, and both Attack and the UI
    /// preview use it.
    /// </summary>
    public virtual EffectPoolType GetFistVFX()
    {
        return EffectPoolType.W8_FIST;
    }
}
