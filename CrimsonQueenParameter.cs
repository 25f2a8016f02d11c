/*
 * Sets one boss's tuning values as public static fields, grouped by movement, step-back, melee,
 * ranged, laser, missile, bombing, dash and helper settings. No field is readonly, so any code can
 * overwrite a value at run time, and every reader then sees the new value. GetInstance returns the
 * single instance made at type initialisation, but the values declared here are static and are not
 * held in that instance. Many arrays have three entries, so reads from them need an index from 0
 * to 2.
 */
using UnityEngine;

public class CrimsonQueenParameter : BossParameter {

    /// <summary>
    /// Members take default values from 0 upward in declaration order, TOUCH = 0 through
    /// FUNNEL_LASER_ATTACK = 8, so inserting or reordering a member changes the integer value of
    /// every member after it.
    /// </summary>
    public enum EDamageType{
        TOUCH,
        MELEE_ATTACK01,
        MELEE_ATTACK02,
        TAIL_LASER,
        FUNNEL_LASER,
        TRACKING_RPG,
        EXPLOSION_SPAWN,
        DASH,
        FUNNEL_LASER_ATTACK,
    }

    /// <summary>
    /// This is created once during type initialisation. It is a public field that is not readonly,
    /// so assigning to it would change what GetInstance returns.
    /// </summary>
    public static CrimsonQueenParameter me = new CrimsonQueenParameter();
    /// <summary>
    /// Hands back the shared object in me instead of building a new one, so every caller gets the
    /// same instance.
    /// </summary>
    public static CrimsonQueenParameter GetInstance()
    {
        return me;            
    }
    

    // 常态参数.
    public static float MELEE_ATTACK_RADIUS = 8.0f;
    public static float RANGE_ATTACK_RADIUS = 30.0f;
    public static float TURN_SPEED = 0.06f;
    /// <summary>
    /// Holds three entries, from 9 to 12, and a read with an index outside 0 to 2 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static float[] RUN_SPEED = {9.0f, 11.0f, 12.0f};
    public static float[] IDLE_TIME = {0.5f, 0.5f, 0.5f};
    public static float TOUCH_RADIUS = 3.5f;
    public static float TOUCH_KNOCK_SPEED = 0.06f;
    public static float HP_PERCENTAGE_TO_RAGE = 0.4f;
    public static float HP_PERCENTAGE_PER_HIT = 0.15f;
    /// <summary>
    /// This field is separate from the MINIMUM_DISTANCE_BEFORE_WALL inside STEP_BACK, though both
    /// hold 4, and changing one leaves the other as it is. With STEP_BACK's BACK_DISTANCE of 16,
    /// the start try distance comes to 4 + 16 = 20.
    /// </summary>
    public static float MINIMUM_DISTANCE_BEFORE_WALL = 4.0f;

    // 通用参数
    public static sStepBack STEP_BACK = new sStepBack()
    {
        TRIGGER_STEP_BACK_MELEE_ATTACK_HIT_NUM = 2,
        TRIGGER_STEP_BACK_MELEE_ATTACK_NUM = 4,
        MINIMUM_DISTANCE_BEFORE_WALL = 4.0f,    // START_TRY_DISTANCE = MINIMUM_DISTANCE_BEFORE_WALL + BACK_DISTANCE.
        BACK_DISTANCE = 16.0f,
        BACK_MAXIMUM_SPEED = 6.0f,
        BACK_MINIMUM_SPEED = 0.8f,
        BACK_TIME = 0.16f,
    };

    // 蜜蜂
    public static float BORN_FUNNEL_LASER_RADIUS = 10f;
    public static float BEE_OPEN_SOUND_TIME = 0.1f;
    public static float BEE_START_BACK_ANIM_TIME = 0.8f;
    // 攻击方式1
    public static float[] MELEE_ATTACK_CHANCE1 = { 0.1f, 0.1f, 0.1f };
    public static float[] MELEE_ATTACK_CHANCE2 = { 0.1f, 0.1f, 0.1f };
    /// <summary>
    /// In this attack's check and move-forward pairs, x (0.37) stays below y (0.8), and the two
    /// pairs match. The second attack below uses 0.17 and 0.7 in the same way.
    /// </summary>
    public static Vector2 MELEE_ATTACK_CHECK_TIME1 = new Vector2(0.37f, 0.8f);
    public static float MELEE_ATTACK_KNOCK_SPEED1 = 0.1f;
    public static Vector2 MELEE_ATTACK_MOVE_FORWARD_TIME1 = new Vector2(0.37f, 0.8f);
    public static float MELEE_ATTACK_MOVE_FORWARD_SPEED1 = 10f;
    // 攻击方式2
    public static Vector2 MELEE_ATTACK_CHECK_TIME2 = new Vector2(0.17f, 0.7f);
    public static float MELEE_ATTACK_KNOCK_SPEED2 = 0.1f;
    public static Vector2 MELEE_ATTACK_MOVE_FORWARD_TIME2 = new Vector2(0.17f, 0.7f);
    public static float MELEE_ATTACK_MOVE_FORWARD_SPEED2 = 5f;
    // 远程攻击
    public static float[] MIDDLE_ATTACK_CHANCE1 = { 1f, 1f, 1f };
    public static float[] MIDDLE_ATTACK_CHANCE2 = { 0.5f, 0.5f, 0.5f };
    public static float[] MIDDLE_ATTACK_CHANCE3 = { 1f, 1f, 1f };
    public static float[] MIDDLE_ATTACK_CHANCE4 = { 1f, 1f, 1f };
    public static float[] MIDDLE_ATTACK_CHANCE5 = { 1f, 1f, 1f };

