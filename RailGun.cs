/*
 * Drives a charge-and-burst weapon. While fire is held, UpdateAttackState fills mCurrentEnergy and
 * shows the charge effect. On the frame fire is released, it turns the stored energy into a burst
 * of one to four shots, each with a damage scale and factor, then empties the energy. Each time
 * CoolDown passes, a local player fires through player.Attack, while a remote one only draws the
 * shot through CreateTrajectory; both count down mShootTimes and switch the inner state to EFire.
 * Once an attack clip has played and the burst is spent, the gun goes back to charging if fire is
 * still held, otherwise to idle. Bots drive the same path through GetInputFireStatus, which holds
 * fire for a random time.
 */
using UnityEngine;
using System.Collections.Generic;

public class RailGun : Weapon
{
    /// <summary>
    /// Gun cycle: EIdle until fire is pressed, ECharge while energy builds, and EFire from the
    /// first shot of a burst until the recovery step in UpdateAttackState moves it on.
    /// </summary>
    public enum EInnerState
    {
        EIdle,
        ECharge,
        EFire,
    };

    /// <summary>
    /// Speed given to the in-game trajectory line; the menu preview uses a fifteenth of it.
    /// </summary>
    public const float BULLET_SPEED = 150.0f;
    public const float MaxEnergy = 100;                 // 最大能量
    public float mCurrentEnergy;                        // 当前能量

    /// <summary>
    /// At 66 per second, a full 100 takes about 1.5 seconds of holding fire.
    /// </summary>
    public float mChargeSpeed = 66.0f;                  // 充能速度 66 W/Sec

    /// <summary>
    /// Width of each burst band: release energy is compared with 1, 2 and 3 times this 25 to choose
    /// the shot count.
    /// </summary>
    public float mShotEnergy = 100.0f / 4;              // 每次的攻击消耗 25 W/Shot

    private EInnerState mInnerState;                    // 枪机状态

    private GameObject mChargeVFX;

    /// <summary>
    /// Fire input from the previous frame, stored at the end of UpdateAttackState; true here with
    /// fire now false marks the release frame.
    /// </summary>
    private bool mLastFire;
    /// <summary>
    /// Set on release and cleared by every shot, so only the first shot of a burst waits for the
    /// full base cooldown.
    /// </summary>
    private bool mFirstShoot;

    /// 发射数据
    private float mDamageScale;
    /// <summary>
    /// Charge tier from 0 to 4, passed to each bullet as its damageFactor.
    /// </summary>
    private byte mOnlineFactor = 0;
    /// <summary>
    /// Set on release and decremented by Attack and CreateTrajectory; zero means the burst is over
    /// and lets the recovery step run.
    /// </summary>
    private int mShootTimes = 0;                        // 一个周期内需要的射击次数

    /// <summary>
    /// The charge effect is parented to the gun at zero offset and rotation so it follows the
    /// barrel, and it starts hidden until charging begins.
    /// </summary>
    public override void Init(Player player)
    {
        base.Init(player);
		
        mChargeVFX = Pool.sAllocate("SW2_Effect/W7_Charge01");
        mChargeVFX.transform.parent = this.gun.transform;
		mChargeVFX.transform.localPosition = Vector3.zero;
		mChargeVFX.transform.localEulerAngles = Vector3.zero;
        mChargeVFX.SetActive(false);
    }

    public override WeaponType GetWeaponType()
    {
        return WeaponType.RailGun;
    }

    public override string GetAnimationSuffix()
    {
        return AnimationString.RailGun;
    }

    public override string GetAnimationSuffixAlter()
    {
        return AnimationString.RailGun;
    }

    public override bool IsTypeOfLoopShootingWeapon()
    {
        return true;
    }

    public override EAimType GetIdleAimType()
    {
        return EAimType.NONE;
    }
    public override EAimType GetAttackAimType()
    {
        return EAimType.NONE;
    }

    public override void IdleZoom(float deltaTime)
    {
        GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToRPG(deltaTime);
    }
    public override void AttackZoom(float deltaTime)
    {
        GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToRPG(deltaTime);
    }

    /// <summary>
    /// Within a burst, after the first shot and while in EFire, shots come every 3/7 of
    /// attackFrenquency; for example, 0.7 gives 0.3 seconds between the remaining shots. The first
    /// shot and any other state use the base check.
    /// </summary>
    public override bool CoolDown()
    {
        if (mFirstShoot)
            return base.CoolDown();
        if (mInnerState == EInnerState.EFire)
            return Time.time - lastAttackTime > attackFrenquency * 3.0f / 7.0f;
        return base.CoolDown();
    }

