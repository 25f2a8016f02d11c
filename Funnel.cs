/*
 * Drives a flying unit spawned for the CrimsonQueen, in one of two roles. As an assist funnel it
 * plays a spawn animation, then on each Update follows a transform, faces the queen's target, and
 * can fire small lasers or a downward laser. As a tracking RPG it is skipped by Update, and a
 * static counter keeps one looping rocket sound playing while any are alive. Animation is
 * requested by writing an index into the Animator's AnimState integer, and UpdateCurrentAnimTime
 * tracks that state's progress, so SetObject must run before PlayAnim. Damage is applied through
 * OnHit, or in multiplayer through a request whose answer arrives in OnHitResponse.
 */
using UnityEngine;

public class Funnel : GameUnit
{
    /// <summary>
    /// Lifecycle: None before init, Animation while the spawn clip plays, Active afterwards, Dead
    /// once OnDead runs; InPlayingState counts only Animation and Active.
    /// </summary>
    public enum EState
    {
        None = 0,
        Animation,
        Active,
        Dead,
    }

    /// <summary>
    /// Gates Update; cleared by SetActive(false), by OnDead and by InitTrackingRPG.
    /// </summary>
    public bool Enable;
    /// <summary>
    /// Target of MoveToSpawnPosition; SpawnFinishRotation is restored by PlayBackAnimation.
    /// </summary>
    public Vector3 SpawnFinishPosition;
    public Vector3 SpawnFinishRotation;
    /// <summary>
    /// Chooses the spawn clip (0 plays index 4, any other value index 3), names tracking RPG
    /// objects and identifies this unit in FunnelRequest.
    /// </summary>
    public byte ID;
    public float DeathTime;
    public EState State = EState.None;

    private bool mIsAssistFunnel;
    private Transform mFollowTransform;
    private CrimsonQueen mQueen;
    private GameObject mLaser;
    /// <summary>
    /// Previous frame's CurrentAnimTime; CurrentTotalAnimTime keeps the unwrapped normalized time,
    /// or 0 when the requested state is not playing.
    /// </summary>
    private float LastAnimTime;
    private float CurrentTotalAnimTime;


    /// <summary>
    /// Takes the first Animator found among the children, inactive ones included; if there is none,
    /// mAnimator stays null, UpdateCurrentAnimTime does nothing and PlayAnim throws.
    /// </summary>
    public override void SetObject(GameObject obj)
    {
        base.SetObject(obj);

        if (obj.GetComponentsInChildren<Animator>(true).Length != 0)
        {
            mAnimator = obj.GetComponentsInChildren<Animator>(true)[0];
        }
    }

    /// <summary>
    /// Position in this array is the integer written to AnimState, so a PlayAnim index outside 0..5
    /// makes UpdateCurrentAnimTime index out of range.
    /// </summary>
    static string[] mAnimNames = new string[]
    {
        "Base.attack",//from idle
        "Base.idle",//from back || attack
        "Base.back",//from idle || attack
        "Base.attack02",
        "Base.attack03",
        "Base.down",//death
    };

    /// <summary>
    /// Stores the follow transform and queen, which Respawn and Update rely on, places the unit one
    /// unit above the queen and enters Animation; Update moves it to Active once the clip finishes.
    /// </summary>
    public void InitAssistFunnel(Transform followTransform, CrimsonQueen queen)
    {
        mFollowTransform = followTransform;
        mIsAssistFunnel = true;
        Enable = true;
        entityObject.SetActive(true);
        mQueen = queen;
        entityTransform.position = mQueen.GetPosition() + Vector3.up;
        entityTransform.rotation = mFollowTransform.rotation;
        // Heroic difficulty uses the _HERO HP value, every other mode the normal one.
        Hp = GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() != EDifficultMode.HEROIC ? CrimsonQueenParameter.ASSIST_FUNNEL_HP : CrimsonQueenParameter.ASSIST_FUNNEL_HP_HERO;
        collider.enabled = true;
        State = EState.Animation;

        if (ID == 0)
            PlayAnim(4);
        else
            PlayAnim(3);
    }

    /// <summary>
    /// Shared by all instances: the post-increment compares the old value, so the loop sound starts
    /// only on the 0 to 1 step, and OnDead stops it on the step back to 0.
    /// </summary>
    public static int mTrackingRPGNum = 0;