    // 红色电梯：攻击方式1
    public static float TAIL_LASER_DURATION = 3f;
    public static float TAIL_LASER_ROTATE_SPEED = 17f;
    public static float TAIL_LASER_KNOCK_SPEED = 0.1f;

    // 红色电梯：攻击方式2
    public static float FUNNEL_LASER_MOVE_TO_POINT_SPEED = 25f;
    /// <summary>
    /// FUNNEL_LASER_NUM and FUNNEL_LASER_ATTACK_NUM are three-entry int arrays. In both, the first
    /// entry is the smallest: 5 then 8 and 8, and 1 then 3 and 3.
    /// </summary>
    public static int[] FUNNEL_LASER_NUM = { 5, 8, 8 };
    public static int[] FUNNEL_LASER_ATTACK_NUM = { 1, 3, 3 };
    public static float FUNNEL_LASER_RADIUS = 40f;
    public static float FUNNEL_LASER_MOVE_SPEED = 20f;
    public static float FUNNEL_LASER_MOVE_ACC = 10f;
    public static float FUNNEL_LASER_MOVE_BACK_SPEED = 40f;
    public static float FUNNEL_LASER_BEE_SPAWN_TIME = 0.5f;
    public static float FUNNEL_LASER_KNOCK_SPEED = 0.1f;

    // 红色电梯：攻击方式3
    public static float TRACKING_RPG_CD = 10f;
    public static float TRACKING_RPG_SECOND_WAVE_TIME = 3f;
    public static int[] TRACKING_RPG_NUM = { 6, 6, 6 };
    public static float TRACKING_RPG_RADIUS = 4f;
	public static float TRACKING_RPG_STATE2_DURATION = 2f;
	public static float TRACKING_RPG_MOVE_SPEED = 10f;
	public static float TRACKING_RPG_ROTATE_SPEED = 2f;
    public static int TRACKING_RPG_HP = 100;
    public static int TRACKING_RPG_HP_HERO = 5000;
    public static float TRACKING_RPG_DURATION = 8f;
    public static float TRACKING_RPG_BOSS_ROTATE_SPEED = 5f;

	// 红色电梯：攻击方式5
	public static float EXPLOSION_SPAWN_MOVE_TO_START_SPEED = 25f;
	public static float EXPLOSION_SPAWN_MOVE_UP_TIME = 0.5f;
	public static float EXPLOSION_SPAWN_MOVE_UP_SPEED = 4f;
	public static float EXPLOSION_SPAWN_MOVE_UP_ACC = 5f;
	public static float EXPLOSION_SPAWN_MOVE_UP_HEIGHT = 5f;
	public static float EXPLOSION_SPAWN_FLY_MAX_RADIUS = 35f;
	public static float EXPLOSION_SPAWN_FLY_BACK_RADIUS = 25f;
    public static float EXPLOSION_SPAWN_FLY_SPEED = 30f;
    public static float EXPLOSION_SPAWN_FLY_ACC = 30f;
    public static float EXPLOSION_SPAWN_FLY_ROTATE_ANGLE = 5f;
    public static float EXPLOSION_SPAWN_MOVE_DOWN_SPEED = 20f;
    public static float[] EXPLOSION_SPAWN_BOMB_INTERVAL_DISTANCE = { 25f, 20f, 20f };
    public static int EXPLOSION_SPAWN_BOMB_HP = 100;
    public static int EXPLOSION_SPAWN_BOMB_HP_HERO = 1000;
    public static float EXPLOSION_SPAWN_BOMB_SPEED = 20f;
    public static float EXPLOSION_SPAWN_BOMB_RADIUS = 5f;
    public static float EXPLOSION_SPAWN_BOMB_DURATION = 10f;
	public static float EXPLOSION_SPAWN_BOMB_KNOCK_SPEED = 0.1f;
    public static float EXPLOSION_SPAWN_OUTSIDE_MOVE_TIME = 1.5f;

    // 远程攻击
    public static float[] RANGE_ATTACK_CHANCE1 = { 0.2f, 0.2f, 0.2f };
    public static float[] RANGE_ATTACK_CHANCE2 = { 0.1f, 0.1f, 0.1f };

    // 攻击4
    public static float DASH_ROTATE_SPEED = 3f;
    /// <summary>
    /// The sDashAttack value holds DASH_SPEED and DASH_SPEED1 arrays of three entries each, all 50.
    /// Its DASH_LOCK_DISTANCE of 1000 is far above the 24 set by the other two bosses' dashes.
    /// </summary>
    public static sDashAttack DASH_ATTACK = new sDashAttack()
    {
        DASH_LOCK_DISTANCE = 1000f,
        DASH_OVER_DISTANCE = 5f,        // 终点到墙壁的最短距离.
        DASH_STOP_DISTANCE = 25f,
		DASH_KNOCK_SPEED = 0.15f,
		DASH_SPEED = new float[]{50f, 50f, 50f},
		DASH_SPEED1 = new float[]{50f, 50f, 50f},
		DASH_HIT_RADIUS = 5f,
    };

    // 辅助蜜蜂
    public static int ASSIST_FUNNEL_HP = 100;
    public static int ASSIST_FUNNEL_HP_HERO = 500;
    public static float ASSIST_FUNNEL_MOVE_MAX_DISTANCE = 3f;
    /// <summary>
    /// Holds only two entries, 30 and 100, unlike the three-entry arrays elsewhere, so valid
    /// indexes are 0 and 1.
    /// </summary>
    public static float[] ASSIST_FUNNEL_MOVE_SPEED = {30f, 100f};
    public static float ASSIST_FUNNEL_RESPAWN_TIME = 20f;
    public static float ASSIST_FUNNEL_ATTACK_INTERVAL = 3f;
    public static float ASSIST_FUNNEL_LASER_SPEED = 40f;
}
