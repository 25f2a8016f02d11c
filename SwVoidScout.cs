/*
 * Gives a guardian a dash active skill. Activating it picks a point a fixed distance along the
 * player's horizontal input, or along their facing, optionally reports that point to the server,
 * and enters DASH_STATE. StartDash, DoDash and EndDash hold the dash's start, per-tick and end
 * steps: navmesh movement, pushing the player toward the point, hiding and revealing the player,
 * and retuning camera smoothing. High-level guardians also damage nearby enemies, and in versus
 * mode nearby opposing remote players, at most once per target per dash. skillTimer holds the
 * cooldown, and dashTimer gates when DoDash starts moving the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 先鋒型的虛空守護者類別
/// </summary>
public class SwVoidScout : SwVoid
{
    /// <summary>
    /// A single static state object shared by every scout; Dash switches into it.
    /// </summary>
    public static SwVoidState DASH_STATE = new SwVoidDashState();
    private float skillCoolDown = 10.0f;

    private float lastActiveSkillTime;

    /// <summary>
    /// skillTimer is loaded from the CD column. StartDash restarts both timers together, and DoDash
    /// moves the player and checks hits only once dashTimer reports ready.
    /// </summary>
    private Timer skillTimer;
    private Timer dashTimer;

    // Dash因為要讓玩家一起往衝鋒目標移動
    public Vector3 chargeTargetPosition;
    private float dashTime = 0.2f;
    //疾衝後相機復位時間
    private float cameraRecoverTime;
    /// <summary>
    /// False while the player is still moving toward the dash point. True during the half-second
    /// camera recovery that follows, before the guardian returns to floating.
    /// </summary>
    private bool waitCameraRecover;

    //疾衝範圍攻擊
    protected int damage;
    protected PlayerDamageType mDamageType;
    /// <summary>
    /// Units already damaged in the current dash. StartDash replaces both lists, so each target can
    /// be hit at most once per dash.
    /// </summary>
    List<Enemy> mDashEnemyList = new List<Enemy>();
    List<RemotePlayer> mDashRemoteplayerList = new List<RemotePlayer>();
    /// <summary>
    /// Read from the VALUE4 column; Dash multiplies this length by a unit direction to place
    /// chargeTargetPosition.
    /// </summary>
    protected float mDashDistance;

    //衝鋒特效VFX
    private GameObject rushVFX;

    /// <summary>
    /// Reads the cooldown and dash distance for this type and level, and creates the rush effect as
    /// a hidden child of the player so it moves with them. Damage values are loaded only when
    /// IsHighLevel is true, which is also the only case where CheckHit runs.
    /// </summary>
    public override void init(GameObject gObject, Player player)
    {
        base.init(gObject, player);

        mType = ESwVoidType.SCOUT;
        skillTimer = new Timer();
        skillTimer.SetTimer(SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.CD), true);

        dashTimer = new Timer();
        dashTimer.SetTimer(SwVoidParameter.READY_DASH_TIME, false);

        mDashDistance = SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE4);

        //衝鋒特效VFX
        var tempRushVFX = UnityEngine.Resources.Load(EffectName.VD5_RUSH);
        // The effect is spawned 1.2 units above and 0.3 units behind the player, in the player's
        // rotation.
        rushVFX = UnityEngine.Object.Instantiate(tempRushVFX, this.mPlayer.GetTransform().position + Vector3.up * 1.2f + Vector3.back * 0.3f, this.mPlayer.GetTransform().rotation) as GameObject;
        rushVFX.transform.parent = this.mPlayer.GetTransform();
        rushVFX.SetActive(false);

        if (IsHighLevel() == true)
        {
            HighLevelInit();
        }
    }

    public void Dash()
    {
        // Only the horizontal part of the input is used. Input (3, 0, 4) normalizes to (0.6, 0,
        // 0.8); with mDashDistance 10, the target lies 6 units along x and 8 along z.
        Vector3 temp = new Vector3(mPlayer.inputController.inputInfo.moveDirection.x, 0.0f, mPlayer.inputController.inputInfo.moveDirection.z);
        Vector3 tempPosition = temp.normalized;

        //水平方向不移動則往角色正前方移動
        if (!mPlayer.inputController.inputInfo.IsMoving())
        {
            // With no movement input, the player's forward is used with y zeroed so the dash stays
            // level. This vector is not renormalized, so a tilted forward gives a slightly shorter
            // dash.
            tempPosition = mPlayer.GetTransform().forward;
            tempPosition.y = 0.0f;
        }

        this.chargeTargetPosition = this.mPlayerTransform.position + tempPosition * mDashDistance;

        //送 dash request
        if (GameApp.GetInstance().GetGameMode().IsSingle() == false && isLocal == true)
        {
            // Only the local instance in a non-single game sends the request, carrying the
            // computed target point.
            SwVoidStateRequest request = new SwVoidStateRequest(ESwVoidStateID.SCOUT_DASH, 0, 0, chargeTargetPosition);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);

        }

        SetState(DASH_STATE);
    }

    public void StartDash()
    {
        // The navmesh goal is raised 1.2 units, the same height offset the effects use.
        StartNavMesh(this.chargeTargetPosition + Vector3.up * 1.2f, SwVoidParameter.VOID_DASH_SPEED);

        skillTimer.Do();
        dashTimer.Do();

        // The dash start time that DoDash compares against MAX_PLAYER_DASH_TIME.
        lastActiveSkillTime = Time.time;

        if (isLocal == true)
        {
            // For the local player, camera smoothing is tied to the player's speed during the
            // dash. DoDash, EndDash and Destroy put it back to 100.
            this.gameWorld.GetCamera().smoothSpeed = this.mPlayer.Speed;
        }

        PlayAnimation(AnimationString.SWVOID_ATTACK, WrapMode.Once);

        rushVFX.SetActive(true);

        GameObject tempFlash = this.gameWorld.GetEffectPool(EffectPoolType.VD5_FLASH).CreateObject(this.mPlayer.GetTransform().position + Vector3.up * 1.2f, this.mPlayer.GetTransform().forward, this.mPlayer.GetTransform().rotation);
        tempFlash.transform.localScale = Vector3.one;

        // Hides the player for the dash; DoDash calls PlayerAppear when the movement phase ends.
        this.mPlayer.PlayerInvisible();


        AudioManager.GetInstance().PlaySoundAt(AudioName.VOID5_SCOUT, this.entityTransform.position);

        waitCameraRecover = false;


        // New lists start each dash with no targets recorded as hit.
        mDashEnemyList = new List<Enemy>();
        mDashRemoteplayerList = new List<RemotePlayer>();

    }

    /// <summary>
    /// Called repeatedly during the dash. In the first phase it moves the player toward the dash
    /// point until the player is within 0.5 units or the time limit passes. In the second phase it
    /// floats the guardian, ramps camera smoothing, and after 0.5 seconds switches to
    /// FLOATING_STATE.
    /// </summary>
    public void DoDash()
    {
        if (waitCameraRecover == false)
        {
            Vector3 toTarget = this.chargeTargetPosition - this.mPlayerTransform.position;
            //shortDash timer
            if (dashTimer.Ready() == true)
            {
                if (IsHighLevel() == true)
                {
                    CheckHit();
                }

                if (this.mPlayer.IsLocal() == true)
                {
                    // Velocity is proportional to the remaining offset, so the player slows down
                    // as they close in. With 4 units left, the speed is 4 times
                    // PLAYER_DASH_SPEED_RATE. Only the local player gets gravity applied.
                    this.mPlayer.SimpleMoveWithGravity(toTarget * SwVoidParameter.PLAYER_DASH_SPEED_RATE, SwVoidParameter.VOID_DASH_GRAVITY); //火箭兵要重力, 不然會飛起來
                }
                else
                {
                    this.mPlayer.SimpleMove(toTarget * SwVoidParameter.PLAYER_DASH_SPEED_RATE);
                }
            }

            // The time cap ends the dash even if the point is never reached. The 0.5 unit
            // threshold ends it once the player is close enough.
            if (Time.time - this.lastActiveSkillTime > SwVoidParameter.MAX_PLAYER_DASH_TIME || toTarget.magnitude < 0.5f)
            {
                GameObject tempFlash = this.gameWorld.GetEffectPool(EffectPoolType.VD5_FLASH).CreateObject(this.mPlayer.GetPosition() + Vector3.up * 1.2f, this.mPlayer.GetTransform().forward, this.mPlayer.GetTransform().rotation);
                tempFlash.transform.localScale = Vector3.one;

                //現身
                this.mPlayer.PlayerAppear();
                waitCameraRecover = true;
                cameraRecoverTime = Time.time;
            }
        }
        else
        {
            DoIdleFloating(Time.deltaTime);
            if (isLocal == true)
            {
                // Smoothing grows by 90 per second, adding about 45 over the 0.5 second recovery
                // before it is set to 100.
                this.gameWorld.GetCamera().smoothSpeed += Time.deltaTime * 90;
            }
            if (Time.time - cameraRecoverTime > 0.5f)
            {
                if (isLocal == true)
                {
                    this.gameWorld.GetCamera().smoothSpeed = 100.0f;
                }
                SetState(SwVoid.FLOATING_STATE);
            }
        }
    }

    /// <summary>
    /// Restores camera smoothing for the local player, hides the rush effect and stops navmesh
    /// movement.
    /// </summary>
    public void EndDash()
    {
        if (isLocal == true)
        {
            this.gameWorld.GetCamera().smoothSpeed = 100.0f;
        }
        rushVFX.SetActive(false);
        StopNavMesh();
    }

    public override bool IsCoolDown()
    {
        // The skill is ready only when both the base cooldown check and skillTimer agree.
        return base.IsCoolDown() && this.skillTimer.Ready();
    }

    public Timer GetTimer()
    {
        return skillTimer;
    }

    public override void InitSkillButton(StateSkill stateSkill)
    {
        stateSkill.gameObject.SetActive(true);
        stateSkill.SetSwVoid(this);
        stateSkill.SetSkillType(StateSkill.EStateSkillType.SW_VOID);
        // Index 0 maps to skillTimer and any other index maps to dashTimer, so the effect time
        // shown on the button is the dash ready time.
        stateSkill.SetCoolDownTime(GetTimer(0).GetInterval());
        stateSkill.SetEffectTime(GetTimer(1).GetInterval());
    }

    public override void Destroy()
    {
        // Camera smoothing is only reset here if the guardian is destroyed mid-dash, when DoDash
        // and EndDash would not otherwise restore it.
        if (mState == DASH_STATE && isLocal == true && gameWorld != null)
        {
            this.gameWorld.GetCamera().smoothSpeed = 100.0f;
        }

        base.Destroy();

        if (rushVFX != null)
        {
            UnityEngine.Object.Destroy(rushVFX);
        }
    }

    public override void ActiveSkill()
    {
        // The base activation runs before Dash.
        base.ActiveSkill();
        this.Dash();
        //紀錄
        if (isLocal == true && mPlayer != null)
        {
            mPlayer.GetSkills().SetLastActiveSkill(ESwVoidStateID.SCOUT_DASH);
        }

    }

    /// <summary>
    /// Any id other than 0 returns dashTimer.
    /// </summary>
    public override Timer GetTimer(int id)
    {
        if (id == 0)
        {
            return this.skillTimer;
        }
        else
        {
            return this.dashTimer;
        }

    }

    public override void HighLevelInit()
    {
        // Damage is VALUE2 plus the current DPS times VALUE3, truncated. For example, 100 + 250 ×
        // 0.4 gives 200. It is fixed when HighLevelInit runs, so later DPS changes do not affect
        // it.
        damage = SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE2);
        damage += (int)(mPlayer.GetCurrentDps() * SwVoidDataManager.GetSwVoidParameterFloat(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE3));
        mDamageType = (PlayerDamageType)SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE1);
    }

    void CheckHit()
    {
        // Only the local instance checks for hits and applies damage.
        if (isLocal == true)
        {
            foreach (Enemy tempEnemy in GameApp.GetInstance().GetGameWorld().GetEnemies().Values)
            {
                if (tempEnemy != null && tempEnemy.InPlayingState() == true && mDashEnemyList.Contains(tempEnemy) == false)
                {
                    Vector3 diff = tempEnemy.GetTransform().position - this.mPlayer.GetPosition();
                    // The radius is measured from the player's position, not from the guardian's.
                    if (diff.magnitude <= SwVoidParameter.DASH_ATTACK_RADIUS)
                    {
                        mDashEnemyList.Add(tempEnemy);

                        DamageProperty dp = CreateDamageProperty();
                        tempEnemy.HitEnemy(mPlayer, dp);
                    }

                }
            }

            if (GameApp.GetInstance().GetGameMode().IsVSMode() == true)
            {
                List<RemotePlayer> list = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
                foreach (RemotePlayer tempPlayer in list)
                {
                    if (tempPlayer != null && mDashRemoteplayerList.Contains(tempPlayer) == false)
                    {
                        // Teammates and remote players who are not in a playing state are skipped
                        // without being recorded.
                        if (tempPlayer.IsSameTeam(this.mPlayer) == true || tempPlayer.InPlayingState() == false)
                        {
                            continue;
                        }

                        Vector3 diff = tempPlayer.GetTransform().position - this.mPlayer.GetPosition();
                        if (diff.magnitude <= SwVoidParameter.DASH_ATTACK_RADIUS)
                        {
                            mDashRemoteplayerList.Add(tempPlayer);

                            DamageProperty dp = CreateDamageProperty();
                            this.mPlayer.HitTargetShowCrossHit(true);

                            // Damage to a remote player goes out as a network request; locally
                            // only the hit marker and the skills-side hit handling run.
                            PlayerHitPlayerRequest request = new PlayerHitPlayerRequest(dp, tempPlayer.GetChannelID(), (byte)0);
                            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                            this.mPlayer.GetSkills().PlayerHitTheTargetByDamageType(dp);
                        }
                    }
                }
            }
        }

    }

    DamageProperty CreateDamageProperty()
    {
        DamageProperty dp = new DamageProperty(this, damage);
        dp.criticalAttack = false;
        dp.isLocal = isLocal;
        dp.wType = WeaponType.NoGun;
        dp.damageType = this.mDamageType;
        dp.buff += mPlayer.GetSkills().GetSkill(SkillsType.ALL_DAMAGE);

        if (dp.damageType != PlayerDamageType.NORMAL)
        {
            // Maps each non-normal damage type onto consecutive SkillsType values starting at
            // FIRE: type 1 becomes FIRE, type 2 becomes FIRE + 1. This relies on the two enums
            // keeping matching order.
            SkillsType skillType = (SkillsType)((int)dp.damageType - 1 + (int)SkillsType.FIRE);
            dp.buff += mPlayer.GetSkills().GetSkill(skillType);
        }

        dp.mAttackerType = AttackerType.SW_VOID;
        dp.isActiveSkill = true;
        return dp;
    }

    public override string GetCenter()
    {
        return SwVoidParameter.ScoutCenterBone;
    }
}
