/*
 * Handles a single-beam laser weapon: energy use, a hitscan ray, a beam effect and a muzzle spark.
 * Guns with gunID 8 use the W17 spark, trajectory and shoot-mark effects, and all other IDs use
 * the W4 set. Init or UIInit must run first, since they set up gunfire and gunfireObj, which the
 * firing methods use. Attack uses BulletRay to hit targets and a pooled FireLineScript to draw the
 * beam. CreateTrajectory and CreateTrajectoryUI draw only the effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaserRifle : Weapon
{
    public LaserRifle()
        : base()
    {
        
    }
    public override WeaponType GetWeaponType()
    {
        return WeaponType.LaserRifle;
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



    /// <summary>
    /// Draws the beam for a preview avatar and does no hit detection. The muzzle is taken from the
    /// passed gun object, and the beam runs 100 units along the muzzle's forward axis.
    /// </summary>
    public override void CreateTrajectoryUI(GameObject avatar, GameObject gunObj, GameObject gunObjL)
    {
        AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_05_LaserRifle, avatar.transform.position);

        this.gunfire = GetGunFire(gunObj);

        var direction = gunfire.transform.forward.normalized;

        var fire = EffectPool.GetInstance().GetEffectPool(GetTrajectoryEffect()).CreateObject(
                        gunfire.transform.position,
                        direction, Quaternion.identity);
        if (fire != null)
        {
            var riflefire = fire.GetComponent<FireLineScript>();
            riflefire.beginPos = gunfire.position;
            riflefire.endPos = gunfire.position + direction * 100.0f;
            riflefire.speed = GetBulletSpeed();
        }

        if (gunfireObj != null)
        {
            gunfireObj.SetActive(true);
        }
    }

    /// <summary>
    /// Instantiate names copies "&lt;prefab&gt;(Clone)". Looking for that child first lets repeated
    /// UIInit calls on the same weapon object reuse one spark instead of stacking copies. The spark
    /// starts hidden through StopFire.
    /// </summary>
    public override void UIInit(GameObject weaponObj, GameObject weaponObjL)
    {
        this.gunfire = GetGunFire(weaponObj);
        Object prefab;

        if (gunID == 8)
        {
            prefab = Resources.Load(EffectName.W17_SPARK);
        }
        else
        {
            prefab = Resources.Load(EffectName.W4_SPARK);
        }

        var childTransform = this.gunfire.FindChild(prefab.name + "(Clone)");
        if (childTransform == null)
        {

            gunfireObj = (GameObject)Instantiate(prefab, gunfire.position, Quaternion.identity);
            gunfireObj.transform.parent = gunfire;
        }
        else
        {
            gunfireObj = childTransform.gameObject;
        }

        this.StopFire();

    }
    /// <summary>
    /// Unlike UIInit, this always creates a new spark under the muzzle. The sound timer is set to
    /// half the attack interval, so PlaySound plays at most twice per attack interval.
    /// </summary>
    public override void Init(Player player)
    {
        base.Init(player);

        Object prefab;
        
        if (gunID == 8)
        {
            prefab = Resources.Load(EffectName.W17_SPARK);
        }
        else
        {
            prefab = Resources.Load(EffectName.W4_SPARK);
        }

        gunfireObj = (GameObject)Instantiate(prefab, gunfire.position, Quaternion.identity);
        gunfireObj.transform.parent = gunfire;
        playSoundTimer.SetTimer((this.attackFrenquency / 2.0f), true);
        this.StopFire();
    }
    /// <summary>
    /// Left empty without calling base.Loop, so this weapon does no per-frame work of its own.
    /// </summary>
    public override void Loop(float deltaTime)
    {
    }

    public override void StopFire()
    {
        if (gunfireObj != null)
        {
            gunfireObj.SetActive(false);
        }
    }

    
    public override void PlayIdleAnim()
    {
        StopFire();
    }

    public override void PlaySound()
    {
        if (playSoundTimer.Ready())
        {
            AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_05_LaserRifle, player.GetTransform().position);
            playSoundTimer.Do();
        }      
    }

    /// <summary>
    /// The muzzle is first aligned to the player's facing, then tilted by the player's vertical aim
    /// angle about its negative right axis. The beam therefore follows both horizontal and vertical
    /// aim.
    /// </summary>
    public override void CreateTrajectory()
    {
        base.CreateTrajectory();

        Vector3 direction;
        direction = player.GetTransform().forward;
        direction = direction.normalized;

        this.gunfire.transform.rotation = player.GetTransform().rotation;
        this.gunfire.transform.rotation = Quaternion.AngleAxis(player.AngleV, -this.gunfire.transform.right) *
            this.gunfire.transform.rotation;

        direction = this.gunfire.transform.forward.normalized;

        var fire = gameWorld.GetEffectPool(this.GetTrajectoryEffect()).CreateObject(
                        this.gunfire.transform.position,
                        direction, Quaternion.identity);
        if (fire != null)
        {
            var riflefire = fire.GetComponent<FireLineScript>();
            riflefire.beginPos = gunfire.position;
            riflefire.endPos = gunfire.position + direction * 100.0f;
            riflefire.speed = GetBulletSpeed();
        }

        if (gunfireObj != null)
        {
            gunfireObj.SetActive(true);
        }
    }

    /// <summary>
    /// One shot spends energy, shows the spark and casts a single ray from the muzzle. The ray is
    /// passed to a BulletRay along with this weapon's range and its shoot-mark pool. The beam is
    /// drawn along shootRayDir from GetWeaponRay, so the effect matches the ray that was tested.
    /// </summary>
    public override void Attack(float deltaTime)
    {
        GameApp.GetInstance().GetUserState().UseEnegy(this.enegyConsume);

        if (gunfireObj != null)
        {
            gunfireObj.SetActive(true);
        }

        Vector3 shootRayDir;
        var ray =  GetWeaponRay(this.gunfire, out shootRayDir);

        var rays = new List<Ray>();
        rays.Add(ray);

        BulletRay bullet = BulletScript.CreateBullet(BulletType.Ray, player) as BulletRay;
        if (bullet != null)
        {
            var dp = CreateDamageProperty();
            dp.hitForce = ray.direction * 2.0f;
            dp.hitpoint = aimTarget;
            bullet.ShootDetect(dp, rays, 40, GetShootMark(), range, 0.0f);
        }

        var fire = gameWorld.GetEffectPool(this.GetTrajectoryEffect()).CreateObject(
                        this.gunfire.transform.position,
                        shootRayDir, Quaternion.identity);
        if (fire != null)
        {
            var rifleFire = fire.GetComponent<FireLineScript>();
            rifleFire.beginPos = gunfire.position;
            rifleFire.endPos = gunfire.position + shootRayDir * 100.0f;
            rifleFire.speed = GetBulletSpeed();
        }

        // Clears the attacked flag and stamps lastAttackTime for the base Weapon's fire-rate and
        // animation timing.
        this.attacked = false;
        lastAttackTime = Time.time;
    }

    protected virtual EffectPoolType GetTrajectoryEffect()
    {
        if (this.GunID == 8)
        {
            return EffectPoolType.W17_TRAJECTORY;
        }
        else
        {
            return EffectPoolType.W4_TRAJECTORY;
        }
    }
    protected virtual ObjectPool GetShootMark()
    {
        if (this.gunID == 8)
        {
            return this.gameWorld.GetEffectPool(EffectPoolType.W17_SHOOTMARK);
        }
        else
        {
            return this.gameWorld.GetEffectPool(EffectPoolType.W4_SHOOT_MARK);
        }
    }

    /// <summary>
    /// The beam travels at 75 units per second, and twice that, 150, in VS mode.
    /// </summary>
    private float GetBulletSpeed()
    {
        float bulletM = GameApp.GetInstance().GetGameMode().IsVSMode() ? 2.0f : 1.0f;
        return 75.0f * bulletM;
    }


}
