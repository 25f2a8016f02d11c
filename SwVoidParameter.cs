/*
 * Holds tuning values for void companions, grouped by void type and by shared follow, attack,
 * pickup and skill behaviour. All of them are static and read by name from other code. The few
 * marked const are fixed at compile time and copied into the code that uses them. The static
 * fields can be reassigned at runtime, and every reader sees the change.
 */
using UnityEngine;

public class SwVoidParameter
{
	// soldier
	public static string               SoldierCenterBone          = "VoidEntity/Point00";
	// scout
	public static string               ScoutCenterBone            = "VoidEntity/Bone01";
	// medic
	public static string               MedicCenterBone            = "VoidEntity/Bone01";
	// heavy
	public static string               HeavyCenterBone            = "VoidEntity/Bone01";
	// demoman
	public static string               DemomanCenterBone          = "VoidEntity/Point01";
	/// <summary>
	/// Being const, these four cannot be reassigned, and their values are compiled into every
	/// caller, so changing them means rebuilding the code that reads them.
	/// </summary>
	public const  float                VOID_DEMOMAN_EXPLODE_RADIUS  = 7F;
	public const  float                VOID_DEMOMAN_ATTRACT_RADIUS  = 10F;
	public const  float                ATTRACT_ENEMY_SPEED          = 10F;
	public const  float                ATTRACT_PLAYER_SPEED         = 6F;
	// follow and attack
	public static float                DISTANCE_CLOSE             = 1.5F;
	public static float                DISTANCE_MIDDLE            = 5F;
	public static float                DISTANCE_FAR               = 15F;
	public static float                SPEED                      = 5F;
	public static float                FAR_SPEED                  = 10F;
	/// <summary>
	/// Offset from the player's position, 0.5 right, 0.5 up and 1 back on the local axes as
	/// written.
	/// </summary>
	public static Vector3              DELTA_POSITION_OF_PLAYER   = new Vector3(0.5f,0.5f,-1f);
	public static float                Y_DEFAULT_OFFSET           = 2F;
	public static float                FLOATING_SPEED             = 0.5F;
	public static float                FLOATING_RANGE             = 0.5F;
	public static float                NO_CD                      = 3F;
	/// <summary>
	/// SwVoidSavedata.IsHighLevel compares a void's level against this, so level 3 or above counts
	/// as high.
	/// </summary>
	public static int                  HIGH_LEVEL                 = 3;
	public static float                AUTO_PICKUP_DISTANCE       = 30F;
	/// <summary>
	/// Skill enum values held as plain ints.
	/// </summary>
	public static int                  STEEL_ARMOR_SKILL          = (int)ESkillType.VOID_STEEL_ARMOR;
	public static int                  AUTO_PICKUP_SKILL          = (int)ESkillType.VOID_AUTO_PICKUP;
	public static float                AUTO_PICKUP_MAX_TIME       = 7F;
	public static float                AUTO_PICKUP_INTERVAL       = 1F;
	public static float				   ATTACK_RANGE				  = 10F;
	public static float				   ATTACK_ANGLE			      = 360;
	public static float				   CHECK_RANGE_WHEN_PLAYER_ATTACK	  = 30F;
	public static float				   CHECK_ANGLE_WHEN_PLAYER_ATTACK	  = 30F;
	/// <summary>
	/// Attack timing: a 10 interval, retargeting every 1.5, and a total attack time of 10.6, just
	/// under the 11 allowed for a hit target.
	/// </summary>
	public static float				   ATTACK_INTERVAL			= 10;
	public static float				   CHANGE_TARGET_INTERVAL	= 1.5F;
	public static float				   TOTAL_ATTACK_TIME		= 10.6F;
	public static float				   PLAYER_HAS_HIT_TARGET_MAX_TIME	= 11F;
	
	// trailblazer
	public static bool                 RESTORE_FIXED_HP           = true;
	public static float                HEAL_RATE                  = 0.1F;
	public static float                HEAL_AMOUNT                = 500;
	public static float                HEAL_COOLDOWN              = 1;
	public static float                HEAL_RADIUS                = 15;
	// spyer
	public static float                INVISIBLE_COOLDOWN         = 10;
	public static float                INVISIBLE_TIME             = 5;
	public static float                TURN_ALPHA_SPEED           = 1;
	public static float                ALPHA_PERCENT              = 0.1F;
	// pyro
	public static float                DASH_COOLDOWN              = 10;
	public static float                DASH_DISTANCE              = 10;
	public static float                VOID_DASH_SPEED            = 30;
	public static float                PLAYER_DASH_SPEED_RATE     = 8;
	public static float                VOID_DASH_GRAVITY          = 100;
	public static float                READY_DASH_TIME            = 0.2F;
	public static float                MAX_PLAYER_DASH_TIME       = 0.5F;
	public static float				   DASH_ATTACK_RADIUS		  = 3;
	// heavy
	public static float                SHIELD_DEFAULT_RADIUS      = 1;
	public static float                SHIELD_ENLARGE_RATE        = 6;
	public static float                HEAVE_VOID_DASH_RATE       = 5;
	public static float                SHIELD_EXPLODE_RADIUS      = 10;
	// demoman
	public static float                EXPLODE_COOLDOWN           = 2;
	public static float                EXPLODE_READY_TIME         = 1;
	public static float                EXPLODE_TIME               = 2;
}
