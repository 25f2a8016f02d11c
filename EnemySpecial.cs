/*
 * Base class for special enemies whose behavior runs through static born, leave, three attack and
 * taunt states, each calling this class's Start, Do and End hooks. Most hooks are empty for
 * subclasses to fill. Leaving ends by stopping navigation, and the taunt plays the rage animation
 * once and then returns to idle.
 */
using UnityEngine;

public class EnemySpecial : Enemy 
{
    /// <summary>
    /// Each state is a single static instance shared by every special enemy.
    /// </summary>
    public static EnemyState ENEMY_SPECIAL_BORN_START_STATE = new EnemySpecialBornStartState();
    public static EnemyState ENEMY_SPECIAL_BORN_END_STATE = new EnemySpecialBornEndState();
    public static EnemyState ENEMY_SPECIAL_LEAVE_START_STATE = new EnemySpecialLeaveStartState();
    public static EnemyState ENEMY_SPECIAL_LEAVE_END_STATE = new EnemySpecialLeaveEndState();
    public static EnemyState ENEMY_SPECIAL_ATTACK1_STATE = new EnemySpecialAttack1State();
    public static EnemyState ENEMY_SPECIAL_ATTACK2_STATE = new EnemySpecialAttack2State();
    public static EnemyState ENEMY_SPECIAL_ATTACK3_STATE = new EnemySpecialAttack3State();
    public static EnemyState ENEMY_SPECIAL_TAUNT_STATE = new EnemySpecialTauntState();

    protected float mStartTime;

    protected float mLeaveTime;

    protected Vector3 mRushDirection;

    protected float mLeaveSpeed = 0;

	protected float mAttackRadius;

    public EnemySpecialPositionScript PositionScript { get; set; }

    protected int probability1 = 0;
	protected int probability2 = 0;

    protected int mCurrentHitTime = 1;
    protected float mHpPercentagePerHit = 0;
    protected bool mHasFire = false;

    /// <summary>
    /// Max hp is set to whatever hp holds after loadParameters. The start time and last-hit time
    /// are both set to now.
    /// </summary>
    public override void Init(GameObject gObject)
	{
		base.Init (gObject);

        loadParameters();
        maxHp = hp;
        mStartTime = Time.time;

        mLastGotHitTime = Time.time;
	}

	public virtual void StartEnemySpecialBornStart()
	{

	}

	public virtual void DoEnemySpecialBornStart()
	{

	}

	public virtual void EndEnemySpecialBornStart()
	{

	}

	public virtual void StartEnemySpecialBornEnd()
	{

	}

	public virtual void DoEnemySpecialBornEnd()
	{

	}

	public virtual void EndEnemySpecialBornEnd()
	{

	}

	public virtual void StartEnemySpecialLeaveStart()
	{

	}

	public virtual void DoEnemySpecialLeaveStart()
	{

	}

	/// <summary>
	/// Stops the nav mesh when the leave-start state ends.
	/// </summary>
	public virtual void EndEnemySpecialLeaveStart()
	{
        StopNavMesh();
	}

	public virtual void StartEnemySpecialLeaveEnd()
	{

	}

	public virtual void DoEnemySpecialLeaveEnd()
	{

	}

	public virtual void EndEnemySpecialLeaveEnd()
	{

	}

	public virtual void StartEnemySpecialAttack1()
	{

	}

	public virtual void DoEnemySpecialAttack1()
	{

	}

	public virtual void EndEnemySpecialAttack1()
	{

	}

	public virtual void StartEnemySpecialAttack2()
	{

	}

	public virtual void DoEnemySpecialAttack2()
	{

	}

	public virtual void EndEnemySpecialAttack2()
	{

	}

	public virtual void StartEnemySpecialAttack3()
	{

	}

	public virtual void DoEnemySpecialAttack3()
	{

	}

	public virtual void EndEnemySpecialAttack3()
	{

	}

    protected virtual void PlayTauntSound()
    {
    }

    public virtual void StartEnemySpecialTaunt()
    {
        PlayAnimation(AnimationString.ENEMY_RAGE, WrapMode.ClampForever);
        PlayTauntSound();
    }

    /// <summary>
    /// Reapplies the clamped rage animation each frame and switches to idle once it has played
    /// through once.
    /// </summary>
    public virtual void DoEnemySpecialTaunt()
    {
        PlayAnimation(AnimationString.ENEMY_RAGE, WrapMode.ClampForever);
        if (AnimationPlayed(AnimationString.ENEMY_RAGE, 1.0f))
        {
            this.SetState(Enemy.IDLE_STATE);
        }
    }

    public virtual void EndEnemySpecialTaunt()
    {

    }
}
