/*
 * Sets up an elite enemy when it spawns, then picks its next state when idle and reacts to hits
 * and death. Init builds two melee skills, attaches a defend effect to the body and adds a hidden
 * wind child effect. The idle decision picks attack, rotate attack or chase from the horizontal
 * squared distance to the target, then sends the chosen condition state. While the condition state
 * is the shared rotate-attack state, hits show the defend effect, the hit state is skipped and
 * inShield reports true.
 */
using UnityEngine;

public class Demster : Enemy
{
    public Demster()
    {
        this.GameUnitType = EGameUnitType.ENEMY;
        this.EnemyType = global::EnemyType.DEMSTER;
        this.IsNewState = true;
    }

    public const float DashSpeed = 6.0f;
    public const float DashDuration = 4.5f;
    public const float EliteDashDuration = 10.0f;
    public const float ROTATE_DECREASE_DAMAGE = 0.2f;

    private const float RotateChance = 0.65f;
	/// <summary>
	/// Compared with a squared horizontal distance: 8*8*9 = 576, so this band reaches 24 units.
	/// </summary>
	private const float mRangeDistanceSqr = 8 * 8 * 9;

    /// <summary>
    /// Static, so every instance shares one state object, and NeedShowDefent depends on comparing
    /// this exact reference.
    /// </summary>
    public static EnemyState DEMSTER_ROTATE_ATTACK_STATE = new DemsterRotateAttackState();
    public static EnemyState DEMSTER_ROTATE_ATTACK_FINISH_STATE = new EnemyPlayAnimState() { AnimName = "attack_sp2_03", IsLookAtTarget = true };

    public CreatureMeleeAttackSkill DashAttackSkill;

    public EnemyBoss.BossDefend mBossDefend = new EnemyBoss.BossDefend();

    public override void Init(GameObject gObject)
    {
        base.Init(gObject);

        // change sound
        this.SetShoutTimer("_Old/_Audio/enemy/luntaichong_juansuo", 3.0f);

        attackRange = DashDuration;

        bloodColor = BloodColor.Red;

        ConditionStateManager.GetInstance().InitConditionState(this);

        // init melee attack skill
        MeleeAttackSkill = new CreatureMeleeAttackSkill();
        MeleeAttackSkill.CheckTime = new Vector2(0.4f, 0.5f);
        MeleeAttackSkill.Radius = 5.0f;
        MeleeAttackSkill.Damage = attackDamage;
        MeleeAttackSkill.Angle = 60;
        MeleeAttackSkill.PlayerDamageType = mPlayerDamageType;

        DashAttackSkill = new CreatureMeleeAttackSkill();
        DashAttackSkill.CheckTime = new Vector2(0.0f, 1f);
        DashAttackSkill.HitRadius = 3;
        DashAttackSkill.Damage = attackDamage;
        DashAttackSkill.KnockDownSpeed = 0.1f;
        DashAttackSkill.PlayerDamageType = mPlayerDamageType;

        //set bip01 gameObject
        this.bipObject = entityObject.transform.FindChild(BoneName.ENEMY_BIP01).gameObject;

        mBossDefend.Init(this);
        // Parenting after Init makes the defend effect follow the entity at the local offset and
        // scale set below.
        mBossDefend.defendObj.transform.parent = this.entityObject.transform;
        mBossDefend.defendObj.transform.localPosition = new Vector3(0, 0.8f, 0.3f);
        mBossDefend.defendObj.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);

        // The name lookup stops a repeated Init on the same object from adding a second wind
        // effect, and the new effect starts inactive.
        if (entityTransform.FindChild("E6_Wind") == null)
        {
            UnityEngine.Object altarObj = Resources.Load(EffectName.E6_Wind);
            GameObject newObj = UnityEngine.Object.Instantiate(altarObj, this.entityTransform.position, this.entityTransform.rotation) as GameObject;
            newObj.transform.parent = this.entityTransform;
            newObj.name = "E6_Wind";
            newObj.SetActive(false);
        }
    }

    public override void StartDead()
    {
        base.StartDead();

        // Integer Range excludes 100, so each death animation gets 50 of the 100 outcomes.
        int random = Random.Range(0, 100);
        if (random < 50)
        {
            PlayAnimation("death1", WrapMode.ClampForever);
        }
        else
        {
            PlayAnimation("death2", WrapMode.ClampForever);
        }
    }

    public override void DoDead()
    {
        // A critical hit removes the enemy at once, skipping the death animation and the fade-out.
        if (criticalAttacked)
        {
            Destroy();
        }
        else if (AnimationPlayed("death1", SLOW_DOWN_EFFECT) || AnimationPlayed("death2", SLOW_DOWN_EFFECT))
        {
            this.SetState(FADE_OUT_STATE, true);
        }
    }

    // Logic

    protected override void MakeDecisionInEnemyIdle()
    {
        // Two gates: the time since the last attack must exceed attackFrequency, and the current
        // state must have lasted over one second.
        if (GetAttackTimeDuration() > attackFrequency)
        {
            if (Time.time - StateStartTime > 1.0f)
            {
                float dist_sqr = GetHorizontalSqrDistanceFromTarget();

                // Example: at dist_sqr 400, outside the attack range, the rotate attack is chosen
                // with 0.65 chance and chasing otherwise; at 700 it always chases.
                if (dist_sqr <= AttackRangeSqr)
                {
                    SetState(ATTACK_STATE, true);
                }
                else if (dist_sqr <= mRangeDistanceSqr)
                {
                    if (Random.value < RotateChance)
                    {
                        SetState(DEMSTER_ROTATE_ATTACK_STATE, true);
                    }
                    else
                    {
                        SetState(CATCHING_STATE, true);
                    }
                }
                else
                {
                    SetState(CATCHING_STATE, true);
                }
                // Runs after whichever branch set the state, so the new condition state is always
                // sent.
                SendStateChangeRequest(mConditionState);
            }
        }
    }

    public override void OnHit(DamageProperty dp)
    {
        base.OnHit(dp);
        if (NeedShowDefent())
        {
            mBossDefend.ShowDefend();
        }
    }

    public override void OnHitResponse(int newHp, int killerID, bool criticalAttack, WeaponType weaponType)
    {
        base.OnHitResponse(newHp, killerID, criticalAttack, weaponType);
        if (NeedShowDefent())
        {
            mBossDefend.ShowDefend();
        }
    }

    public override bool NeedShowDefent()
    {
        return mConditionState.mState == DEMSTER_ROTATE_ATTACK_STATE;
    }

    public override void ChangeToHitState()
    {
        // The enemy is not staggered while rotating, but OnHit and OnHitResponse still process the
        // damage.
        if (!NeedShowDefent())
        {
            base.ChangeToHitState();
        }
    }
    
    public override bool inShield()
    {
        return NeedShowDefent();
    }

}
