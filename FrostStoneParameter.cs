/*
 * Sets the tuning values for a boss with ice armour, snowball, ice spike, jump and random-dash
 * attacks, all as public, writable static fields. GetInstance hands out one instance made at type
 * initialisation, and the static values here are not stored in it. STEP_BACK's start try distance
 * works out to 4 + 16 = 20.
 */
using UnityEngine;

public class FrostStoneParameter : BossParameter {
	
	/// <summary>
	/// Default numbering goes from TOUCH = 0 to JUMP_ATTACK = 9 in declaration order, so reordering
	/// members changes the integer of every later one.
	/// </summary>
	public enum EDamageType{
		TOUCH,
		MELEE_ATTACK01,
		MELEE_ATTACK02,
		SMALL_SNOW_BALL,
		BIG_SNOW_BALL,
		ICE_SPIKE,
		ICE_SPIKE2,
		DASH,
		ICE_GROUND,
		JUMP_ATTACK,
	}
	
	/// <summary>
	/// This is one instance made at type initialisation. The field is public and not readonly, so
	/// reassigning it changes what GetInstance returns.
	/// </summary>
	public static FrostStoneParameter me = new FrostStoneParameter();
	public static FrostStoneParameter GetInstance()
	{
		return me;            
	}
	
	// 常态参数.
	public static float MELEE_ATTACK_RADIUS = 8.0f;
	public static float RANGE_ATTACK_RADIUS = 30.0f;
	public static float TURN_SPEED = 0.06f;
	public static float[] RUN_SPEED = {9.0f, 11.0f, 12.0f};
	public static float TOUCH_RADIUS = 3.5f;
	public static float TOUCH_KNOCK_SPEED = 0.06f;
	public static float[] IDLE_TIME = {0.8f, 0.5f, 0.4f};
	/// <summary>
	/// At 0.55, this is higher than the 0.4 set by the other two bosses in these files.
	/// </summary>
	public static float HP_PERCENTAGE_TO_RAGE = 0.55f;
	public static float HP_PERCENTAGE_PER_HIT = 0.15f;
	/// <summary>
	/// This field is separate from STEP_BACK's MINIMUM_DISTANCE_BEFORE_WALL, though both are 4, and
	/// editing one does not touch the other.
	/// </summary>
	public static float MINIMUM_DISTANCE_BEFORE_WALL = 4.0f;

	// 冰甲
	public static float ICE_ARMOR_SHOW_TIME = 0.5f;
	public static float ICE_ARMOR_DECREASE_DAMAGE = 0.5f;
	public static float ICE_ARMOR_REFRESH_ARMOR_TIME = 20f;
	public static float ICE_ARMOR_DROP_HP = 0.05f;
	public static float DESTRUCTBLE_DISTANCE = 4f;
	/// <summary>
	/// Named as a squared distance. Since 64 is 8 squared, against squared distances it acts as a
	/// distance of 8.
	/// </summary>
	public static float ICE_GROUND_VFX_DISTANCE_SQR = 64f;
		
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
	
	// 近战攻击.
    public static float[] MELEE_ATTACK_CHANCE1 = { 0.1f, 0.1f, 0.1f };
    public static float[] MELEE_ATTACK_CHANCE2 = { 0.1f, 0.1f, 0.1f };

	public static Vector2 MELEE_ATTACK_CHECK_TIME1 = new Vector2(0.37f, 0.8f);
	public static float MELEE_ATTACK_KNOCK_SPEED1 = 0.1f;
	public static Vector2 MELEE_ATTACK_CHECK_TIME2 = new Vector2(0.17f, 0.7f);
	public static float MELEE_ATTACK_KNOCK_SPEED2 = 0.1f;
	
	// 远程攻击.
    public static float[] MIDDLE_ATTACK_CHANCE1 = { 0.1f, 0.1f, 0.1f };
    public static float[] MIDDLE_ATTACK_CHANCE2 = { 0.1f, 0.1f, 0.1f };
    public static float[] MIDDLE_ATTACK_CHANCE3 = { 0.1f, 0.1f, 0.1f };
    public static float[] MIDDLE_ATTACK_CHANCE4 = { 0.1f, 0.1f, 0.1f };
    public static float[] MIDDLE_ATTACK_CHANCE5 = { 0.1f, 0.1f, 0.1f };
    public static float[] MIDDLE_ATTACK_CHANCE6 = { 0.1f, 0.1f, 0.1f };
	