    /// <summary>
    /// Death is reported by the CrimsonQueenTrackingRPG component through its onDead callback, so
    /// the object must carry that component or this throws.
    /// </summary>
    public void InitTrackingRPG()
    {
        State = EState.Active;
        Hp = GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() != EDifficultMode.HEROIC ? CrimsonQueenParameter.TRACKING_RPG_HP : CrimsonQueenParameter.TRACKING_RPG_HP_HERO;
        Enable = false;
        entityObject.name = "TrackingRPG_" + ID;

        if (mTrackingRPGNum++ == 0)
        {
            AudioManager.GetInstance().PlaySoundSingleLoop(AudioName.CRIMSONQUEEN_ROCKET);
        }

        CrimsonQueenTrackingRPG script = entityObject.GetComponent<CrimsonQueenTrackingRPG>();
        script.onDead = OnDead;
    }

    /// <summary>
    /// Repeats InitAssistFunnel without touching the collider or the stored references, so
    /// InitAssistFunnel must have run first.
    /// </summary>
    public void Respawn()
    {
        Enable = true;
        entityObject.SetActive(true);
        entityTransform.position = mQueen.GetPosition() + Vector3.up;
        entityTransform.rotation = mFollowTransform.rotation;
        Hp = GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() != EDifficultMode.HEROIC ? CrimsonQueenParameter.ASSIST_FUNNEL_HP : CrimsonQueenParameter.ASSIST_FUNNEL_HP_HERO;
        State = EState.Animation;

        if (ID == 0)
            PlayAnim(4);
        else
            PlayAnim(3);
    }

    public void SetActive(bool active)
    {
        entityObject.SetActive(active);
        Enable = active;
    }


    /// <summary>
    /// Animation time is refreshed before the assist logic, so the state check sees this frame's
    /// progress.
    /// </summary>
    public void Update()
    {
        if (!Enable)
        {
            return;
        }

        UpdateCurrentAnimTime();

        if (mIsAssistFunnel)
        {
            UpdateAssistFunnel();
        }
    }

    void UpdateAssistFunnel()
    {
        if (State == EState.Animation)
        {
            // PlayAnim sets the time to -1, so this waits until the requested state is reported
            // and, for a non-looping clip, has reached its end.
            if (CurrentAnimTime >= 1)
            {
                State = EState.Active;
                PlayIdleAnimation();
            }
        }
        else if (State == EState.Active)
        {
            //check if far from player , move to player's position              
            float distance = Vector3.Distance(entityTransform.position, mFollowTransform.position);
            // Lerp clamps the ratio to 0..1, so at or beyond the maximum distance the second speed
            // is used, and at half of it the average of both.
            float speedPercent = distance / CrimsonQueenParameter.ASSIST_FUNNEL_MOVE_MAX_DISTANCE;
            float speed = Mathf.Lerp(CrimsonQueenParameter.ASSIST_FUNNEL_MOVE_SPEED[0], CrimsonQueenParameter.ASSIST_FUNNEL_MOVE_SPEED[1], speedPercent);
            // MoveTowards never passes the follow position, so the funnel settles on it instead of
            // oscillating.
            Vector3 newPosition = Vector3.MoveTowards(entityTransform.position, mFollowTransform.position, speed * Time.deltaTime);
            entityTransform.position = newPosition;

            //aim target
            if (mQueen.GetTarget() != null)
            {
                entityTransform.LookAt(mQueen.GetTarget().GetPosition());
            }
        }
    }

    public void PlaySpawnAnimation()
    {
        PlayAnim(0);
    }

    public void PlayIdleAnimation()
    {
        PlayAnim(1);
    }

    public void PlayBackAnimation()
    {
        entityTransform.eulerAngles = SpawnFinishRotation;
        PlayAnim(2);
    }

    public void PlayNoneAnimation()
    {
        PlayAnim(5);
    }

    /// <summary>
    /// Steps toward SpawnFinishPosition each call and reports arrival; callers repeat it until it
    /// returns true.
    /// </summary>
    public bool MoveToSpawnPosition()
    {
        Vector3 direction = SpawnFinishPosition - GetPosition();
        float distance = direction.sqrMagnitude;
        direction = direction.normalized;

        if (distance > 1.0f)
        {
            direction = Vector3.RotateTowards(entityTransform.forward, direction, 20.0f * Time.deltaTime, 0);
        }

        entityTransform.position = Vector3.MoveTowards(entityTransform.position, SpawnFinishPosition, CrimsonQueenParameter.FUNNEL_LASER_MOVE_BACK_SPEED * Time.deltaTime);

        // Uses the squared distance measured before this frame's step, so it turns true once the
        // funnel started the frame within about 0.316 units.
        return distance < 0.1f;
    }

