/*
 * Holds the Slasher boss's tuning values as public static fields: timings, distances, speeds,
 * radii, angles, knock speeds and attack probabilities, with separate fields for the weapon-held
 * variants. None of the fields are readonly, so any code can change them at run time and every
 * reader sees the change at once. Several values are three-entry arrays, while the animation-speed
 * array has six entries, so callers must index within each array's own length. One shared instance
 * is created when the class loads and GetInstance returns it, but the tuning values belong to the
 * type rather than to that instance.
 */
using UnityEngine;

/// <summary>
/// Deriving from BossParameter lets the shared instance be passed wherever that base type is
/// expected.
/// </summary>
public class SlasherParameter : BossParameter
{

	public SlasherParameter()
	{
	}

	/// <summary>
	/// Built by the static initializer before the type is first used; because the field is public
	/// and not readonly, reassigning it changes what every later GetInstance call returns.
	/// </summary>
	public static SlasherParameter me = new SlasherParameter();

	public static float TURN_SPEED = 0.06f;
	/// <summary>
	/// Paired with MELLE_ATTACK_MAX_COUNT as the lower and upper ends of one range (3 and 5), so
	/// keep the minimum no larger than the maximum.
	/// </summary>
	public static int MELEE_ATTACK_MIN_COUNT = 3; 
	public static int MELLE_ATTACK_MAX_COUNT = 5; 

	/// <summary>
	/// Each MIN_ array pairs by index with its MAX_ array: index 0 gives 0.4 to 0.8, indices 1 and
	/// 2 give 0.2 to 0.4, so both arrays need the same length and min no larger than max at every
	/// index.
	/// </summary>
	public static float[] MIN_IDLE_TIME = {0.4f, 0.2f,0.2f};
	public static float[] MAX_IDLE_TIME = {0.8f, 0.4f, 0.4f};

	public static float[] MIN_WEAPON_IDLE_TIME = {0.4f,0.2f,0.2f};
	public static float[] MAX_WEAPON_IDLE_TIME = {0.8f,0.4f,0.4f};

	public static float MAX_WEAPON_ON_TIME = 30.0f;
	public static float MAX_WEAPON_OFF_TIME = 15.0f;

	public static float MAX_CATCHING_TIME = 5.0f;

	/// <summary>
	/// These probabilities are written in the tens (70.0, 20.0) rather than as fractions like the
	/// 0.4 chances in the other parameter classes here, so the two scales must not be mixed.
	/// </summary>
	public static float[] PROBABILITY_SINGLE_ATTACK = {70.0f,70.0f,70.0f};
	public static float[] PROBABILITY_CATCHING = {20.0f,20.0f,20.0f};
	public static float[] PROBABILITY_RAIN = {45.0f,45.0f,45.0f};
	public static float[] PROBABILITY_LEAP = {70.0f,70.0f,70.0f};

	public static float[] WEAPON_PROBABILITY_SINGLE_ATTACK = {70.0f,70.0f,70.0f};
	public static float[] WEAPON_PROBABILITY_CATCHING = {20.0f,20.0f,20.0f};
	public static float[] WEAPON_PROBABILITY_RAIN = {35.0f,35.0f,35.0f};
	public static float[] WEAPON_PROBABILITY_WAVE = {65.0f,65.0f,65.0f};

	public static float MELEE_ATTACK_DISTANCE = 8.0f;
	public static float DASH_ATTACK_DISTANCE = 28.0f;
	public static float GROUP_ATTACK_DISTANCE = 8.0f;
	public static float WEAPON_MELEE_ATTACK_DISTANCE = 7.0f;
	public static float WEAPON_GROUP_ATTACK_DISTANCE = 8.0f;

	public static float CATCHING_SPEED = 8.0f;
	public static float GET_WEAPON_DASH_SPEED = 20.0f;

	public static float HP_PERCENTAGE_PER_HIT = 0.13f;
	/// <summary>
	/// Both values are below 1, so they are fractions rather than whole-number percentages.
	/// </summary>
	public static float HP_PERCENTAGE_TO_RAGE = 0.61f;

	public static float MINIMUM_DISTANCE_BEFORE_WALL = 2.0f;

	public static float TOUCH_RADIUS = 3.5f;
	public static float TOUCH_KNOCK_SPEED = 0.06f;

	public static float MELEE_ATTACK01_KNOCK_SPEED = 0.06f;
	public static float MELEE_ATTACK02_KNOCK_SPEED = 0.06f;

	public static float WEAPON_ATTACK01_KNOCK_SPEED = 0.1f;
	public static float WEAPON_ATTACK02_KNOCK_SPEED = 0.1f;
	public static float WEAPON_ATTACK01_RADIUS = 9.0f;
	public static float WEAPON_ATTACK02_RADIUS = 9.0f;
	public static float WEAPON_ATTACK01_ANGLE = 30.0f;
	/// <summary>
	/// At the same 9.0 radius, the second weapon attack spans twice the angle of the first (60
	/// against 30).
	/// </summary>
	public static float WEAPON_ATTACK02_ANGLE = 60.0f;

