/*
 * Implements a melee laser sword as a Weapon that deals damage by sampling the player's attack
 * animation each frame rather than firing projectiles. UpdateAttackState chooses and plays an
 * attack clip through GetAttackAnim, which also records in mCurrentAttackAnimation and
 * mLastAnimIsNormalAttack which clip is running and which trigger table applies. Loop, for the
 * local player only, compares the clip's time against those tables and calls CheckHit. CheckHit
 * tests enemies and destructible objects, and in VS mode also remote players and shields, against
 * the two CreatureMeleeAttackSkill areas configured in Init. The trail effect is switched on by
 * Attack and off when the attack clip stops, the gun is hidden or idle begins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sword : Weapon
{
    public enum EAttackType
    {
        Sword_Face_Attack1,
        Sword_Face_Attack2,
        Sword_Ass_Attack1,
        Sword_Ass_Attack2,
    }

    /// <summary>
    /// Multipliers on the weapon's base damage: with damage 100, the normal swing's skill deals 150
    /// and the special swing's skill deals 180, truncated to int in Init.
    /// </summary>
    public const float MeleeAttackDamageFactor1 = 1.5f;
    public const float MeleeAttackDamageFactor2 = 1.8f;

    /// <summary>
    /// Base reach of the two skills before Init adds the SWORD_RADIUS_INCREASE skill value; radius
    /// 1 is the reach of the frontal cone, radius 2 the all-around hit reach.
    /// </summary>
    public const float MeleeAttackRadius1 = 4.0f;
    public const float MeleeHitRadius2 = 4.0f;
    /// <summary>
    /// Compared against UnityEngine.Random.value in GetAttackAnim: a roll below 0.3 picks the
    /// special 01 variant, so about three swings in ten are special.
    /// </summary>
    public const float SpecialSwordAttackChance = 0.3f;

    /// <summary>
    /// Animation times at which a hit check runs. Each entry in table 1 calls CheckHit with mSkill1
    /// for the normal swing; table 2 is for the special swing, with factor 0 for the first entry
    /// and 1 for the second. They are compared with GetLegacyAnimationTime and share its units.
    /// </summary>
    public float[] MeleeAttackTriggerTime1 = { 0.25f, 0.5f };
    public float[] MeleeAttackTriggerTime2 = { 0.19148937f, 0.5531915f };

    /// <summary>
    /// Sound cue times: the normal swing plays a left sound, then a right sound; the special swing
    /// plays a rotate sound at each of its two times.
    /// </summary>
    public float[] MeleeAttackSoundTimeNormal = { 0.25f, 0.5f };
    public float[] MeleeAttackSoundTimeRotate = { 0.04255319f, 0.38297874f };

    /// <summary>
    /// Set by GetAttackAnim; true makes Loop use the normal trigger tables, false the special ones.
    /// </summary>
    private bool mLastAnimIsNormalAttack = false;

    protected Animation mAnimation;

    /// <summary>
    /// Clip time seen in the previous Loop frame, so that a trigger fires when it falls between
    /// that time and the current one.
    /// </summary>
    private float mLastAttackAnimationTime = 0;

    /// <summary>
    /// Name of the attack clip last chosen by GetAttackAnim; empty until the first swing is chosen.
    /// </summary>
    private string mCurrentAttackAnimation = string.Empty;

    /// <summary>
    /// Assigned only on high graphics quality; every use checks it first, so on other settings
    /// nothing trail-related happens.
    /// </summary>
    private MeleeWeaponTrail mTrail;

    private List<GameUnit> mTargetList = new List<GameUnit>();

    /// <summary>
    /// Init sets only Radius and Angle on mSkill1 and only HitRadius on mSkill2; their other fields
    /// keep whatever CreatureMeleeAttackSkill provides.
    /// </summary>
    private CreatureMeleeAttackSkill mSkill1 = new CreatureMeleeAttackSkill();
    private CreatureMeleeAttackSkill mSkill2 = new CreatureMeleeAttackSkill();

    public override WeaponType GetWeaponType()
    {
        return WeaponType.Sword;
    }

    public override string GetAnimationSuffix()
    {
        return "LaserSword";
    }

    public override string GetAnimationSuffixAlter()
    {
        return "LaserSword";
    }

    public override void AttackZoom(float deltaTime)
    {
    }

    public override bool IsTypeOfLoopShootingWeapon()
    {
        return false;
    }

    public override EAimType GetIdleAimType()
    {
        return EAimType.NONE;
    }

    public override EAimType GetAttackAimType()
    {
        return EAimType.NONE;
    }

    /// <summary>
    /// Sets up the sword on a display object: animations come from that object and the idle clip
    /// starts. On high quality the first trail found is kept, including inactive children;
    /// otherwise the slash child is hidden.
    /// </summary>
    public override void UIInit(GameObject weaponObj, GameObject weaponObjL)
    {
        base.UIInit(weaponObj, weaponObjL);

        mAnimation = weaponObj.animation;

        PlayIdleAnim();

        if (GameApp.GetInstance().GetUserState().mGraphicQuality.mCapbility == DeviceCaps.Capbility.High)
        {
            MeleeWeaponTrail[] trails = weaponObj.GetComponentsInChildren<MeleeWeaponTrail>(true);
            if (trails.Length > 0)
            {
                mTrail = trails[0];
            }
        }
        else
        {
            Transform helper = weaponObj.transform.Find("W26_slash");

            if (helper != null)
            {
                helper.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Binds the sword to a player. It caches the world and camera, parents the created gun under
    /// the weapon bone at zero offset, hides the gun, and derives both skills from damage and the
    /// radius bonus. Loop and CheckHit read these skills and mAnimation, so Init must run first.
    /// </summary>
    public override void Init(Player player)
    {
        gameWorld = GameApp.GetInstance().GetGameWorld();
        gameCamera = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
        cameraComponent = gameCamera.camera;
        cameraTransform = gameCamera.CameraTransform;

        this.player = player;

        // Melee hits carry no push force.
        hitForce = 0;

        weaponBoneTrans = player.GetTransform().Find(BoneName.Weapon);
        CreateGun();
        gun.transform.parent = weaponBoneTrans;
        gun.transform.localPosition = Vector3.zero;
        gun.transform.localRotation = Quaternion.identity;

        mAnimation = gun.animation;

        GunOff();
        SetWeaponShootSpeed();

        // Example: damage 100 with a radius bonus of 1 gives mSkill1 150 damage and reach 5, and
        // gives mSkill2 180 damage and hit reach 5.
        mSkill1.Damage = (int)(damage * MeleeAttackDamageFactor1);
        mSkill1.Radius = MeleeAttackRadius1 + player.GetSkills().GetSkill(SkillsType.SWORD_RADIUS_INCREASE);
        mSkill1.Angle = 180.0f;

        mSkill2.Damage = (int)(damage * MeleeAttackDamageFactor2);
        mSkill2.HitRadius = MeleeHitRadius2 + player.GetSkills().GetSkill(SkillsType.SWORD_RADIUS_INCREASE);

        // Trail emission starts off here and is turned on only by Attack.
        if (GameApp.GetInstance().GetUserState().mGraphicQuality.mCapbility == DeviceCaps.Capbility.High)
        {
            MeleeWeaponTrail[] trails = gun.GetComponentsInChildren<MeleeWeaponTrail>(true);
            if (trails.Length > 0)
            {
                mTrail = trails[0];
                mTrail.Emit = false;
            }
        }
        else
        {
            Transform helper = gun.transform.Find("W26_slash");
            if (helper != null)
            {
                helper.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows every renderer under the gun, reapplies the shoot speed and returns the weapon model
    /// to idle.
    /// </summary>
    public override void GunOn()
    {
        Renderer[] renderers = gun.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            r.enabled = true;
        }

        SetWeaponShootSpeed();
        PlayIdleAnim();
    }

    public override void GunOff()
    {
        // When no gun object exists, only the renderer pass is skipped; stopping fire, the idle
        // clip and the trail shutdown still run.
        if (gun != null)
        {
            Renderer[] renderers = gun.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                r.enabled = false;
            }
        }

        StopFire();
        PlayIdleAnim();

        if (mTrail)
        {
            mTrail.Emit = false;
        }
    }

    public override void Loop(float deltaTime)
    {
        // Only the local player detects hits here; for any other player this method does nothing.
        if (player.IsLocal() && player.GameUnitType == EGameUnitType.LOCAL_PLAYER)
        {
            if (player.IsPlayingAnimation(mCurrentAttackAnimation))
            {
                float animTime = player.GetLegacyAnimationTime(mCurrentAttackAnimation);
                if (mLastAnimIsNormalAttack)
                {
                    float time;
                    // Window test: a trigger fires when it lies between last frame's clip time and
                    // this frame's. Example: with last 0.2 and now 0.3, the 0.25 trigger runs a
                    // hit and the left sound, but the 0.5 trigger does not.
                    for (int i = 0; i < MeleeAttackTriggerTime1.Length; i++)
                    {
                        time = (float)MeleeAttackTriggerTime1[i];
                        if (mLastAttackAnimationTime <= time && time <= animTime)
                        {
                            this.CheckHit(mSkill1, 0);
                        }
                    }

                    if (mLastAttackAnimationTime <= MeleeAttackSoundTimeNormal[0] && MeleeAttackSoundTimeNormal[0] <= animTime)
                    {
                        AudioManager.GetInstance().PlaySoundAt(AudioName.SWORD_LEFT, player.GetTransform().position);
                    }

                    if (mLastAttackAnimationTime <= MeleeAttackSoundTimeNormal[1] && MeleeAttackSoundTimeNormal[1] <= animTime)
                    {
                        AudioManager.GetInstance().PlaySoundAt(AudioName.SWORD_RIGHT, player.GetTransform().position);
                    }
                }
                else
                {
                    // Because this is an else-if, when a single frame spans both special triggers,
                    // only the first hit (factor 0) is applied in that frame.
                    if (mLastAttackAnimationTime <= MeleeAttackTriggerTime2[0] && MeleeAttackTriggerTime2[0] <= animTime)
                    {
                        this.CheckHit(mSkill2, 0);
                        AudioManager.GetInstance().PlaySoundAt(AudioName.SWORD_SWING, player.GetTransform().position);
                    }
                    else if (mLastAttackAnimationTime <= MeleeAttackTriggerTime2[1] && MeleeAttackTriggerTime2[1] <= animTime)
                    {
                        this.CheckHit(mSkill2, 1);
                        AudioManager.GetInstance().PlaySoundAt(AudioName.SWORD_SWING, player.GetTransform().position);
                    }

                    // Also passes when the previous time is later than the current one, which
                    // happens when the clip has started again, so the early rotate sound still
                    // plays after a restart.
                    if (mLastAttackAnimationTime <= MeleeAttackSoundTimeRotate[0] || mLastAttackAnimationTime > animTime)
                    {
                        if (MeleeAttackSoundTimeRotate[0] <= animTime)
                        {
                            AudioManager.GetInstance().PlaySoundAt(AudioName.SWORD_ROTATE, player.GetTransform().position);
                        }
                    }

                    if (mLastAttackAnimationTime <= MeleeAttackSoundTimeRotate[1] && MeleeAttackSoundTimeRotate[1] <= animTime)
                    {
                        AudioManager.GetInstance().PlaySoundAt(AudioName.SWORD_ROTATE, player.GetTransform().position);
                    }
                }

                // Kept as the start of the next frame's window; it is left unchanged while the
                // attack clip is not playing.
                mLastAttackAnimationTime = animTime;
            }
            else
            {
                // Stops the trail as soon as the attack clip is no longer playing.
                if (mTrail)
                {
                    mTrail.Emit = false;
                }
            }
        }
    }

    /// <summary>
    /// Only records the attack time and restarts the trail; Loop applies damage later at the
    /// trigger times. SendMessage calls any method named Start on the trail's object before
    /// emission is enabled.
    /// </summary>
    public override void Attack(float deltaTime)
    {
        lastAttackTime = Time.time;
        attacked = false;

        if (mTrail)
        {
            mTrail.SendMessage("Start");
            mTrail.Emit = true;
        }
    }

    /// <summary>
    /// Drives the attack animation each frame. When CoolDown allows a new swing, the local player
    /// runs Attack and other players get CreateTrajectory. A fly or run loop then plays with the
    /// chosen attack clip on top of it, or, when standing on the ground, the attack plays on all
    /// layers. Between swings, once the current clip has fully played, control passes back to the
    /// run or idle loop.
    /// </summary>
    public override void UpdateAttackState(float deltaTime)
    {
        bool isFlying = player.GetSkills().GetSkill(SkillsType.FLY) > 0 ? true : false;		// 角色在飞行状态 重写武器动作播放
        InputController input = player.inputController;

        // ClampForever holds the clip on its last frame instead of stopping or looping, so it
        // still counts as playing for the end checks below.
        WrapMode attackMode = WrapMode.ClampForever;

        if (CoolDown())
        {
            if (player.IsLocal())
            {
                player.Attack();
            }
            else
            {
                CreateTrajectory();
            }

            if (input.inputInfo.IsMoving())
            {
                if (isFlying)
                {
                    player.PlayAnimation(AnimationString.GetFlyAniString(input.inputInfo.dir), WrapMode.Loop);
                    player.PlayAnimation(this.GetAttackAnim(isFlying, input.inputInfo.IsMoving()), attackMode);
                }
                else
                {
                    player.PlayAnimation(AnimationString.Stand + "_" + GetAnimationSuffix() + "_" + AnimationString.Run, WrapMode.Loop);
                    player.PlayAnimation(this.GetAttackAnim(isFlying, input.inputInfo.IsMoving()), attackMode);
                }
            }
            else
            {
                if (isFlying)
                {
                    player.PlayAnimation(AnimationString.FlyIdle, WrapMode.Loop);
                    player.PlayAnimation(this.GetAttackAnim(isFlying, input.inputInfo.IsMoving()), attackMode);
                }
                else
                {
                    player.PlayAnimationAllLayers(this.GetAttackAnim(isFlying, input.inputInfo.IsMoving()), attackMode);
                }
            }
        }
        else
        {
            if (input.inputInfo.IsMoving())
            {
                if (isFlying)
                {
                    if (player.IsPlayingAnimation(AnimationString.Fly + "_" + GetAnimationSuffix() + "_" + AnimationString.Attack)
                        || player.IsPlayingAnimation(AnimationString.Fly + "_" + GetAnimationSuffix() + "_" + AnimationString.Attack + "01"))
                    {
                        player.ChangeToIdleState();
                    }
                    else
                    {
                        player.PlayAnimation(AnimationString.GetFlyAniString(input.inputInfo.dir), WrapMode.Loop);
                    }

                    if (player.IsPlayingAnimation(mCurrentAttackAnimation)
                        && player.AnimationPlayed(mCurrentAttackAnimation, 1.0f))
                    {
                        player.PlayAnimation(AnimationString.Fly + "_" + GetAnimationSuffix() + "_" + AnimationString.Run, WrapMode.Loop);
                    }
                }
                else
                {
                    player.PlayAnimation(AnimationString.Stand + "_" + GetAnimationSuffix() + "_" + AnimationString.Run, WrapMode.Loop);
                    if (player.IsPlayingAnimation(mCurrentAttackAnimation)
                        && player.AnimationPlayed(mCurrentAttackAnimation, 1.0f))
                    {
                        player.PlayAnimationAllLayers(AnimationString.Stand + "_" + GetAnimationSuffix() + "_" + AnimationString.Run, WrapMode.Loop);
                    }
                }
            }
            else
            {
                if (isFlying)
                {
                    if (player.IsPlayingAnimation(mCurrentAttackAnimation)
                        && player.AnimationPlayed(mCurrentAttackAnimation, 1.0f))
                    {
                        player.PlayAnimation(AnimationString.FlyIdle, WrapMode.Loop);
                        player.PlayAnimation(AnimationString.Fly + "_" + GetAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                    }
                }
                else
                {
                    if (player.IsPlayingAnimation(mCurrentAttackAnimation)
                        && player.AnimationPlayed(mCurrentAttackAnimation, 1.0f))
                    {
                        player.PlayAnimationAllLayers(AnimationString.Stand + "_" + GetAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                    }
                }
            }
        }

        // When fire is released, the code waits for the attack clip to finish if
        // GetWaitForAttackAnimationStop asks for that, then goes idle with the fly or stand idle
        // loops.
        if (false == input.inputInfo.fire)
        {
            if (GetWaitForAttackAnimationStop()
                && player.AnimationPlayed(mCurrentAttackAnimation, 1.0f))
            {
                player.ChangeToIdleState();

                if (isFlying)
                {
                    player.PlayAnimation(AnimationString.FlyIdle, WrapMode.Loop);
                    player.PlayAnimation(AnimationString.Fly + "_" + GetAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                }
                else
                {
                    player.PlayAnimationAllLayers(AnimationString.Stand + "_" + GetAnimationSuffix() + "_" + AnimationString.Idle, WrapMode.Loop);
                }
            }
        }
    }

    /// <summary>
    /// Clears the swing type at the start of each attack state; GetAttackAnim sets it again when a
    /// swing is chosen.
    /// </summary>
    public override void StartAttackState()
    {
        base.StartAttackState();
        mLastAnimIsNormalAttack = false;
    }

    /// <summary>
    /// Builds the clip name as mode, suffix and type joined by underscores: mode is Fly or Stand,
    /// type is RunAttack or Attack, and 01 is appended for the special variant. Example: standing
    /// still with a roll of 0.1 gives Stand_LaserSword_ plus Attack plus 01 and marks the swing
    /// special, while a roll of 0.5 drops the 01 and marks it normal.
    /// </summary>
    private string GetAttackAnim(bool enableFly, bool isMoving)
    {
        string standModeKey = enableFly ? AnimationString.Fly : AnimationString.Stand;
        string attackTypeKey = isMoving ? AnimationString.RunAttack : AnimationString.Attack;
        if (UnityEngine.Random.value < SpecialSwordAttackChance)
        {
            mCurrentAttackAnimation = standModeKey + "_" + GetAnimationSuffix() + "_" + attackTypeKey + "01";
            mLastAnimIsNormalAttack = false;
        }
        else
        {
            mCurrentAttackAnimation = standModeKey + "_" + GetAnimationSuffix() + "_" + attackTypeKey;
            mLastAnimIsNormalAttack = true;
        }
        return mCurrentAttackAnimation;
    }

    /// <summary>
    /// Applies one swing's damage to everything in range, using positions converted into the
    /// player's local frame, where z points forward. A target is hit if its distance is within
    /// HitRadius in any direction. It is also hit if it is within Radius, in front (z &gt; 0), and
    /// |z/x| is above tan(AngleRad), which describes a forward cone; when x is 0 the ratio is
    /// infinite and the test passes. factor affects only remote players and shields.
    /// </summary>
    private void CheckHit(CreatureMeleeAttackSkill skill, byte factor)
    {
        foreach (Enemy enemy in GameApp.GetInstance().GetGameWorld().GetEnemies().Values)
        {
            if (enemy != null && enemy.InPlayingState())
            {
                Vector3 pos = player.GetTransform().InverseTransformDirection(enemy.GetTransform().position - player.GetPosition());
                // Measured to the collider's surface: an enemy 5 units away with radius 1.5 counts
                // as 3.5, which is inside a reach of 4.
                float distance = pos.magnitude - enemy.GetHitColliderRadius();
                if (distance <= skill.HitRadius ||
                    (distance <= skill.Radius && pos.z > 0 && Mathf.Abs(pos.z / pos.x) > Mathf.Tan(skill.AngleRad)))
                {
                    // Enemies take damage directly on this machine, and the enemy is recorded as
                    // the last hit target.
                    DamageProperty dmp = this.CreateDamageProperty();
                    dmp.damage = skill.Damage;

                    enemy.HitEnemy(player, dmp);

                    ((LocalPlayer)player).SetLastHitTarget(enemy);
                }
            }
        }

        foreach (DestructibleObjectScript dos in GameApp.GetInstance().GetGameWorld().GetDestructibleDic().Values)
        {
            if (null != dos)
            {
                Vector3 pos = player.GetTransform().InverseTransformDirection(dos.transform.position - player.GetPosition());
                // Height is dropped, so destructibles are compared on the horizontal plane with no
                // collider radius subtracted.
                pos.y = 0;
                float distance = pos.magnitude;
                if (distance <= skill.HitRadius ||
                   (distance <= skill.Radius && pos.z > 0 && Mathf.Abs(pos.z / pos.x) > Mathf.Tan(skill.AngleRad)))
                {
                    dos.OnHit(skill.Damage, true);
                    AudioManager.GetInstance().PlaySoundAt(AudioName.SWORD_HIT, dos.transform.position);
                }
            }
        }

        // Player and shield targets are checked only in VS mode; teammates and players not in
        // playing state are skipped.
        if (GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
            foreach (RemotePlayer rp in remotePlayers)
            {
                if (rp != null)
                {
                    if (rp.IsSameTeam(player) || !rp.InPlayingState())
                    {
                        continue;
                    }

                    Vector3 pos = player.GetTransform().InverseTransformDirection(rp.GetTransform().position - player.GetPosition());
                    float distance = pos.magnitude - rp.GetHitColliderRadius();
                    if (distance <= skill.HitRadius ||
                        (distance <= skill.Radius && pos.z > 0 && Mathf.Abs(pos.z / pos.x) > Mathf.Tan(skill.AngleRad)))
                    {
                        DamageProperty dmp = this.CreateDamageProperty();
                        // Angle between the direction behind the target and the direction to the
                        // attacker; under 60 degrees the strike comes from behind and the factor
                        // gains 2. Example: an attacker directly behind gives 0 degrees, turning
                        // factor 0 into 2 and factor 1 into 3.
                        float vec = Vector3.Angle(-rp.GetTransform().forward, player.GetPosition() - rp.GetPosition());
                        if (vec >= 60f)
                        {
                            dmp.damageFactor = factor;
                        }
                        else
                        {
                            dmp.damageFactor = (byte)(factor + 2);
                        }

                        // Remote hits are not applied locally. A PlayerHitPlayerRequest carries
                        // the damage over the network, and only when the target is not inside a
                        // shield that catches it.
                        if (!rp.IsInAnyShields(dmp))
                        {
                            player.HitTargetShowCrossHit(false);
                            PlayerHitPlayerRequest hitRequest = new PlayerHitPlayerRequest(dmp, rp.GetChannelID(), (byte)0);
                            GameApp.GetInstance().GetNetworkManager().SendRequest(hitRequest);

                            if (rp.InPlayingState())
                            {
                                player.GetSkills().PlayerHitTheTargetByDamageType(dmp);
                            }

                            ((LocalPlayer)player).SetLastHitTarget(rp);
                        }
                    }
                }
            }

            List<ShieldScript> shields = gameWorld.GetCurrentShields();
            foreach (ShieldScript ss in shields)
            {
                if (ss != null && ss.shieldStarted)
                {
                    // In team mode, shields owned by teammates are ignored.
                    if (GameApp.GetInstance().GetGameMode().IsTeamMode() && ss.ownedPlayer.IsSameTeam(player))
                    {
                        continue;
                    }
                    Vector3 pos = player.GetTransform().InverseTransformDirection(ss.transform.position - player.GetPosition());
                    // The shield centre is lowered by its radius before measuring, and the radius
                    // is then subtracted, so the distance runs to the shield's surface.
                    pos.y -= ss.shieldRadius; //offset y
                    float distance = pos.magnitude - ss.shieldRadius;
                    if (distance <= skill.HitRadius ||
                        (distance <= skill.Radius && pos.z > 0 && Mathf.Abs(pos.z / pos.x) > Mathf.Tan(skill.AngleRad)))
                    {
                        DamageProperty dmp = this.CreateDamageProperty();
                        dmp.damageFactor = factor;

                        ss.PlayerHitShield(dmp);
                    }
                }
            }
        }
    }

    private string GetAttackAnim()
    {
        if (gunID == 26)
        {
            return "open";
        }
        return string.Empty;
    }

    public override void PlayFireAnim()
    {
        base.PlayFireAnim();
    }

    public override void PlayIdleAnim()
    {
        base.PlayIdleAnim();
    }

    /// <summary>
    /// Plays a weapon-model clip from its start at normal speed, and ignores clips that do not
    /// exist. With ClampForever, a clip already in progress is not restarted, and neither is one
    /// whose time has reached its end; in that second case only its speed is reset to 1.
    /// </summary>
    public virtual void PlayAnimation(string name, WrapMode mode)
    {
        if (mAnimation[name] == null || (mAnimation.IsPlaying(name) && mode == WrapMode.ClampForever && !(this.AnimationPlayed(name, 1f))))
        {
            return;
        }

        mAnimation[name].speed = 1f;

        if (mode == WrapMode.ClampForever && this.AnimationPlayed(name, 1f))
        {
            return;
        }
        mAnimation[name].wrapMode = mode;
        mAnimation[name].normalizedTime = 0.0f;
        mAnimation.Play(name);
    }

    /// <summary>
    /// Follows the same rules as PlayAnimation but runs the clip backwards from its end, with speed
    /// -1 and normalizedTime 1.
    /// </summary>
    public virtual void PlayRevertAnimition(string name, WrapMode mode)
    {
        if (mAnimation[name] == null || (mAnimation.IsPlaying(name) && mode == WrapMode.ClampForever && !(this.AnimationPlayed(name, 1f))))
        {
            return;
        }

        mAnimation[name].speed = -1f;

        if (mode == WrapMode.ClampForever && this.AnimationPlayed(name, 1f))
        {
            return;
        }
        mAnimation[name].wrapMode = mode;
        mAnimation[name].normalizedTime = 1.0f;
        mAnimation.Play(name);
    }

    /// <summary>
    /// Reports whether a clip has covered the given fraction, taking its direction into account.
    /// Example with a 2-second clip and percent 0.5: played forward it is true from time 1 on;
    /// reversed it is true once time drops to 1 or below. With percent 1, a reversed clip counts as
    /// done only at time 0.
    /// </summary>
    public bool AnimationPlayed(string name, float percent)
    {
        if (mAnimation[name] == null)
        {
            return false;
        }

        if (mAnimation[name].speed >= 0)
        {
            if (mAnimation[name].time >= mAnimation[name].clip.length * percent)
            {
                return true;
            }
        }
        else
        {
            if (mAnimation[name].time <= mAnimation[name].clip.length * (1 - percent))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Entering idle stops trail emission when a trail exists.
    /// </summary>
    public override void StartIdleState()
    {
        base.StartIdleState();

        if (mTrail)
        {
            mTrail.Emit = false;
        }
    }
}
