/*
 * Sets the tuning values for a boss that fights both on the ground and on a roof, as public,
 * writable static fields grouped by attack. The roof phase has its own chance arrays and timings,
 * and a few extra values sit under a player-boss heading. GetInstance returns the one instance
 * made at type initialisation, and the static values are not stored in it. STEP_BACK carries its
 * own MINIMUM_DISTANCE_BEFORE_WALL of 2, separate from the class-level field of the same value,
 * which gives a start try distance of 2 + 16 = 18. Three-entry arrays must be read with indexes 0
 * to 2.
 */
using UnityEngine;

public class DeadEyeParameter : BossParameter {
	
	/// <summary>
	/// Default numbering runs from TOUCH = 0 to DOWN_ATTACK = 13 in declaration order, so adding a
	/// member anywhere but the end renumbers every member after it.
	/// </summary>
	public enum EDamageType{
		TOUCH,
		MELEE_ATTACK01,
		MELEE_ATTACK02,
		X_RAY,
		_4_RAY,
		SHOULDER_RAY,
		ROCK_ATTACK,
        DASH,
        LEAP_ATTACK,
        ROOF_X_RAY,
        ROOF_4_RAY,
        CONTINUE_RAY,
        NET_RAY,
        DOWN_ATTACK,
	}
	
	/// <summary>
	/// This is created once when the type initialises. Being a public field that is not readonly,
	/// any code can replace it, and that would change what GetInstance returns.
	/// </summary>
	public static DeadEyeParameter me = new DeadEyeParameter();
	public static DeadEyeParameter GetInstance()
	{
		return me;            
	}
	
	// 常态参数.
	public static float MELEE_ATTACK_RADIUS = 8.0f;
	public static float RANGE_ATTACK_RADIUS = 28.0f;
	public static float TURN_SPEED = 0.06f;
    public static float[] RUN_SPEED = { 9.0f, 11.0f, 12.0f };
	public static float TOUCH_RADIUS = 3.5f;
	public static float TOUCH_KNOCK_SPEED = 0.06f;
    /// <summary>
    /// IDLE_TIME and ROOF_IDLE_TIME hold the same three values, 0.8, 0.5 and 0.4, but they are
    /// separate arrays, so editing one leaves the other unchanged.
    /// </summary>
    public static float[] IDLE_TIME = { 0.8f, 0.5f, 0.4f };
    public static float[] ROOF_IDLE_TIME = { 0.8f, 0.5f, 0.4f };
    public static float ROOF_IDLE_TIME_SHORT_CHANCE = 0.3f;
	/// <summary>
	/// Holds 0.4 as a fraction of 1 rather than 40, the same form as CHANGE_TO_ROOF_HP's 0.75
	/// below.
	/// </summary>
	public static float HP_PERCENTAGE_TO_RAGE = 0.4f;
	public static float HP_PERCENTAGE_PER_HIT = 0.15f;

	// 易怒参数
	public static float CHANGE_TO_ROOF_HP = 0.75f;
	public static float CHANGE_TO_ROOF_INTERVAL = 25f;
	public static float CHANGE_TO_GROUND_INTERVAL = 25f;
	public static float ROOF_MIN_DURATION = 10f;
	public static float ROOF_UP_TIME = 0.3846154f;
	public static float ROOF_UP_SPEED = 30f; 
	public static float ROOF_UP_DECELERATE = 10f; 
    public static float ROOF_UP_EXTRA_SPEED = 20f; 
    public static float ROOF_DOWN_TIME = 0.5f;
    public static float ROOF_DOWN_SPEED = 55f; 
    public static float ROOF_RUN_SPEED = 15f; 
    public static float CATCH_BETWEEN_LASER_ATTACK_CHANCE = 0.6f;
    public static float CATCH_BETWEEN_LASER_ATTACK_TIME = 0.7f;
    public static float ROOF_RUN_BACK_CHANCE = 1f;
    public static float ROOF_RUN_BACK_TIME = 0.8f;
    public static float ROOF_RUN_BACK_SPEED = 8f; 

	// 眼镜小boss
	public static float MINIMUM_DISTANCE_BEFORE_WALL = 2.0f;

	// 通用参数
	public static sStepBack STEP_BACK = new sStepBack()
	{
		TRIGGER_STEP_BACK_MELEE_ATTACK_HIT_NUM = 2,
		TRIGGER_STEP_BACK_MELEE_ATTACK_NUM = 4,
		MINIMUM_DISTANCE_BEFORE_WALL = 2.0f,    // START_TRY_DISTANCE = MINIMUM_DISTANCE_BEFORE_WALL + BACK_DISTANCE.
		BACK_DISTANCE = 16.0f,
		BACK_MAXIMUM_SPEED = 6.0f,
		BACK_MINIMUM_SPEED = 0.8f,
		BACK_TIME = 0.16f,
	};

