/*
 * Gives a guardian an automatic ranged attack. While idle floating, the local instance calls
 * TryToAttack, which picks a target through FindNewTarget, enters ATTACK_STATE and, in
 * multiplayer, reports the target. Each tick, DoAttack then aims at the target, stretches a
 * trajectory effect to it and fires a ray bullet every mAttackAnimationTime seconds. This
 * continues until totalAttackTime has passed since the round began or the target is lost.
 * isFirstRoundAttack, lastAttackStartTime and lastAttackEndTime separate a new round from a target
 * change inside the current round.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 狙擊手型的虛空守護者類別
/// </summary>
public class SwVoidSoldier : SwVoid
{
    /// <summary>
    /// True when the next TryToAttack starts a new round, and false when it only changes target
    /// within the current round; DoIdleFloating sets it.
    /// </summary>
    public bool isFirstRoundAttack = true;
    public static SwVoidState ATTACK_STATE = new SwVoidAttackState();

    // 索敵範圍相關參數
    protected float attackRange;
    protected float attackAngle;

    //玩家攻擊時的索敵範圍與視野
    protected float checkRangeForward;
    protected float checkAngleForward;

    //攻擊時間相關變數
    protected float totalAttackTime; //單次攻擊時間 (不論換目標)
    protected float mAttackAnimationTime; //發射子彈的時間interval (毎發)
    protected float tempAnimationTime; // 暫存interval的時間
    /// <summary>
    /// Minimum gap after an attack ends before the guardian may switch to a new target inside the
    /// same round.
    /// </summary>
    protected float changeTargetTime;

    //玩家攻擊後 會鎖目標的時間
    protected float playerMaxHitLastTime;

    //區間內不主動搜索目標(第一波之後的interval時間)
    protected float attackInterval;

    //目前時間 - 單次攻擊結束時間       > interval 才攻擊下一回
    protected float lastAttackEndTime;
    //目前時間 - 單次攻擊開始時間       > totalAttackTime 因為單次 cd 才換下次

    protected float lastAttackStartTime;
    private GameObject gunFireObj;    //開槍特效
    private GameObject fireLineObj; //開槍時指示目標的線性
    protected Transform gunfire; //火槍動畫控制

    protected Vector3 attackPosition; //實際攻擊位置(手槍控制)

    protected PlayerDamageType mDamageType;
    protected int mDamage;
    /// <summary>
    /// Multiplier applied to the player's current DPS; the result is added to the base damage in
    /// init.
    /// </summary>
    protected float mDamageFactor;

    public override void init(GameObject gObject, Player player)
    {
        base.init(gObject, player);
        mType = ESwVoidType.SOLDIER;
        LoadAttackInfo();

        // The guardian's own transform; both effects are parented to it so they follow its
        // position and aim.
        gunfire = GetTransform();
        var tempGunFireObj = UnityEngine.Resources.Load(EffectName.VD1_SPARK);
        this.gunFireObj = (GameObject)UnityEngine.Object.Instantiate(tempGunFireObj, gunfire.position, Quaternion.identity);
        this.gunFireObj.transform.parent = gunfire;
        var tempFireLineObj = UnityEngine.Resources.Load(EffectName.VD1_TRAJECTORY);
        this.fireLineObj = (GameObject)UnityEngine.Object.Instantiate(tempFireLineObj, gunfire.position, Quaternion.identity);
        this.fireLineObj.transform.parent = gunfire;

        //attack info
        mDamageType = (PlayerDamageType)SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE1);
        mDamage = SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE2);
        mDamageFactor = SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE3);
        // For example, base 50 plus DPS 300 × 0.5 gives 200. The value is fixed at init time.
        mDamage += (int)(mPlayer.GetCurrentDps() * mDamageFactor);

        mAttackAnimationTime = SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE4);
        // Both effects stay hidden until DoAttack has a target.
        StopFire();
    }

    void LoadAttackInfo()
    {
        attackRange = SwVoidParameter.ATTACK_RANGE;
        attackAngle = SwVoidParameter.ATTACK_ANGLE;
        checkRangeForward = SwVoidParameter.CHECK_RANGE_WHEN_PLAYER_ATTACK;
        checkAngleForward = SwVoidParameter.CHECK_ANGLE_WHEN_PLAYER_ATTACK;
        attackInterval = SwVoidParameter.ATTACK_INTERVAL;
        changeTargetTime = SwVoidParameter.CHANGE_TARGET_INTERVAL;
        totalAttackTime = SwVoidParameter.TOTAL_ATTACK_TIME;

        playerMaxHitLastTime = SwVoidParameter.PLAYER_HAS_HIT_TARGET_MAX_TIME;
    }

    /// <summary>
    /// The end time recorded here is what DoIdleFloating measures changeTargetTime and
    /// attackInterval against.
    /// </summary>
    public void EndAttack()
    {
        lastAttackEndTime = Time.time;
        StopFire();
        isDash = false;
    }

    /// <summary>
    /// 範圍跟視野需要在>攻擊次數，但是這個函數在每個slot的end都會被呼叫到，才會重新索敵，所以不會有主動切換行為
    /// 攻擊速度跟索敵都需要立刻切換
    /// </summary>
    public virtual void TryToAttack()
    {
        // In versus mode the candidates are remote players, otherwise enemies; with an empty list,
        // no search is made.
        if (GameApp.GetInstance().GetGameMode().IsVSMode() == true)
        {
            if (this.gameWorld.GetRemotePlayers().Count == 0)
            {
                return;
            }
        }
        else
        {
            if (this.gameWorld.GetEnemies().Count == 0)
            {
                return;
            }
        }


        this.FindNewTarget();
        if (this.attackTarget != null)
        {
            SetState(SwVoidSoldier.ATTACK_STATE);

            //只有玩家回送
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() == true)
            {
                // The request type tells the server whether this is a new round or a target
                // change.
                ESwVoidStateID id = isFirstRoundAttack == true ? ESwVoidStateID.SOLDIER_ATTACK : ESwVoidStateID.SOLDIER_CHANGE_TARGET;

                if (attackTarget.GameUnitType == EGameUnitType.REMOTE_PLAYER)
                {
                    // A remote player's channel id goes in the third argument and an enemy id in
                    // the second; the unused slot is 0.
                    SwVoidStateRequest request = new SwVoidStateRequest(id, 0, (this.attackTarget as RemotePlayer).GetChannelID(), Vector3.zero);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
                else if (attackTarget.GameUnitType == EGameUnitType.ENEMY)
                {
                    SwVoidStateRequest request = new SwVoidStateRequest(id, (this.attackTarget as Enemy).EnemyID, 0, Vector3.zero);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
            }
        }
    }

    /// <summary>
    /// Searches only when there is no target or the current one is not playing. It first searches
    /// the general attackRange, then, if nothing usable is found, a forward cone of
    /// checkRangeForward and checkAngleForward. Both use a ray from 1.6 units above the guardian.
    /// Any result is then dropped if it cannot be hit by the ray, is not playing, or if the player
    /// is not playing or has not hit a target within playerMaxHitLastTime. With no target left, the
    /// guardian returns to floating.
    /// </summary>
    public virtual void FindNewTarget()
    {
        // New enemy in detect range
        // If not exist old target. FindEnemyTarget in general range.

        if (this.attackTarget == null || this.attackTarget.InPlayingState() == false)
        {
            bool isCheckingPlayerAttack = false;
            this.attackTarget = GameWorld.FindEnemyTarget(this.mPlayer, false, this.attackRange);
            // At this point isCheckingPlayerAttack is still false, so the visibility ray uses
            // attackRange.
            if (this.attackTarget == null || (this.attackTarget != null && (!this.attackTarget.InPlayingState() || !this.attackTarget.UnitCanBeHitByRay((this.entityTransform.position + new Vector3(0f, 1.6f, 0f)), !isCheckingPlayerAttack ? this.attackRange : this.checkRangeForward))))//攻擊者和targetray
            {
                this.attackTarget = GameWorld.FindEnemyTarget(this.mPlayer, true, this.checkRangeForward, this.checkAngleForward);
                isCheckingPlayerAttack = true;
            }
            // The player-activity test is ORed in on its own, so a stale LastHitTargetTime or a
            // non-playing player clears even a visible, valid target.
            if (this.attackTarget != null && (!this.attackTarget.UnitCanBeHitByRay((this.entityTransform.position + new Vector3(0f, 1.6f, 0f)), !isCheckingPlayerAttack ? this.attackRange : this.checkRangeForward) || !this.attackTarget.InPlayingState()) || (Time.time - this.mPlayer.LastHitTargetTime >= this.playerMaxHitLastTime || !this.mPlayer.InPlayingState()))
            {
                this.attackTarget = null;
            }

            if (this.attackTarget == null)
            {
                SetState(SwVoid.FLOATING_STATE);
            }
        }
    }

    /// <summary>
    /// The start time is recorded only on a first round, so target changes share the same
    /// totalAttackTime window. Without a live target, the state falls back to floating and the
    /// looped sound stops.
    /// </summary>
    public void StartAttack()
    {
        PlayAnimation(AnimationString.SWVOID_ATTACK, WrapMode.ClampForever);

        if (this.isFirstRoundAttack)
        {
            this.lastAttackStartTime = Time.time;
        }

        //=================== 音效處理 =======================
        if (this.attackTarget != null && this.attackTarget.InPlayingState() == true)
        {
            AudioManager.GetInstance().PlaySoundSingleLoop(AudioName.VOID3_ATTACK, entityObject, entityTransform);
        }
        else
        {
            SetState(SwVoid.FLOATING_STATE);
            this.attackTarget = null;
            AudioManager.GetInstance().StopSound(AudioName.VOID3_ATTACK, entityObject);

        }

        // isDash stays true while attacking; EndAttack resets it.
        isDash = true;
    }

    public void DoAttack(float deltaTime)
    {
        Floating();


        // For example, with totalAttackTime 3 and a round started at time 10, the round ends at 13
        // whatever the current target is.
        if (Time.time - this.lastAttackStartTime >= totalAttackTime || this.mPlayer.InPlayingState() == false)
        {
            SetState(SwVoid.FLOATING_STATE);
            this.attackTarget = null;

            AudioManager.GetInstance().StopSound(AudioName.VOID3_ATTACK, entityObject);
            return;
        }

        if (attackTarget != null && this.attackTarget.InPlayingState())
        {
            // If the target is gone, attackPosition keeps its last value.
            attackPosition = this.attackTarget.GetTransform().position + new Vector3(0, 1.6f, 0);
        }

        Vector3 diff;
        // Without mPlayerSwVoidTransform, the full 3D distance from the guardian is used. With it,
        // only the horizontal distance from that transform is used.
        if (this.mPlayerSwVoidTransform == null)
        {
            diff = GetTransform().position - attackPosition;
        }
        else
        {
            diff = mPlayerSwVoidTransform.position - attackPosition;
            diff.y = 0;
        }

        // Beyond 10 units the guardian navigates toward the aim point, but only while it is within
        // DISTANCE_FAR of that transform.
        if (diff.magnitude > 10f && mPlayerSwVoidTransform != null)
        {
            Vector3 playerDistance = mPlayerSwVoidTransform.position - GetTransform().position;

            if (playerDistance.magnitude < DISTANCE_FAR)
            {
                StartNavMesh(this.attackPosition, this.Speed);
            }
        }

        if (attackTarget != null)
        {
            entityTransform.LookAt(attackPosition);
            if (gunFireObj != null && fireLineObj != null)
            {
                gunFireObj.SetActive(true);
                fireLineObj.SetActive(true);
            }
        }

        if (fireLineObj.activeSelf == true)
        {
            float len = (attackPosition - GetTransform().position).magnitude;
            // The trajectory is stretched along z by distance divided by 5.4; a target 10.8 units
            // away gives a scale of 2.
            fireLineObj.transform.localScale = new Vector3(1.0f, 1.0f, len / 5.4f);

        }
        // Time accumulates until a shot is due. At 60 frames per second and an interval of 0.5,
        // that is about every 30 frames; the overshoot is dropped when the counter resets to 0.
        tempAnimationTime += deltaTime;
        if (tempAnimationTime >= mAttackAnimationTime)
        {
            if (this.attackTarget != null && this.attackTarget.InPlayingState())
            {
                // Only the local instance fires bullets; other instances keep the timing and
                // visuals.
                if (isLocal == true)
                {
                    Attack();
                }

                tempAnimationTime = 0;
            }
            else
            {
                SetState(SwVoid.FLOATING_STATE);
                this.attackTarget = null;

                AudioManager.GetInstance().StopSound(AudioName.VOID3_ATTACK, entityObject);
                return;
            }
        }
    }

    /// <summary>
    /// Fires a single ray from the guardian toward attackPosition. The damage hitpoint is set 80
    /// units along that direction, and the detection range is 1000.
    /// </summary>
    public virtual void Attack()//狙擊兵是直接造成真傷
    {
        Ray ray = new Ray();

        Vector3 forward = attackPosition - GetTransform().position;
        Vector3 direction = forward.normalized;
        ray = new Ray(GetTransform().position, direction);

        List<Ray> rays = new List<Ray>();


        rays.Add(ray);

        RaycastHit hit = new RaycastHit();
        hit.point = GetTransform().position + (attackPosition - GetTransform().position).normalized * 80f;

        Vector3 fireDir = (attackPosition - this.gunfire.position).normalized;

        BulletRay bullet = BulletScript.CreateBullet(BulletType.Ray, this) as BulletRay;
        float range = 1000.0f;

        if (bullet != null)
        {
            DamageProperty dp = new DamageProperty(this, mDamage);
                
            dp.hitForce = ray.direction * 2f;
            dp.criticalAttack = false;
            dp.hitpoint = hit.point;
            dp.isLocal = true;
            dp.mAttackerType = AttackerType.SW_VOID;
            dp.wType = WeaponType.NoGun;
            dp.damageType = this.mDamageType;

            dp.buff += mPlayer.GetSkills().GetSkill(SkillsType.ALL_DAMAGE);
            if (dp.damageType != PlayerDamageType.NORMAL)
            {
                // Uses the same damage-type-to-skill mapping from FIRE onward, so the two enums
                // must keep matching order.
                SkillsType skillType = (SkillsType)((int)dp.damageType - 1 + (int)SkillsType.FIRE);
                dp.buff += mPlayer.GetSkills().GetSkill(skillType);
            }

            bullet.ShootDetect(dp, rays, 10, null, range, 0f, 1f, IsHighLevel());
        }
    }

    private void StopFire()
    {
        if (gunFireObj != null && fireLineObj != null)
        {
            gunFireObj.SetActive(false);
            fireLineObj.SetActive(false);
        }
    }

    /// <summary>
    /// A target change is tried while the current round's totalAttackTime window is still open and
    /// changeTargetTime has passed since the last attack ended. Otherwise a new round starts once
    /// attackInterval has passed. For example, with total 3, change 0.2 and interval 2, a round
    /// starting at 10 and ending at 11 retries a target at 11.2. After 13, a new round starts.
    /// </summary>
    public override void DoIdleFloating(float deltaTime)
    {
        base.DoIdleFloating(deltaTime);

        //-> 依自己的索敵規則改變isFirstRoundAttack然後依動畫時間決定

        if (isLocal == true && (UnityEngine.Time.time - lastAttackStartTime <= this.totalAttackTime) && (UnityEngine.Time.time - lastAttackEndTime >= changeTargetTime))
        {
            this.isFirstRoundAttack = false;
            this.TryToAttack();
            return;
        }

        if (isLocal == true && (UnityEngine.Time.time - lastAttackEndTime >= this.attackInterval))
        {
            this.isFirstRoundAttack = true;
            this.TryToAttack();
            return;
        }
    }

    /// <summary>
    /// The effects are hidden before base cleanup runs.
    /// </summary>
    public override void Destroy()
    {
        StopFire();
        base.Destroy();
    }

    public override string GetCenter()
    {
        return SwVoidParameter.SoldierCenterBone;
    }
}