    /// <summary>
    /// Switches to the down clip, takes a laser from the pool and gives it the FUNNEL_LASER damage
    /// info and knock speed. It is aimed straight down in world space, then parented at the
    /// funnel's origin so it travels with the funnel; assigning parent keeps the world rotation.
    /// </summary>
    public void ShowLaser()
    {
        PlayNoneAnimation();

        mLaser = Pool.sGetInstance().Allocate("SW2_Effect/B5_Range02_Laser");
        LaserScript laserScript = GameWorld.GetComponent<LaserScript>(mLaser);
        laserScript.SetDamageInfo(CrimsonQueenParameter.GetInstance(), (int)CrimsonQueenParameter.EDamageType.FUNNEL_LASER);
        laserScript.Attacker = this;
        laserScript.KnockSpeed = CrimsonQueenParameter.FUNNEL_LASER_KNOCK_SPEED;
        mLaser.transform.LookAt(mLaser.transform.position + Vector3.down);
        mLaser.transform.parent = entityObject.transform;
        mLaser.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The null check makes repeated calls harmless and keeps a laser from being returned to the
    /// pool twice.
    /// </summary>
    public void HideLaser()
    {
        if (mLaser != null)
        {
            Pool.sGetInstance().Deallocate(mLaser);
            mLaser = null;
        }
    }

    Animator mAnimator;
    /// <summary>
    /// Slot 0 holds the current and slot 1 the next state of layer 0; GetAnimTime and
    /// GetCurrentAnimPercent read these cached values from the last UpdateCurrentAnimTime.
    /// </summary>
    AnimatorStateInfo[] mAnimStateInfo = new AnimatorStateInfo[2];

    int mAnimIndex;

    public void UpdateCurrentAnimTime()
    {
        if (mAnimator != null)
        {
            mAnimStateInfo[0] = mAnimator.GetCurrentAnimatorStateInfo(0);
            mAnimStateInfo[1] = mAnimator.GetNextAnimatorStateInfo(0);

            LastAnimTime = CurrentAnimTime;
            CurrentAnimTime = GetCurrentAnimPercent();

            // Once the requested state is the transition target, AnimState is set to -1 so the
            // request is consumed rather than left set.
            if (mAnimStateInfo[1].IsName(mAnimNames[mAnimIndex]))
            {
                //working around the animator bug
                mAnimator.SetInteger("AnimState", -1);
            }
        }
    }

    public Animator GetAnimator()
    {
        return mAnimator;
    }

    /// <summary>
    /// The -1 markers stop checks such as CurrentAnimTime &gt;= 1 from firing on the previous
    /// clip's value before the next update.
    /// </summary>
    public virtual void PlayAnim(int index)
    {
        mAnimIndex = index;
        mAnimator.SetInteger("AnimState", index);

        CurrentAnimTime = -1;
        LastAnimTime = -1;
    }

    //return 0 if not playing
    public float GetAnimTime(string name)
    {
        if (mAnimStateInfo[0].IsName(name))
        {
            if (mAnimStateInfo[0].loop)
            {
                return mAnimStateInfo[0].normalizedTime > 1 ? (mAnimStateInfo[0].normalizedTime % 1) : mAnimStateInfo[0].normalizedTime;
            }

            return mAnimStateInfo[0].normalizedTime;
        }

        return 0;
    }

    /// <summary>
    /// During a transition it reads the next state, otherwise the current one, and returns 0 unless
    /// that slot is the requested state. Looping clips wrap the same way as GetAnimTime.
    /// </summary>
    float GetCurrentAnimPercent()
    {
        if (null != mAnimator)
        {
            if (mAnimator.IsInTransition(0))
            {
                if (mAnimStateInfo[1].IsName(mAnimNames[mAnimIndex]))
                {
                    CurrentTotalAnimTime = mAnimStateInfo[1].normalizedTime;

                    if (mAnimStateInfo[1].loop)
                    {
                        return mAnimStateInfo[1].normalizedTime > 1 ? (mAnimStateInfo[1].normalizedTime % 1) : mAnimStateInfo[1].normalizedTime;
                    }

                    return mAnimStateInfo[1].normalizedTime;
                }
                else
                {
                    CurrentTotalAnimTime = 0;
                    return 0;
                }

            }
            else
            {
                if (mAnimStateInfo[0].IsName(mAnimNames[mAnimIndex]))
                {
                    CurrentTotalAnimTime = mAnimStateInfo[0].normalizedTime;

                    if (mAnimStateInfo[0].loop)
                    {
                        return mAnimStateInfo[0].normalizedTime > 1 ? (mAnimStateInfo[0].normalizedTime % 1) : mAnimStateInfo[0].normalizedTime;
                    }

                    return mAnimStateInfo[0].normalizedTime;
                }
                else
                {
                    CurrentTotalAnimTime = 0;
                    return 0;
                }
            }
        }
        else
        {
            return 0;
        }
    }

    public bool IsAssistFunnel()
    {
        return mIsAssistFunnel;
    }

    /// <summary>
    /// Does nothing without a target; otherwise passes the offset from the funnel to one unit above
    /// the target to the pooled small laser and credits its hits to the queen.
    /// </summary>
    public void Attack()
    {
        if (mQueen.GetTarget() != null)
        {
            GameObject tmp = Pool.sGetInstance().Allocate("SW2_Effect/B5_Small_Laser", GetPosition(), (mQueen.GetTarget().GetPosition() - GetPosition() + Vector3.up));
            FunnelSmallLaser laser = tmp.GetComponent<FunnelSmallLaser>();
            laser.Reset();
            laser.SetDamageInfo(CrimsonQueenParameter.GetInstance(), (int)CrimsonQueenParameter.EDamageType.FUNNEL_LASER_ATTACK);
            laser.Speed = CrimsonQueenParameter.ASSIST_FUNNEL_LASER_SPEED;
            laser.Attacker = mQueen;
        }
    }

    public void OnGeneralHit(Player attacker, DamageProperty dp)
    {
        // Damage becomes damage*(1+buff)/(1+debuff)*max(0,1+skill), truncated: 100 with buff 0.5,
        // debuff 0 and skill 0.2 gives 180, and a skill of -1 or less gives 0.
        float finalDamage = Mathf.Max(0, 1 + attacker.GetSkills().GetSkill(SkillsType.FINAL_DAMAGE));
        dp.damage = (int)((float)dp.damage * (1 + dp.buff) / (1 + dp.debuff) * finalDamage);

        // In multiplayer HP is not changed here; only local hits are sent, with the ID and damage,
        // and the new HP arrives through OnHitResponse.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            if (dp.isLocal)
            {
                FunnelRequest frequest = new FunnelRequest(ID, EFunnelActionType.EOnhit);
                frequest.Data.AddInt(dp.damage);
                GameApp.GetInstance().GetNetworkManager().SendRequest(frequest);
            }
        }
        else
        {
            OnHit(dp);
        }
    }