	// 地面近战攻击.
    public static float[] MELEE_ATTACK_CHANCE1 = { 0.1f, 0.1f, 0.1f };
    public static float[] MELEE_ATTACK_CHANCE2 = { 0.1f, 0.1f, 0.1f };
	public static Vector2 MELEE_ATTACK_CHECK_TIME1 = new Vector2(0.37f, 0.8f);
	public static Vector2 MELEE_ATTACK_CHECK_TIME2 = new Vector2(0.17f, 0.7f);
	public static float MELEE_ATTACK_KNOCK_SPEED1 = 0.1f;
	public static float MELEE_ATTACK_KNOCK_SPEED2 = 0.1f;


    /// <summary>
    /// Its x of 0.4 and y of 0.65 both fall between the 0.17 and 0.7 of MELEE_ATTACK_CHECK_TIME2.
    /// </summary>
    public static Vector2 MELEE_ATTACK_KNOCK_CHECK_TIME2 = new Vector2(0.4f, 0.65f);

	public static float MELEE_ATTACK_2_INTERVAL = 0.3f;
	public static float MELEE_ATTACK_2_ROTATE_SPEED = 0.25f;
	public static float MELEE_ATTACK_2_MOVE_SPEED = 10f;
	public static Vector2 MELEE_ATTACK_2_MOVE_TIME = new Vector2(0.3f, 0.7f);

	// 地面远程攻击.
    public static float[] MIDDLE_ATTACK_CHANCE1 = { 0.1f, 0.1f, 0.1f };
    public static float[] MIDDLE_ATTACK_CHANCE2 = { 0.1f, 0.1f, 0.1f };
    public static float[] MIDDLE_ATTACK_CHANCE3 = { 0.1f, 0.1f, 0.1f };
    public static float[] MIDDLE_ATTACK_CHANCE4 = { 0.1f, 0.1f, 0.1f };
	public static float[] MIDDLE_ATTACK_CHANCE5 = { 0.1f, 0.1f, 0.1f };

    // 眼镜激光攻击.
    // X 眼睛激光.
	public static float X_RAY_SPEED = 40f;
    public static Vector2 X_RAY_CHECK_TIME = new Vector2(0.4074074f, 0.6296296f);

    // 4 眼睛激光
    public static float DEAD_EYE_4_RAY_INTERVAL = 0.4f;
    public static float DEAD_EYE_4_RAY_DURATION = 1.6f;
    public static Vector2 DEAD_EYE_4_RAY_CHECK_TIME = new Vector2(0.2823f, 0.7058800f);
    public static float DEAD_EYE_4_RAY_SPEED = 40f;
    /// <summary>
    /// Holds six ascending values from 0.192 to 0.672. The first is below the 0.2823 x of
    /// DEAD_EYE_4_RAY_CHECK_TIME.
    /// </summary>
    public static float[] DEAD_EYE_4_RAY_SHOT_TIME = { 0.192f, 0.272f, 0.352f, 0.512f, 0.592f, 0.672f };
	public static float DEAD_EYE_4_RAY_ROTATE_SPEED = 0.16f;

    // 肩上激光
    public static Vector2 SHOULDER_RAY_CHECK_TIME = new Vector2(0.54744524f, 0.8f);
    public static float SHOULDER_RAY_ROTATE_SPEED = 0.25f;
	/// <summary>
	/// Equals the x of SHOULDER_RAY_CHECK_TIME, 0.54744524, but is stored apart, so both must be
	/// edited to keep them equal.
	/// </summary>
	public static float SHOULDER_RAY_VFX_TIME = 0.54744524f;
	public static float SHOULDER_RAY_PREPARE_VFX_SHOW_TIME = 0.4f;

    // 投石车
    public static float[] ROCK_ATTACK_TIME = {1.5f, 1.75f, 2f, 2.25f, 2.5f};
    /// <summary>
    /// ROCK_ATTACK_TIME rises in steps of 0.25 from 1.5 to 2.5, and this array rises from 0 to 15.
    /// Both hold five entries, so an index shared between them stays valid from 0 to 4.
    /// </summary>
    public static float[] ROCK_ATTACK_RANDOM_OFFSET = {0f, 7.5f, 10f, 12.5f, 15f};

    // Boss死眼脚下影子
    public static float ShowShadowTime = 0.5f;

    // 远程攻击
    public static float[] RANGE_ATTACK_CHANCE1 = { 0.1f, 0.1f, 0.1f };
    public static float[] RANGE_ATTACK_CHANCE2 = { 0.1f, 0.1f, 0.1f };

    // 地面冲刺
    public static sDashAttack DASH_ATTACK = new sDashAttack()
    {
        DASH_LOCK_DISTANCE = 24f,
        DASH_OVER_DISTANCE = 5f,        // 终点到墙壁的最短距离.
        DASH_STOP_DISTANCE = 16f,
		DASH_KNOCK_SPEED = 0.15f,
		DASH_SPEED = new float[]{15f, 16f, 17f},
		DASH_SPEED1 = new float[]{16f, 17f, 18f},
		DASH_HIT_RADIUS = 6f,
		DASH_SECTOR_RADIUS = 7f,
		DASH_SECTOR_ANGLE = 30f,
    };

