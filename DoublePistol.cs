/*
 * Implements a two-handed pistol that loads one prefab twice and fixes a copy to the right and
 * left weapon bones, each with its own muzzle, spark object and rotation pivot. In play, Attack
 * uses the muzzle that mIsLeftFire selects to cast a damage ray and spawn a pooled tracer, then
 * flips the flag so shots alternate between hands. CreateTrajectory uses the same muzzle selection
 * and flip, but only spawns the tracer. UIInit and CreateTrajectoryUI work on gun objects the
 * caller supplies, and fire tracers from both muzzles at once. Init must run before Attack or
 * CreateTrajectory, because it sets gunfire, gunfireL and both spark objects.
 */
using UnityEngine;

public class DoublePistol : Weapon
{
    protected Transform gunfireL;
    protected GameObject gunL;
    protected GameObject gunfireObjL;
    protected Transform weaponBoneTransL;
    /// <summary>
    /// True when the next shot comes from the left muzzle; GunOn picks it at random, and every
    /// Attack or CreateTrajectory call inverts it.
    /// </summary>
    protected bool mIsLeftFire;
    
    public override WeaponType GetWeaponType()
    {
        return WeaponType.DoublePistol;
    }

    public override string GetAnimationSuffix()
    {
        return "DoubleP";
    }

    public override string GetAnimationSuffixAlter()
    {
        return "DoubleP";
    }

    public override EAimType GetAttackAimType()
    {
        return EAimType.LOOK_AT;
    }

    public override void CreateTrajectoryUI(GameObject avatar, GameObject gunObj, GameObject gunObjL)
    {
        // The UI preview fires both pistols together, and each tracer runs 100 units along its own
        // muzzle's forward axis.
        AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_06_DoublePistol, avatar.transform.position);
        gunfire = GetGunFire(gunObj);
        Vector3 dir = gunfire.transform.forward.normalized;
        // The pool can return null, hence the check; a returned tracer's FireLineScript then
        // travels from beginPos toward endPos.
        GameObject traj = EffectPool.GetInstance().GetEffectPool(GetTrajectoryEffect()).CreateObject(gunfire.transform.position,
                                            dir, Quaternion.identity);
        if (traj != null)
        {
            FireLineScript flScript = traj.GetComponent<FireLineScript>();

            flScript.beginPos = gunfire.position;
            flScript.endPos = gunfire.position + dir * 100.0f;
        }

        if (gunfireObj != null)
        {
            gunfireObj.SetActive(true);
        }

        // The left pistol repeats the same steps on the gunObjL supplied by the caller.
        gunfireL = GetGunFire(gunObjL);
        Vector3 dirL = gunfireL.transform.forward.normalized;
        GameObject trajL = EffectPool.GetInstance().GetEffectPool(GetTrajectoryEffect()).CreateObject(gunfireL.transform.position,
                                            dirL, Quaternion.identity);
        if (trajL != null)
        {
            FireLineScript flScript = trajL.GetComponent<FireLineScript>();

            flScript.beginPos = gunfireL.position;
            flScript.endPos = gunfireL.position + dirL * 100.0f;
        }