	/// <summary>
	/// Related distances: the lock distance (24) is below DASH_ATTACK_DISTANCE (28), and the stop
	/// distance (10) is above MELEE_ATTACK_DISTANCE (8), so changing one value can upset that
	/// ordering.
	/// </summary>
	public static float DASH_LOCK_DISTANCE = 24.0f;
	public static float DASH_OVER_DISTANCE = 5.0f;
	public static float DASH_STOP_DISTANCE = 10.0f;
	public static float DASH_KNOCK_SPEED = 0.15f;
	/// <summary>
	/// Unlike WEAPON_DASH_SPEED, the unarmed dash speed is a three-entry array: 11.0 at index 0 and
	/// 13.0 at indices 1 and 2.
	/// </summary>
	public static float[] DASH_SPEED = {11.0f,13.0f,13.0f};
	public static float DASH_CHECK_RADIUS = 6.0f;
	public static float DASH_SECTOR_RADIUS = 7.0f;
	public static float DASH_SECTOR_ANGLE = 30.0f;

	public static float WEAPON_DASH_KNOCK_SPEED = 0.15f;
	public static float WEAPON_DASH_SPEED = 12.0f;
	public static float WEAPON_DASH_CHECK_RADIUS = 6.0f;
	public static float WEAPON_DASH_SECTOR_RADIUS = 7.0f;
	public static float WEAPON_DASH_SECTOR_ANGLE = 30.0f;

	public static float RAIN_SPEED = 23.0f;
	public static float RAIN_EXPLODE_TIME = 3.0f;
	public static float RAIN_EXPLODE_RADIUS = 4.0f;
	public static float RAIN_INTERVAL = 0.05f;
	public static float RAIN_HORIZONTAL_RANGE = 16.0f;
	public static float RAIN_VERTICAL_UP_RANGE = 4.0f;
	/// <summary>
	/// With the down range at 0.0, the vertical spread is 4.0 upward and none downward.
	/// </summary>
	public static float RAIN_VERTICAL_DOWN_RANGE = 0.0f;

	public static float LEAP_KNOCK_SPEED = 0.15f;
	public static float LEAP_OVER_DISTANCE = 3.0f;
	/// <summary>
	/// Maximum 1.2 and minimum 0.7 form one range, so keep the minimum below the maximum, as with
	/// the BACK_ speeds.
	/// </summary>
	public static float LEAP_MAXIMUM_SPEED = 1.2f;
	public static float LEAP_MINIMUM_SPEED = 0.7f;
	public static float LEAP_TIME = 0.3f;
	public static float LEAP_CHECK_RADIUS = 6.6f;
	public static float LEAP_SECTOR_RADIUS = 7.0f;
	public static float LEAP_SECTOR_ANGLE = 30.0f;

	public static float WAVE_OFFSET = 4.7f;
	public static float WAVE_RADIUS = 7.5f;
	public static float WAVE_KNOCK_SPEED = 0.15f;
	public static float WAVE_LIGHT_KNOCK_SPEED = 0.04f;

	/// <summary>
	/// Declared int, unlike most speeds here, so it can hold only whole values.
	/// </summary>
	public static int WEAPON_BLADE_SPEED = 18;
	public static float WEAPON_BLADE_ANGLE = 30.0f;
	public static int WEAPON_BLADE_WIND_NUMBER1 = 3;
	public static int WEAPON_BLADE_WIND_NUMBER2 = 4;

	public static float WEAPON_DROP_MOVE_SPEED = 36.0f;
	public static float WEAPON_DROP_ROTATE_SPEED = 1080.0f;
	public static float WEAPON_DROP_KNOCK_SPEED = 0.1f;

	public static float BACK_DISTANCE = 16.0f;
	public static float BACK_MAXIMUM_SPEED = 6.0f;
	public static float BACK_MINIMUM_SPEED = 0.8f;
	public static float BACK_TIME = 0.16f;
	public static float BACK_KNOCK_SPEED = 0.15f;
	public static float BACK_CHECK_RADIUS = 4.0f;

	public static float WEAPON_BACK_KNOCK_SPEED = 0.15f;
	public static float WEAPON_BACK_CHECK_RADIUS = 4.0f;

	public static float SPECIAL_LEAVE_TIME = 25.0f;
	public static float SPECIAL_MAX_IDLE_TIME = 0.5f;
	public static float SPECIAL_MAX_CATCHING_TIME = 3.0f;
	public static float SPECIAL_GOTHIT_INTERVAL = 15.0f;
	public static float SPECIAL_APPEAR_SPEED = 20.0f;
	public static float SPECIAL_LEAVE_SPEED = 20.0f;
	public static float SPECIAL_ATTACK_RADIUS = 10.0f;

	public static float SPECIAL_PROBABILITY_BLADE = 33.0f;
	public static float SPECIAL_PROBABILITY_WAVE = 66.0f;

	/// <summary>
	/// Has six entries, unlike the three-entry arrays above, so it does not share their index
	/// range.
	/// </summary>
	public static float[] SLASHER_PLAYER_BOSS_ANIMATION_SPEED = {1.5f, 1.5f, 2.0f, 2.0f, 1.5f, 1.8f};

	/// <summary>
	/// Members take the values 0 (TOUCH) through 15 (WEAPON_BACK) in declaration order, so
	/// inserting or reordering a member shifts the number of every member after it.
	/// </summary>
	public enum EDamageType
	{
		TOUCH,
		MELEE_ATTACK01,
		MELEE_ATTACK02,
		WEAPON_ATTACK01,
		WEAPON_ATTACK02,
		DASH,
		WEAPON_DASH,
		RAIN_EXPLODE,
		LEAP,
		WAVE_ROUND,
		WAVE_DIRECT,
		WEAPON_WAVE_DIRECT,
		WEAPON_BLADE,
		WEAPON_DROP,
		BACK,
		WEAPON_BACK
	}

	/// <summary>
	/// Returns the static me field as it stands, so it returns null if me has been set to null.
	/// </summary>
	public static SlasherParameter GetInstance()
	{
		return me;
	}
}