    // 地面跳跃扇形攻击
    public static float LEAP_TIME = 0.5f;
    public static float LEAP_MAXIMUM_SPEED = 1.3f;
    public static float LEAP_MINIMUM_SPEED = 0.7f;
    public static float LEAP_START_JUMP_TIME = 0.3f;
    public static float LEAP_CHECK_RADIUS = 5f;
    public static float LEAP_SECTOR_RADIUS = 7f;
    public static float LEAP_SECTOR_ANGLE = 60f;
    public static Vector2 LEAP_ATTACK_CHECK_TIME = new Vector2(0.1f, 1f);
    public static float LEAP_KNOCK_SPEED = 0.15f;
    public static float LEAP_OVER_DISTANCE = 3.0f;              // 终点到墙壁的最短距离
    public static float LEAP_STOP_MOVE_TIME = 0.7f;             // 攻击后停留时间
    public static float LEAP_SOUND_TIME = 0.2f;

    // 屋顶攻击
    public static float[] ROOF_ATTACK_CHANCE1 = { 0.1f, 0.1f, 0.1f };
    public static float[] ROOF_ATTACK_CHANCE2 = { 0.1f, 0.1f, 0.1f };
    public static float[] ROOF_ATTACK_CHANCE3 = { 0.1f, 0.1f, 0.1f };
    public static float[] ROOF_ATTACK_CHANCE4 = { 0.1f, 0.1f, 0.1f };
    /// <summary>
    /// Holds 0 in the first two entries and 0.1 only in the last, while the four roof chances above
    /// hold 0.1 in every entry.
    /// </summary>
    public static float[] ROOF_ATTACK_CHANCE5 = { 0f, 0f, 0.1f };

    // 屋顶X光
    public static float ROOF_X_RAY_SPEED = 40f;
    public static Vector2 ROOF_X_RAY_CHECK_TIME = new Vector2(0.5f, 0.7f);
    public static float ROOF_X_RAY_OFFSET = -2f;

    // 屋顶4光
    public static int DEAD_EYE_ROOF_4_RAY_SPEED = 20;
    public static Vector2 DEAD_EYE_ROOF_4_RAY_CHECK_TIME = new Vector2(0.3f, 0.6875f);

    // 屋顶连射电光
    public static float DEAD_EYE_CONTINUE_RAY_SPAWN_DISTANCE = 10f;
    /// <summary>
    /// Declared int, like DEAD_EYE_ROOF_4_RAY_SPEED and DEAD_EYE_NET_RAY_SPEED, while the X ray
    /// speeds are floats.
    /// </summary>
    public static int DEAD_EYE_CONTINUE_RAY_SPEED = 60;
	public static float DEAD_EYE_CONTINUE_RAY_INTERVAL = 1f;
    public static float DEAD_EYE_CONTINUE_RAY_DURATION = 0.5f;
    /// <summary>
    /// Holds six ascending values from about 0.11 to 0.74. The two
    /// DEAD_EYE_CONTINUE_RAY_SHOW_PREPARE_VFX_TIME entries, about 0.52 and 0.64, fall between the
    /// fourth and sixth of them.
    /// </summary>
    public static float[] DEAD_EYE_CONTINUE_RAY_SHOT_TIME = { 0.112676054f, 0.23474178f, 0.33802816f, 0.48356807f, 0.6103286f, 0.7370892f };
    public static float[] DEAD_EYE_CONTINUE_RAY_SHOW_PREPARE_VFX_TIME = { 0.5164319f, 0.64319247f };

    // 屋顶热力炸弹
    public static float DEAD_EYE_NET_RAY_SPAWN_DISTANCE = 5f;
	public static int DEAD_EYE_NET_RAY_SPEED = 100;
	public static Vector2 DEAD_EYE_NET_RAY_CHECK_TIME = new Vector2(0.21276596f, 0.85106385f);
	public static float DEAD_EYE_NET_RAY_LASER_DISAPPEAR_TIME = 0.7446808f;

    // 屋顶下坠攻击
    public static float DEAD_EYE_DOWN_ATTACK_HIT_RADIUS = 5f;
    public static float DEAD_EYE_DOWN_ATTACK_KNOCK_DOWN_SPEED = 0.2f;

    // 玩家Boss增强
    public static float[] DEAD_EYE_PLAYER_BOSS_ANIMATION_SPEED = { 1.3f, 3.3f, 2f, 1.2f, 1f};
    /// <summary>
    /// This is a separate value from DEAD_EYE_4_RAY_ROTATE_SPEED (1.99 here against 0.16 there), so
    /// editing one does not change the other.
    /// </summary>
    public static float PLAYER_BOSS_4_RAY_ROTATE_SPEED = 1.99f;
    public static float PLAYER_BOSS_SHOULDER_RAY_ROTATE_SPEED = 0.99f;
}