        if (gunfireObjL != null)
        {
            gunfireObjL.SetActive(true);
        }
    }

    public override void UIInit(GameObject weaponObj, GameObject weaponObjL)
    {
        gunfire = GetGunFire(weaponObj);
        gunfireL = GetGunFire(weaponObjL);
        Object gunfireO = Resources.Load(EffectName.W6_SPARK);
        // Unity names instantiated copies with a "(Clone)" suffix, so this lookup finds a spark
        // left by an earlier UIInit call and reuses it instead of stacking a second spark on the
        // muzzle.
        Transform tr = gunfire.FindChild(gunfireO.name + "(Clone)");

        if (tr == null)
        {
            gunfireObj = (GameObject)(Instantiate(gunfireO, gunfire.position,
                                                  Quaternion.identity));
            gunfireObj.transform.parent = gunfire;
        }
        else
        {
            gunfireObj = tr.gameObject;
        }

        tr = gunfireL.FindChild(gunfireO.name + "(Clone)");
        if (tr == null)
        {
            gunfireObjL = (GameObject)(Instantiate(gunfireO, gunfireL.position,
                                                   Quaternion.identity));
            gunfireObjL.transform.parent = gunfireL;
        }
        else
        {
            gunfireObjL = tr.gameObject;
        }

        // Both sparks start hidden and only show when a shot switches them on.
        StopFire();
    }

    protected override void GetRenderers()
    {
        // The renderers of both pistols are merged so that gunRenderers covers the two hands, not
        // just the right gun.
        var rightRenderers = gun.GetComponentsInChildren<Renderer>();
        var leftRenderers = gunL.GetComponentsInChildren<Renderer>();

        var renderers = new System.Collections.Generic.List<Renderer>();
        renderers.AddRange(rightRenderers);
        renderers.AddRange(leftRenderers);

        gunRenderers = renderers.ToArray();
    }

    protected override void CreateGun()
    {
        // The path ends in gunID padded to two digits, so gunID 6 becomes "06" and gunID 12 stays
        // "12".
        string resName = Global.WEAPON_PATH + "/" + GetPrefabLevel() + "/" + Global.WEAPON_PREFIX + string.Format("{0:D2}", gunID);
        Object oResource = Resources.Load(resName);

        // The same loaded resource is instantiated twice, once for each hand, and needs gun and
        // gunL set before GetRenderers runs.
        gun = (GameObject)(Instantiate(oResource));
        gunL = (GameObject)(Instantiate(oResource));
        GetRenderers();
    }

    public override void Init(Player player)
    {
        gameWorld = GameApp.GetInstance().GetGameWorld();
        gameCamera = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
        cameraComponent = gameCamera.camera;
        cameraTransform = gameCamera.CameraTransform;
        this.player = player;

        hitForce = 0.0f;
        weaponBoneTrans = player.GetTransform().Find(BoneName.Weapon);
        weaponBoneTransL = player.GetTransform().Find(BoneName.WeaponL);
        CreateGun();
        // A parent, zero local position and identity local rotation snap each pistol exactly onto
        // its hand bone.
        gun.transform.parent = weaponBoneTrans;
        gun.transform.localPosition = Vector3.zero;
        gun.transform.localRotation = Quaternion.identity;

        gunL.transform.parent = weaponBoneTransL;
        gunL.transform.localPosition = Vector3.zero;
        gunL.transform.localRotation = Quaternion.identity;

        // Only the right pistol's audio source is kept as shootAudio.
        shootAudio = gun.audio;
        gunfire = GetGunFire();
        gunfireL = GetGunFire(gunL);

        // The muzzles are rolled -70 and +70 degrees about local z, mirroring each other across
        // the two hands; CreateTrajectory later overwrites this rotation for the muzzle that
        // fires.
        gunfire.transform.localRotation = Quaternion.Euler(0, 0, -70);
        gunfireL.transform.localRotation = Quaternion.Euler(0, 0, 70);

        //Pivot
        GameObject pivotG = new GameObject("RotatePivot");
        // Each pivot sits Adjuster.mOffsetStand units behind its muzzle along local z and moves
        // with it as a child.
        mRotatePivot = pivotG.transform;
        mRotatePivot.parent = gunfire;
        mRotatePivot.localPosition = new Vector3(0, 0, -Adjuster.mOffsetStand);
        mRotatePivot.localRotation = Quaternion.identity;

        GameObject pivotL = new GameObject("RotatePivot");
        mRotatePivotL = pivotL.transform;
        mRotatePivotL.parent = gunfireL;
        mRotatePivotL.localPosition = new Vector3(0, 0, -Adjuster.mOffsetStand);
        mRotatePivotL.localRotation = Quaternion.identity;

        weaponBoneTransL = player.GetTransform().Find(BoneName.WeaponL);

        Object gunfireO = Resources.Load(EffectName.W6_SPARK);
        // Unlike UIInit, Init always instantiates fresh sparks without looking for an existing
        // clone.
        gunfireObj = (GameObject)(Instantiate(gunfireO, gunfire.position,
                                              Quaternion.identity));
        gunfireObj.transform.parent = gunfire;

        gunfireObjL = (GameObject)(Instantiate(gunfireO, gunfireL.position,
                                               Quaternion.identity));
        gunfireObjL.transform.parent = gunfireL;

        // PlaySound only plays when this timer reports ready and then calls Do, so the shot sound
        // is paced by attackFrenquency however often PlaySound is called.
        playSoundTimer.SetTimer(attackFrenquency, true);
        // The weapon starts put away after setup.
        GunOff();
    }

    public override void Loop(float deltaTime)
    {
    }

    public override void StopFire()
    {
        if (gunfireObj != null)
        {
            gunfireObj.SetActive(false);
        }

        if (gunfireObjL != null)
        {
            gunfireObjL.SetActive(false);
        }
    }

    public override void PlayIdleAnim()
    {
        StopFire();
    }

    public override void GunOn()
    {
        base.GunOn();

        // Random.Range with int arguments excludes the maximum, so the roll is 0 to 99, and 0 to
        // 49 starts on the left: even odds.
        if (Random.Range(0, 100) < 50)
        {
            mIsLeftFire = true;
        }
        else
        {
            mIsLeftFire = false;
        }
    }

    public override void GunOff()
    {
        base.GunOff();
    }


    public override void PlaySound()
    {
        if (playSoundTimer.Ready())
        {
            AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_06_DoublePistol, player.GetTransform().position);
            playSoundTimer.Do();
        }
    }

    public override void CreateTrajectory()
    {
        base.CreateTrajectory();

        // create trajectory effect
        Transform gn = gunfire;
        if (mIsLeftFire)
        {
            gn = gunfireL;
        }
        // The firing muzzle is reset to the player's facing, then tilted by player.AngleV about
        // its own negative right axis, so the tracer follows the vertical aim angle.
        gn.transform.rotation = player.GetTransform().rotation;
        gn.transform.rotation = Quaternion.AngleAxis(player.AngleV, -gn.transform.right) * gn.transform.rotation;

        // The tracer ends 100 units along the tilted forward direction from the muzzle.
        Vector3 dir = gn.transform.forward.normalized;
        GameObject traj = gameWorld.GetEffectPool(GetTrajectoryEffect()).CreateObject(gn.transform.position,
                                            dir, Quaternion.identity);
        if (traj != null)
        {
            FireLineScript flScript = traj.GetComponent<FireLineScript>();

            flScript.beginPos = gn.position;
            flScript.endPos = gn.position + dir * 100.0f;
        }

        // create spark
        if (gunfireObj != null)
        {
            // Both sparks are turned on whichever hand fired this shot.
            gunfireObj.SetActive(true);
        }

        if (gunfireObjL != null)
        {
            gunfireObjL.SetActive(true);
        }
        // Inverting here is what makes successive shots alternate hands.
        mIsLeftFire = !mIsLeftFire;
    }

    public override void Attack(float deltaTime)
    {
        // Energy is spent on every Attack call, before any hit test.
        GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);

        // turn on spark
        if (gunfireObj != null)
        {
            gunfireObj.SetActive(true);
        }

        if (gunfireObjL != null)
        {
            gunfireObjL.SetActive(true);
        }

        // normal fire
        // create ray used to hit a enemy
        Transform gn = gunfire;
        if (mIsLeftFire)
        {
            gn = gunfireL;
        }
        Vector3 dir;
        // GetWeaponRay builds the hit ray from the selected muzzle and also returns the direction
        // the tracer below uses.
        var ray = GetWeaponRay(gn, out dir);

        // create a ray detect 
        var rayList = new System.Collections.Generic.List<Ray>();
        rayList.Add(ray);
        // The result is cast with "as", so a bullet that is not a BulletRay gives null; the hit
        // test is then skipped but the tracer still spawns.
        BulletRay bullet = BulletScript.CreateBullet(BulletType.Ray, player) as BulletRay;
        if (bullet != null)
        {
            DamageProperty damageProperty = CreateDamageProperty();
            // The knockback vector is the ray direction scaled by 2, and the hit point is the
            // current aim target.
            damageProperty.hitForce = ray.direction * 2.0f;
            damageProperty.hitpoint = aimTarget;
            bullet.ShootDetect(damageProperty, rayList, 40, GetShootMark(), range, 0.0f, 1.0f, false);
        }

        // create trajectory effect
        GameObject traj = gameWorld.GetEffectPool(GetTrajectoryEffect()).CreateObject(gn.transform.position,
                                            dir, Quaternion.identity);

        if (traj != null)
        {
            FireLineScript flScript = traj.GetComponent<FireLineScript>();

            flScript.beginPos = gn.position;
            flScript.endPos = gn.position + dir * 100.0f;
        }

        // Clearing attacked and recording lastAttackTime happens on every shot, and the hand flip
        // follows.
        attacked = false;
        lastAttackTime = Time.time;
        mIsLeftFire = !mIsLeftFire;
    }

    public override void EnableGunObject(bool bEnable)
    {
        // Both pistols are shown or hidden together.
        if (!bEnable)
        {
            gun.SetActive(false);
            gunL.SetActive(false);
        }
        else
        {
            gun.SetActive(true);
            gunL.SetActive(true);
        }
    }

    /// <summary>
    /// Subclasses can override this to swap the tracer pool, and GetShootMark below to swap the
    /// bullet-mark pool.
    /// </summary>
    protected virtual EffectPoolType GetTrajectoryEffect()
    {
        return EffectPoolType.W6_TRAJECTORY;
    }

    protected virtual ObjectPool GetShootMark()
    {
        return gameWorld.GetEffectPool(EffectPoolType.W4_SHOOT_MARK);
    }
}
