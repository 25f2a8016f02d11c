/*
 * Tuning tables for the Cerberlisk boss, read as static fields. Arrays with three entries are
 * indexed by the boss's mind state.
 */
using UnityEngine;

public class CerberliskParameter : BossParameter
{
	/// <summary>
	/// Cast to int and passed with the singleton to SetDamageInfo and the touch setup, to select
	/// each attack's damage entry.
	/// </summary>
	public enum EDamageType
	{
		TOUCH,
		MELEE_ATTACK01,
		MELEE_ATTACK02,
		THREE_HIT_ATTACK,
		FIRE_BALL,
		BIG_FIRE_BALL,
		MOUTH_ATTACK,
		DASH,
	}

	/// <summary>
	/// The single shared instance that the skills receive as their damage-info source.
	/// </summary>
	public static CerberliskParameter me = new CerberliskParameter();
	public static CerberliskParameter GetInstance()
	{
		return me;
	}

	// 常态参数.
	public static float MELEE_ATTACK_RADIUS = 8.0f;
	/// <summary>
	/// Squared to 400 in Cerberlisk: beyond this distance the boss never pushes and only chases.
	/// </summary>
	public static float RANGE_ATTACK_RADIUS = 20.0f;
	public static float TURN_SPEED = 0.06f;
	/// <summary>
	/// Only entry 0 is used by Cerberlisk.Init, as the starting run speed.
	/// </summary>
	public static float[] RUN_SPEED = {9.0f, 11.0f, 12.0f};
	public static float TOUCH_RADIUS = 3.5f;
	public static float TOUCH_KNOCK_SPEED = 0.06f;
	/// <summary>
	/// Seconds the boss waits in idle before deciding, by mind state; the boss waits less the
	/// higher the state.
	/// </summary>
	public static float[] IDLE_TIME = {0.8f, 0.5f, 0.4f};
	public static float HP_PERCENTAGE_TO_RAGE = 0.5f;
	public static float HP_PERCENTAGE_PER_HIT = 0.15f;

	/// <summary>
	/// Step back after 2 melee hits (not in hard mode) or 4 melee attacks used.
	/// </summary>
	public static sStepBack STEP_BACK = new sStepBack()
	{
		TRIGGER_STEP_BACK_MELEE_ATTACK_HIT_NUM = 2,
		TRIGGER_STEP_BACK_MELEE_ATTACK_NUM = 4,
		MINIMUM_DISTANCE_BEFORE_WALL = 4.0f,
		BACK_DISTANCE = 16.0f,
		BACK_MAXIMUM_SPEED = 6.0f,
		BACK_MINIMUM_SPEED = 0.8f,
		BACK_TIME = 0.16f,
	};

	/// <summary>
	/// The dash hit radius and knock speed are also read by Skill.Init for DashAttackSkill.
	/// </summary>
	public static sDashAttack DASH_ATTACK = new sDashAttack()
	{
		DASH_LOCK_DISTANCE = 24f,
		DASH_OVER_DISTANCE = 5f,
		DASH_STOP_DISTANCE = 2.0f,
		DASH_KNOCK_SPEED = 0.15f,
		DASH_SPEED = new float[]{30f, 30f, 30f},
		DASH_SPEED1 = new float[]{30f, 30f, 30f},
		DASH_HIT_RADIUS = 5f,
	};