    /// <summary>
    /// Plays the explosion effect for both roles; the counter, sound stop and boom sound apply only
    /// to tracking RPGs.
    /// </summary>
    void OnDead()
    {
        Enable = false;
        State = EState.Dead;
        DeathTime = Time.time;

        GameApp.GetInstance().GetGameWorld().GetEffectPool(EffectPoolType.W3_ROCKET_BOOM_5).CreateObject(GetPosition(), Vector3.zero, Quaternion.identity);

        if (!mIsAssistFunnel)
        {
            if (--mTrackingRPGNum == 0)
            {
                AudioManager.GetInstance().StopSound(AudioName.CRIMSONQUEEN_ROCKET);
            }

            AudioManager.GetInstance().PlaySoundAt("_Old/_Audio/rpg/rpg-21_boom", entityObject.transform.position);
        }
    }

    /// <summary>
    /// Hides the unit and runs OnDead once HP reaches 0 or below.
    /// </summary>
    public void OnHit(DamageProperty dp)
    {
        Hp -= dp.damage;

        if (Hp <= 0)
        {
            SetActive(false);
            OnDead();
        }
    }

    /// <summary>
    /// Takes HP from the network answer instead of subtracting, then applies the same death rule as
    /// OnHit.
    /// </summary>
    public void OnHitResponse(int newHp)
    {
        Hp = newHp;

        if (Hp <= 0)
        {
            SetActive(false);
            OnDead();
        }

    }

    /// <summary>
    /// Dead and None both count as not playing.
    /// </summary>
    public override bool InPlayingState()
    {
        return State == EState.Animation || State == EState.Active;
    }
}