    public static float ICE_SPIKE_VFX_APPEAR_TIME = 0.25f;//冰刺预警时间
    public static float ICE_SPIKE_VFX_DURATION = 4f;//冰刺预警消失的播放时间
    public static float ICE_SPIKE_APPEAR_TIME = 0.55f;//冰刺出现预警消失时间
    public static float ICE_SPIKE_KNOCK_SPEED = 0.1f;//击退速度
    /// <summary>
    /// Holds five entries, the first 0 and the rest rising to 15, so valid indexes are 0 to 4.
    /// </summary>
    public static float[] ICE_SPIKE_RANDOM_OFFSET = {0f, 7.5f, 10f, 13f, 15f};//高难度冰刺位置随机量
    public static float ICE_SPIKE_DURATION = 10f;//冰刺持续时间
	
    //小雪球攻击 又称为自由雪球攻击
    public static float SMALL_SNOW_BALL_HEIGHT = 10f;//小雪球上升高度
    public static float SMALL_SNOW_BALL_TRIGGER_TIME = 0.37391305f;//小雪球时间
    public static int SMALL_SNOW_BALL_NUM = 5;//小雪球数量
    public static float SMALL_SNOW_BALL_BEHIND_PLAYER_DISTANCE = 2f; //让小雪球在玩家身后留的安全距离
    public static float SMALL_SNOW_BALL_HORIZONTAL_SPEED = 30f;//小雪球水平飞行速度
    public static Vector2 SAMLL_SNOW_BALL_RADIUS = new Vector2(3f, 10f);//小雪球飞往玩家时偏离角度上下限
	
    //大雪球
    public static float BIG_SNOW_BALL_HEIGHT = 25f;//大雪球落下高度
    public static float BIG_SNOW_BALL_TRIGGER_TIME = 0.57f;//出大雪球时间
    public static float BIG_SNOW_BALL_TIME = 0.8f;//大雪球消失时间
    public static float BIG_SNOW_BALL_EXPLODE_RADIUS = 4.5f;//大雪球爆炸半径
    public static float BIG_SNOW_BALL_ROTATE_SPEED = 0.5f;//大雪球正陆时旋转速度
	
    //跳跃攻击
    public static float JUMP_ATTACK_HEIGHT = 30f;//跳跃最高高度 
    public static float JUMP_ATTACK_TIME = 0.85f;//跳跃时间
    public static float JUMP_ATTACK_HIT_RADIUS = 6.5f;//落地攻击范围
    public static float JUMP_ATTACK_KNOCK_SPEED = 0.1f;//落地攻击击退速度
    public static int JUMP_ATTACK_BALL_NUM = 8;//落地后产生的冰球数量
    public static Vector2 JUMP_ATTACK_BALL_RADIUS = new Vector2(5f, 15f);//冰球范围的上下限 用于随机落地攻击预警法阵大小
    public static float JUMP_ATTACK_ROTATE_SPEED = 0.5f;//跳跃时追踪玩家的速度
	
	public static int RANDOM_DASH_TIMES = 5;
	public static int RANDOM_DASH_QUIT_HIT_NUM = 1;
	/// <summary>
	/// Holds two entries, 50 and 70, unlike the three-entry arrays here, so valid indexes are 0 and
	/// 1.
	/// </summary>
	public static float[] RANDOM_DASH_MAX_SPEED = {50f, 70f};
	public static float RANDOM_DASH_ACCELERATE = 50f;
	public static float RANDOM_DASH_CHANGE_DIR_DISTANCE = 5f;
	public static float RANDOM_DASH_DELTA_ANGLE = 30f;
	
	public static float[] RANGE_ATTACK_CHANCE1 = { 0.1f, 0.1f, 0.1f };
	public static float[] RANGE_ATTACK_CHANCE2 = { 0.1f, 0.1f, 0.1f };
	
	// 跟Dead Eye的地面冲刺差不多.
	public static sDashAttack DASH_ATTACK = new sDashAttack()
	{
		DASH_LOCK_DISTANCE = 24f,
		DASH_OVER_DISTANCE = 5f,        // 终点到墙壁的最短距离.
		DASH_STOP_DISTANCE = 2.0f,
		DASH_KNOCK_SPEED = 0.15f,
		DASH_SPEED = new float[]{30f, 30f, 30f},
		DASH_SPEED1 = new float[]{30f, 30f, 30f},
		DASH_HIT_RADIUS = 5f,        
	};

    // 玩家Boss增强
    public static float[] FROST_STONE_PLAYER_BOSS_ANIMATION_SPEED = { 1.2f, 2f, 2.2f, 2f, 2f, 1f};
}