	// 近战攻击.
	public static float[] MELEE_ATTACK_CHANCE1 = { 0.1f, 0.1f, 0.1f };
	/// <summary>
	/// Each column i of CHANCE1 to CHANCE3 becomes row i of mMeleeAttackChances, so with all
	/// entries at 0.1 each attack has the same weight.
	/// </summary>
	public static float[] MELEE_ATTACK_CHANCE2 = { 0.1f, 0.1f, 0.1f };
	public static float[] MELEE_ATTACK_CHANCE3 = { 0.1f, 0.1f, 0.1f };
	/// <summary>
	/// Check-time windows, as two-component vectors, for the skills' hit checks.
	/// </summary>
	public static Vector2 MELEE_ATTACK_CHECK_TIME1 = new Vector2(0.3f, 0.7f);
	public static float MELEE_ATTACK_KNOCK_SPEED1 = 0.1f;
	public static Vector2 MELEE_ATTACK_CHECK_TIME2 = new Vector2(0.3f, 0.7f);
	public static float MELEE_ATTACK_KNOCK_SPEED2 = 0.1f;
	public static Vector2 MOUTH_ATTACK_CHECK_TIME = new Vector2(0.2f, 0.5f);
	/// <summary>
	/// One window per hit of the three-hit combo, indexed 0 to 2 by CreateThreeHitAttack.
	/// </summary>
	public static Vector2[] THREE_ATTACK_CHECK_TIME = { new Vector2(0.2f, 0.6f), new Vector2(0.2f, 0.6f), new Vector2(0.2f, 0.6f) };
	public static float THREE_ATTACK_KNOCK_SPEED = 0.1f;
	public static float THREE_ATTACK_ROTATE_SPEED1 = 0.3f;
	public static float THREE_ATTACK_ROTATE_SPEED2 = 0.3f;
	public static float THREE_ATTACK_ROTATE_SPEED3 = 0.3f;

	// 吹风.
	public static float[] PUSH_CHANCE = { 0.3f, 0.3f, 0.3f };
	/// <summary>
	/// Check-time window for the push.
	/// </summary>
	public static Vector2 PUSH_TIME = new Vector2(0.3f, 0.85f);
	/// <summary>
	/// Already squared: 400 is a 20 unit radius, the same as RANGE_ATTACK_RADIUS.
	/// </summary>
	public static float PUSH_RADIUS_SQR = 400f;
	public static float PUSH_ANGLE = 60f;
	/// <summary>
	/// Indexed by mind state through Cerberlisk.GetPushSpeed.
	/// </summary>
	public static float[] PUSH_SPEED = { 8f, 10f, 12f };

	// 火球.
	public static int THREE_FIRE_BALL_TIMES = 3;
	/// <summary>
	/// One entry for each of the THREE_FIRE_BALL_TIMES volleys.
	/// </summary>
	public static float[] THREE_FIRE_BALL_TIME = { 0.3f, 0.45f, 0.6f };
	public static int THREE_FIRE_BALL_NUM = 3;
	public static int THREE_FIRE_BALL_ANGLE = 15;
	public static float THREE_FIRE_BALL_SPEED = 25f;
	public static float THREE_FIRE_BALL_ROTATE_SPEED = 0.3f;

	// 吸气火球.
	public static Vector2 BREATHE_FIRE_BALL_TIME = new Vector2(0.2f, 0.5f);
	/// <summary>
	/// One entry per mind state.
	/// </summary>
	public static float[] BREATHE_FIRE_BALL_FIRE_TIME = { 0.6f, 0.7f, 0.8f };
	public static float BREATHE_FIRE_BALL_ROTATE_SPEED = 0.3f;
	/// <summary>
	/// Already squared: 400 is a 20 unit radius.
	/// </summary>
	public static float BREATHE_IN_RADIUS_SQR = 400f;
	public static float BREATHE_IN_ANGLE = 60f;
	public static float BREATHE_IN_SPEED = 8f;

	// 大火球.
	public static float BIG_FIRE_BALL_TRIGGER_TIME = 0.55f;
	public static float BIG_FIRE_BALL_SPEED = 30f;
	/// <summary>
	/// Passed to the big fireball's ExplodeRadius and squared there, to 25.
	/// </summary>
	public static float BIG_FIRE_BALL_EXPLODE_RADIUS = 5f;
	public static float BIG_FIRE_BALL_DOT_DURATION = 5f;
	public static float BIG_FIRE_BALL_ROTATE_SPEED = 0.5f;

	public static float DASH_ROTATE_SPEED = 0.3f;

	// 玩家Boss增强
	public static float[] CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED = { 1.2f, 1.2f, 1.5f, 1.2f, 1.5f, 1.2f, 1.2f };
}
