/*
 * Handles a multi-ray laser shotgun. Each Attack spends energy, plays the spark and trajectory
 * effects and sends bulletCount rays through one BulletRay. For gunID 4, Init or UIInit attach an
 * idle light and a fire light under the gun's "diandian" child. PlayIdleAnim, PlayFireAnim and
 * StopGunAnim then switch between these lights. gunID 29 picks its own trajectory effect, and
 * SimpleDamage doubles the base value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LaserShotGun : Weapon
{
    /// <summary>
    /// Static, so BulletCount reads and writes one value shared by every LaserShotGun instance.
    /// </summary>
    protected static int sbulletCount;
    protected Timer shotgunFireTimer;
    protected bool readyforCock = false;

    private GameObject LightShoot;
    private GameObject LightIdle;
    /// <summary>
    /// Replaced in Init by 50 / range × 0.01; for example, a range of 25 gives 0.02.
    /// </summary>
    private float damageDeductRate = 0.08f;

    /// <summary>
    /// Limits the fire light to one restart per attack interval, so its timing follows the weapon's
    /// fire rate.
    /// </summary>
    private Timer mAnimationTimer = new Timer();

    public LaserShotGun()
        : base()
    {
        // A capacity of 9999 effectively removes magazine limits, since this weapon spends energy
        // when it fires.
        this.maxCapacity = 9999;
        this.IsSelectedForBattle = false;
        this.shotgunFireTimer = new Timer();
    }
    public override WeaponType GetWeaponType()
    {
        return WeaponType.LaserShotGun;
    }

    public override string GetAnimationSuffix()
    {
        return "shotgun";
    }

    public override string GetAnimationSuffixAlter()
    {
        return "shotgun";
    }
    
    // Laser Shot will only play animation when finish shooting
    public override bool IsTypeOfLoopShootingWeapon()
    {
        return false;
    }

    /// <summary>
    /// Reads and writes the shared static counter, not a per-instance field.
    /// </summary>
    public override int BulletCount
    {
        get
        {
            return LaserShotGun.sbulletCount;
        }
        set
        {
            LaserShotGun.sbulletCount = value;
        }
    }

    public override void CreateTrajectory()
    {
        base.CreateTrajectory();
        
        AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_04_LaserShotgun, player.GetTransform().position);

        var fire = EffectPool.GetInstance().GetEffectPool(EffectPoolType.W5_SPARK).CreateObject(
                        this.gunfire.position,
                        Vector3.zero, this.gunfire.rotation);
        var trajectory = EffectPool.GetInstance().GetEffectPool(this.GetTrajectory()).CreateObject(
                        this.gunfire.position,
                        Vector3.zero, this.gunfire.rotation);
    }

    public override void CreateTrajectoryUI(GameObject avatar, GameObject gunObj, GameObject gunObjL)
    {
        AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_04_LaserShotgun, avatar.transform.position);
        this.gunfire = GetGunFire(gunObj);

        var fire = EffectPool.GetInstance().GetEffectPool(EffectPoolType.W5_SPARK).CreateObject(
                         this.gunfire.position,
                         Vector3.zero, this.gunfire.rotation);
        var trajectory = EffectPool.GetInstance().GetEffectPool(this.GetTrajectory()).CreateObject(
                        this.gunfire.position,
                        Vector3.zero, this.gunfire.rotation);
    }

    public override void GunOn()
    {
        base.GunOn();

        PlayIdleAnim();
    }

    public override EAimType GetIdleAimType()
    {
        return EAimType.ANGLE;
    }

    public override EAimType GetAttackAimType()
    {
        return EAimType.ANGLE;
    }

    /// <summary>
    /// Reuses light objects already parented under "diandian" by their "(Clone)" names, so repeated
    /// UIInit calls don't add duplicates. Other gun IDs get no lights, and the light-switching
    /// methods then skip their light handling.
    /// </summary>
    public override void UIInit(GameObject weaponObj, GameObject weaponObjL)
    {
        if (gunID == 4)
        {
            Transform parent = weaponObj.gameObject.transform.FindChild("diandian");

            var prefab = Resources.Load(EffectName.W5_LIGHT_IDLE);
            var childTransform = parent.FindChild(prefab.name + "(Clone)");
            if (childTransform == null)
            {
                
                LightIdle = Instantiate(prefab) as GameObject;
                LightIdle.transform.parent = parent;
                LightIdle.transform.localPosition = Vector3.zero;
                LightIdle.transform.localRotation = Quaternion.identity;
            }
            else
            {
                LightIdle = childTransform.gameObject;
            }

            var prefab2 = Resources.Load(EffectName.W5_LIGHT_FIRE);
            var childTransform2 = parent.FindChild(prefab2.name + "(Clone)");
            if (childTransform2 == null)
            {
                LightShoot = Instantiate(prefab2) as GameObject;
                LightShoot.transform.parent = parent;
                LightShoot.transform.localPosition = Vector3.zero;
                LightShoot.transform.localRotation = Quaternion.identity;
            }
            else
            {
                LightShoot = childTransform2.gameObject;
            }
            mAnimationTimer.SetTimer(attackFrenquency, true);
            PlayIdleAnim();
        }
    }

    /// <summary>
    /// Init ends with GunOff, so the weapon starts holstered with both lights hidden until GunOn
    /// shows the idle light.
    /// </summary>
    public override void Init(Player player)
    {
        base.Init(player);
        this.hitForce = 20.0f;
        this.damageDeductRate = 50.0f / this.range * 0.01f;

        if (gunID == 4)
        {
            Object prefab = Resources.Load(EffectName.W5_LIGHT_IDLE);
            LightIdle = (GameObject)Instantiate(prefab);
            LightIdle.transform.parent = gun.gameObject.transform.FindChild("diandian");
            LightIdle.transform.localPosition = Vector3.zero;
            LightIdle.transform.localRotation = Quaternion.identity;

            Object prefab2 = Resources.Load(EffectName.W5_LIGHT_FIRE);
            LightShoot = (GameObject)Instantiate(prefab2);
            LightShoot.transform.parent = gun.gameObject.transform.FindChild("diandian");
            LightShoot.transform.localPosition = Vector3.zero;
            LightShoot.transform.localRotation = Quaternion.identity;
            mAnimationTimer.SetTimer(attackFrenquency, true);
            PlayIdleAnim();
        }
        else if (gunID == 2)
        {
        }
        else
        {
            Debug.Log("Can not find reticle size for this shotgun");
        }

        GunOff();
    }

    public override void PlayIdleAnim()
    {
        base.PlayIdleAnim();

        if (LightIdle != null && LightShoot != null)
        {
            LightShoot.SetActive(false);
            LightIdle.SetActive(true);
        }
    }

    public override void PlayFireAnim()
    {
        base.PlayFireAnim();

        // Switching off and then on re-enables the fire light even while it is already active, at
        // most once per timer period. The idle light is left as it is.
        if (LightIdle != null && LightShoot != null && mAnimationTimer.Ready())
        {
            mAnimationTimer.Do();
            LightShoot.SetActive(false);
            LightShoot.SetActive(true);
        }
    }

    public override void StopGunAnim()
    {
        base.StopGunAnim();

        if (LightIdle != null && LightShoot != null)
        {
            LightIdle.SetActive(false);
            LightShoot.SetActive(false);
        }
    }

    public void PlayPumpAnimation()
    {

    }

    public override void PlayBlankShootSound()
    {
        AudioManager.GetInstance().PlaySoundSingle("_Old/_Audio/blank/blank_shot02");
    }

    public override void Loop(float deltaTime)
    {
        base.Loop(deltaTime);
    }

    public override void Attack(float deltaTime)
    {
        AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_04_LaserShotgun, player.GetTransform().position);
        GameApp.GetInstance().GetUserState().UseEnegy(this.enegyConsume);

        var fire = gameWorld.GetEffectPool(EffectPoolType.W5_SPARK).CreateObject(
                        this.gunfire.position,
                        Vector3.zero, Quaternion.identity);

        // The trajectory effect is rotated by the camera's angles, with the vertical one negated,
        // so it points where the camera aims and not along the muzzle.
        var angleV = -GameApp.GetInstance().GetGameWorld().GetCamera().AngelV;
        var angleH = GameApp.GetInstance().GetGameWorld().GetCamera().AngelH;

        var trajectory = gameWorld.GetEffectPool(this.GetTrajectory()).CreateObject(
                        this.gunfire.position,
                        Vector3.zero, Quaternion.Euler(angleV, angleH, 0));

        // This will be used for animation showing
        lastAttackTime = Time.time;
        readyforCock = true;
        // A fresh one-shot timer for 70% of the attack interval is made on each shot, together
        // with readyforCock.
        shotgunFireTimer = new Timer();
        shotgunFireTimer.SetTimer(this.attackFrenquency * 0.7f, false);

        Hashtable deltaX = new Hashtable();
        Hashtable deltaY = new Hashtable();
        List<Ray> rays = new List<Ray>();
        // bulletCount must be at least one, because rays[0] is read below for the hit force. Each
        // ray is drawn separately from GetShotGunRay.
        for (int i = 0; i < bulletCount; i++)
        {
            var ray = GetShotGunRay(gunfire);
            rays.Add(ray);
        }

        BulletRay bullet = BulletScript.CreateBullet(BulletType.Ray, player) as BulletRay;
        if (bullet != null)
        {
            var dp = CreateDamageProperty();
            dp.hitForce = rays[0].direction * 2.0f;
            // All rays go into one BulletRay call with this weapon's range and the W5 shoot-mark
            // pool.
            bullet.ShootDetect(dp, rays, 60, gameWorld.GetEffectPool(EffectPoolType.W5_SHOOT_MARK), range, 0f,0.35f);
        }
    }

    public override void GunOff()
    {
        base.GunOff();
        
        readyforCock = false;
        StopGunAnim();
        
    }

    public override float SimpleDamage()
    {
        return 2.0f * base.SimpleDamage();
    }

    /// <summary>
    /// Gun 29 uses its own trajectory effect, and every other ID uses the W5 one.
    /// </summary>
    public EffectPoolType GetTrajectory()
    {
        if (gunID == 29)
        {
            return EffectPoolType.W29_TRAJECTORY;
        }
        else
        {
            return EffectPoolType.W5_TRAJECTORY;
        }
    }
}