    public override void UpdateAttackState(float deltaTime)
    {
        // Read once per frame to choose between the flying and standing animation sets.
        bool isFlying = player.GetSkills().GetSkill(SkillsType.FLY) > 0 ? true : false;
        InputController inputController = player.inputController;

        WrapMode mode = WrapMode.Loop;

        //
        // 本帧的状态更新，添加能量
        //
        if (inputController.inputInfo.fire)
        {
            // Energy builds only while fire is held and is capped at MaxEnergy. Letting go does
            // not drain it; the release branch below resets it.
            mCurrentEnergy += mChargeSpeed * Time.deltaTime;
            if (mCurrentEnergy > MaxEnergy)
              mCurrentEnergy = MaxEnergy;

            AudioManager.GetInstance().PlaySoundSingleLoop(AudioName.GUN_07_RailgunCharge, player.GetObject());

        }
        else
        {
            // The charge loop sound stops on any frame without fire, including frames during a
            // burst.
            AudioManager.GetInstance().StopSound(AudioName.GUN_07_RailgunCharge, player.GetObject());
        }

        // Charging starts only from EIdle. During EFire, held fire just builds energy until the
        // recovery step returns the gun to ECharge.
        if (inputController.inputInfo.fire && mInnerState == EInnerState.EIdle)
        {
            mInnerState = EInnerState.ECharge;
            SetChargeActive(true);
        }
        else if (mLastFire && !inputController.inputInfo.fire)
        {
            // Release frame, choosing the burst from the energy. Exactly 100 gives 4 shots at 1.8x
            // with factor 4; above 75 gives 4 shots at 1.5x; above 50 gives 3 at 1.3x; above 25
            // gives 2 at 1.1x; anything else gives 1 at 1.0x. Example: releasing after 1 second
            // leaves 66, which is above 50, so 3 shots at 1.3x. Equals works because the cap sets
            // the value to exactly MaxEnergy.
            if (mCurrentEnergy.Equals(MaxEnergy))
            {
                // 4次攻击
                mDamageScale = 1.8f;
                mOnlineFactor = 4;
                mShootTimes = 4;
            }
            else if (mCurrentEnergy > 3 * mShotEnergy)
            {
                // 4次攻击
                mDamageScale = 1.5f;
                mOnlineFactor = 3;
                mShootTimes = 4;
            }
            else if (mCurrentEnergy > 2 * mShotEnergy)
            {
                // 3次攻击
                mDamageScale = 1.3f;
                mOnlineFactor = 2;
                mShootTimes = 3;
            }
            else if (mCurrentEnergy > 1 * mShotEnergy)
            {
                // 2次攻击
                mDamageScale = 1.1f;
                mOnlineFactor = 1;
                mShootTimes = 2;
            }
            else
            {
                mDamageScale = 1.0f;
                mOnlineFactor = 0;
                mShootTimes = 1;
            }

            // Emptied so the next charge starts from zero; mFirstShoot makes the first shot of
            // this burst use the base cooldown.
            mCurrentEnergy = 0;
            mFirstShoot = true;
        }

        // Runs on every frame the cooldown allows, even with no shots left, so the animation block
        // below keeps the charge or fire pose playing.
        if (CoolDown())
        {

            // 开枪
            if (player.IsLocal())
            {
                // Only local players create a real bullet. Remote players get the visual shot from
                // CreateTrajectory, which creates no bullet and uses no energy.
                if (mShootTimes > 0)
                {
                    player.Attack();
                }
            }
            else
            {
                if (mShootTimes > 0)
                {
                    CreateTrajectory();
                }
            }

            // 播放特殊动作
            if (inputController.inputInfo.IsMoving())
            {
                // The movement or hover clip plays first, then the weapon clip that matches the
                // current inner state.
                if (isFlying)
                {
                    player.PlayAnimation(AnimationString.GetFlyAniString(inputController.inputInfo.dir), WrapMode.Loop);
                    if (mInnerState == EInnerState.ECharge)
                    {
                        player.PlayAnimation(AnimationString.Fly + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttackIdle, WrapMode.Loop);
                    }
                    else if (mInnerState == EInnerState.EFire)
                    {
                        player.PlayAnimation(AnimationString.Fly + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttack, mode);
                    }
                }
                else
                {
                    player.PlayAnimation(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttackDown, WrapMode.Loop);
                    if (mInnerState == EInnerState.ECharge)
                    {
                        player.PlayAnimation(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttackIdle, WrapMode.Loop);
                    }
                    else if (mInnerState == EInnerState.EFire)
                    {
                        player.PlayAnimation(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttackUp, mode);
                    }
                }
            }
            else
            {
                if (isFlying)
                {
                    player.PlayAnimation(AnimationString.FlyIdle, WrapMode.Loop);
                    if (mInnerState == EInnerState.ECharge)
                    {
                        player.PlayAnimation(AnimationString.Fly + "_" + this.GetAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                    }
                    else if (mInnerState == EInnerState.EFire)
                    {
                        player.PlayAnimation(AnimationString.Fly + "_" + this.GetAnimationSuffix() + "_" + AnimationString.Attack, mode);
                    }
                }
                else
                {
                    if (mInnerState == EInnerState.ECharge)
                    {
                        player.PlayAnimation(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                        player.PlayAnimation(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttackIdle, WrapMode.Loop);
                    }
                    else if (mInnerState == EInnerState.EFire)
                    {
                        // Standing still while firing plays the attack clip on all layers instead
                        // of one.
                        player.PlayAnimationAllLayers(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.Attack, mode);
                    }
                }
            }
        }

        // 恢复状态
        if (GetWaitForAttackAnimationStop() && Time.time - lastAttackTime > 0.2f)
        {
            // Recovery waits at least 0.2 seconds after the last shot, and until AnimationPlayed
            // reports one of the four attack clips at 0.5.
            if (player.AnimationPlayed(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.Attack, 0.5f) ||
                player.AnimationPlayed(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttackUp, 0.5f) ||
                player.AnimationPlayed(AnimationString.Fly + "_" + this.GetAnimationSuffix() + "_" + AnimationString.Attack, 0.5f) ||
                player.AnimationPlayed(AnimationString.Fly + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttack, 0.5f))
            {
                // Runs only after the whole burst is spent. If fire is still held, the gun goes
                // straight back to ECharge and shows its charge effect, skipping EIdle.
                if (mShootTimes == 0)
                {
                    if (inputController.inputInfo.fire)
                    {
                        mInnerState = EInnerState.ECharge;
                        SetChargeActive(true);

                        if (inputController.inputInfo.IsMoving())
                        {
                            if (isFlying)
                            {
                                player.PlayAnimation(AnimationString.GetFlyAniString(inputController.inputInfo.dir), WrapMode.Loop);
                                if (mInnerState == EInnerState.ECharge)
                                {
                                    player.PlayAnimation(AnimationString.Fly + "_" + this.GetAnimationSuffix() + "_" + AnimationString.Run, WrapMode.Loop);
                                }
                            }
                            else
                            {
                                player.PlayAnimation(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttackDown, WrapMode.Loop);

                                if (mInnerState == EInnerState.ECharge)
                                {
                                    player.PlayAnimation(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttackIdle, WrapMode.Loop);
                                }
                            }
                        }
                        else
                        {
                            if (isFlying)
                            {
                                player.PlayAnimation(AnimationString.FlyIdle, WrapMode.Loop);
                                if (mInnerState == EInnerState.ECharge)
                                {
                                    player.PlayAnimation(AnimationString.Fly + "_" + this.GetAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                                }
                            }
                            else
                            {
                                if (mInnerState == EInnerState.ECharge)
                                {
                                    player.PlayAnimation(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                                    player.PlayAnimation(AnimationString.Stand + "_" + this.GetAnimationSuffix() + "_" + AnimationString.RunAttackIdle, WrapMode.Loop);
                                }
                            }
                        }

                    }
                    else
                    {
                        // Fire has been released and the burst is done: the gun leaves the charge
                        // cycle and plays the weapon's normal run or idle clips, using
                        // player.GetWeaponAnimationSuffix.
                        mInnerState = EInnerState.EIdle;

                        // 播放平时幽雷1的射击
                        player.ChangeToIdleState();
                        if (inputController.inputInfo.IsMoving())
                        {
                            if (isFlying)
                            {
                                player.PlayAnimation(AnimationString.GetFlyAniString(inputController.inputInfo.dir), WrapMode.Loop);
                                player.PlayAnimation(AnimationString.Fly + "_" + player.GetWeaponAnimationSuffix() + "_" + AnimationString.Run, WrapMode.Loop);
                            }
                            else
                            {
                                player.PlayAnimationAllLayers(AnimationString.Stand + "_" + player.GetWeaponAnimationSuffix() + "_" + AnimationString.Run, WrapMode.Loop);
                            }
                        }
                        else
                        {
                            if (isFlying)
                            {
                                player.PlayAnimation(AnimationString.FlyIdle, WrapMode.Loop);
                                player.PlayAnimation(AnimationString.Fly + "_" + player.GetWeaponAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                            }
                            else
                            {
                                player.PlayAnimationAllLayers(AnimationString.Stand + "_" + player.GetWeaponAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                            }
                        }
                    }
                }
            }
        }

        // Saved last so that the next frame can detect the release edge.
        mLastFire = inputController.inputInfo.fire;
    }

    /// <summary>
    /// Leaving the attack state resets the gun cycle to EIdle and silences the charge loop;
    /// mCurrentEnergy is not cleared here but in StartAttackState.
    /// </summary>
    public override void UpdateIdleState(float deltaTime)
    {
        base.UpdateIdleState(deltaTime);
        mInnerState = EInnerState.EIdle;

        AudioManager.GetInstance().StopSound(AudioName.GUN_07_RailgunCharge, player.GetObject());
    }

    /// <summary>
    /// Fires one shot of the burst for the local player. It records the time for CoolDown, uses
    /// energy through the user state, casts a ray bullet and draws the trajectory line.
    /// </summary>
    public override void Attack(float deltaTime)
    {
        AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_07_RailgunShot, player.GetTransform().position);

        mFirstShoot = false;

        lastAttackTime = Time.time;
        --mShootTimes;

        mInnerState = EInnerState.EFire;
        SetChargeActive(false);

        // The cost is taken per shot, so a four-shot burst pays enegyConsume four times.
        GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);

        // 产生枪火特效
        if (gunfireObj != null)
        {
            gunfireObj.SetActive(true);
        }
        
        // 产生子弹
        Vector3 fireDirection;
        // fireDirection comes out of GetWeaponRay and also aims the trajectory line below.
        Ray ray = GetWeaponRay(gunfire, out fireDirection);
        List<Ray> rayList = new List<Ray>();
        rayList.Add(ray);

        BulletRay bullet = BulletScript.CreateBullet(BulletType.Ray, player) as BulletRay;
        if (bullet != null)
        {
            DamageProperty dp = CreateDamageProperty();
            dp.hitForce = ray.direction * 2.0f;
            // Damage is scaled by the burst tier and truncated: base 100 at 1.3 gives 130, and
            // base 55 at 1.1 gives 60.
            dp.damage = (int)(base.damage * mDamageScale);
            dp.hitpoint = aimTarget;
            dp.damageFactor = mOnlineFactor;

            bullet.ShootDetect(dp, rayList, 40, gameWorld.GetEffectPool(EffectPoolType.W7_SHOOT_MARK), range, 0.0f, 1.0f, true);
        }

        // 实现拉线效果
        GameObject go = EffectPool.GetInstance().GetEffectPool(EffectPoolType.W7_TRAJECTORY).CreateObject(gunfire.transform.position, fireDirection, Quaternion.identity);
        go.transform.localScale = Vector3.one;
        if (go != null)
        {
            FireLineScript fireLine = go.GetComponent<FireLineScript>();
            if (fireLine == null)
            {
                fireLine = go.AddComponent<FireLineScript>();
            }
            fireLine.beginPos = gunfire.position;
            // The line ends 100 units along the fire direction, which is the value of MaxEnergy.
            fireLine.endPos = gunfire.position + fireDirection * MaxEnergy;
            fireLine.speed = BULLET_SPEED;
        }
    }

    /// <summary>
    /// Every charge-effect toggle goes through this null check.
    /// </summary>
    private void SetChargeActive(bool enable)
    {
        if (mChargeVFX != null)
        {
            mChargeVFX.SetActive(enable);
        }
    }

    #region 机关人专门处理

    private float mRobotFireStartTime;                                      // 机关人的开火时间
    private float mRobotFireDuration;

    /// <summary>
    /// Bot entry into attack: picks a hold time between the x and y of Robot.RailGunChargeDuration,
    /// and resets energy, edge tracking and state so that a fresh charge starts.
    /// </summary>
    public override void StartAttackState()
    {
        mRobotFireDuration = Random.Range(Robot.RailGunChargeDuration.x, Robot.RailGunChargeDuration.y);
        
        mRobotFireStartTime = Time.time;

        // 重置信息
        mCurrentEnergy = 0;
        mLastFire = false;
        mInnerState = EInnerState.EIdle;
        mFirstShoot = true;
    }

    public override void EndAttackState()
    {
        SetChargeActive(false);
    }

    public override void StartIdleState()
    {
        SetChargeActive(false);
    }

    /// <summary>
    /// Bot fire input. It reports true until the chosen hold time passes, then false, which
    /// UpdateAttackState treats as a release. The timer restarts only when mShootTimes is zero.
    /// </summary>
    public override bool GetInputFireStatus()
    {
        if (Time.time - mRobotFireStartTime < mRobotFireDuration)
        {
            return true;
        }

        if (mShootTimes == 0)
            mRobotFireStartTime = Time.time;
        return false;
    }

    #endregion

    /// <summary>
    /// Ratio from 0 to 1, for example 66 energy gives 0.66.
    /// </summary>
    public float GetEnergyPercentage()
    {
        return mCurrentEnergy / MaxEnergy;
    }

    /// <summary>
    /// Hides the charge effect and stops the charge loop so that neither continues after the gun is
    /// turned off.
    /// </summary>
    public override void GunOff()
    {
        base.GunOff();
        if (mChargeVFX != null)
        {
            mChargeVFX.SetActive(false);
        }
        AudioManager.GetInstance().StopSound(AudioName.GUN_07_RailgunCharge, player.GetObject());
    }

    public override void UIInit(GameObject weaponObj, GameObject weaponObjL)
    {
        base.UIInit(weaponObj, weaponObjL);

        // The menu preview takes its muzzle point from the UI weapon model, and CreateTrajectoryUI
        // reads it.
        this.gunfire = GetGunFire(weaponObj);
    }

    /// <summary>
    /// Preview shot for the UI: it fires straight along the muzzle's forward direction at half
    /// scale, with a line speed of 150 / 15 = 10.
    /// </summary>
    public override void CreateTrajectoryUI(GameObject avatar, GameObject gunObj, GameObject gunObjL)
    {
        Vector3 dir = gunfire.transform.forward;
        AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_07_RailgunShot, avatar.transform.position);
        GameObject go = EffectPool.GetInstance().GetEffectPool(EffectPoolType.W7_TRAJECTORY).CreateObject(gunfire.transform.position, dir, Quaternion.identity);
        go.transform.localScale = Vector3.one * 0.5f;

        if(go!=null)
        {
            FireLineScript fireLine = go.GetComponent<FireLineScript>();
            if(fireLine==null)
            {
                fireLine = go.AddComponent<FireLineScript>();
            }
            fireLine.beginPos = gunfire.position;
            fireLine.endPos = gunfire.position+dir*MaxEnergy;
            fireLine.speed = RailGun.BULLET_SPEED/15;
        }
    }
    public override void GunOn()
    {
        base.GunOn();
        PlayIdleAnimGunOn();
    }

    /// <summary>
    /// Visual-only shot for remote players. It does the same burst bookkeeping as Attack but
    /// creates no bullet and uses no energy.
    /// </summary>
    public override void CreateTrajectory()
    {
        AudioManager.GetInstance().PlaySoundAt(AudioName.GUN_07_RailgunShot, player.GetTransform().position);

        mFirstShoot = false;

        lastAttackTime = Time.time;
        --mShootTimes;

        mInnerState = EInnerState.EFire;
        SetChargeActive(false);

        // 产生枪火特效
        if (gunfireObj != null)
        {
            gunfireObj.SetActive(true);
        }

        // 实现拉线效果
        gunfire.transform.rotation = player.GetTransform().rotation;            // 更新旋转方向
        gunfire.transform.rotation = Quaternion.AngleAxis(player.AngleV, -gunfire.transform.right) * gunfire.transform.rotation;
        Vector3 dir = gunfire.transform.forward.normalized;
        GameObject go = EffectPool.GetInstance().GetEffectPool(EffectPoolType.W7_TRAJECTORY).CreateObject(gunfire.transform.position, dir, Quaternion.identity);
        go.transform.localScale = Vector3.one;

        if (go != null)
        {
            FireLineScript fireLine = go.GetComponent<FireLineScript>();
            if (fireLine == null)
            {
                fireLine = go.AddComponent<FireLineScript>();
            }
            fireLine.beginPos = gunfire.position;
            fireLine.endPos = gunfire.position + dir * MaxEnergy;
            fireLine.speed = BULLET_SPEED;
        }
    }

    public override void StopFire()
    {
        base.StopFire();
        if (player != null)
        {
            AudioManager.GetInstance().StopSound(AudioName.GUN_07_RailgunCharge, player.GetObject());
        }
    }

}
