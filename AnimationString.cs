/*
 * Gathers animation clip names as shared string constants, so callers refer to a clip through one
 * name instead of repeating the literal. Two helpers build a directional fly clip name from a
 * MoveDirection. The values are lower case with underscores. A constant's name does not always
 * mirror its value.
 */
using UnityEngine;

public class AnimationString
{
	public const string BOSS_DASH02 = "boss_dash02";
	public const string Idle = "idle";
	public const string BOSS_DASH03 = "boss_dash03";
	public const string BOSS_ATTACK02 = "boss_attack02";
	public const string BOSS_DASH01 = "boss_dash01";
	public const string ENEMY_IDLE = "enemy_idle";
	public const string Fly = "fly";
	public const string Stand = "stand";
	public const string BOSS_ATTACK01 = "boss_attack01";
	public const string Attack = "attack";
	public const string BOSS_ATTACK03 = "boss_attack03";
	public const string ENEMY_DEAD = "enemy_dead";
	public const string FlyIdle = "fly_idle";
	public const string RunAttack = "run_attack";
	public const string SWVOID_ATTACK = "swvoid_attack";
	public const string Run = "run";
	public const string DEAD_EYE_X_RAY = "dead_eye_x_ray";
	public const string ENEMY_GOTHIT = "enemy_gothit";
	public const string Shop = "shop";
	public const string SLASHER_WEAPON_IDLE = "slasher_weapon_idle";
	public const string SWVOID_DASH = "swvoid_dash";
	/// <summary>
	/// Vehicle clips use short names with no prefix: VEHICLE_OPEN is "open" and VEHICLE_SHOOT is
	/// "shoot".
	/// </summary>
	public const string VEHICLE_OPEN = "open";
	public const string BOSS_STEP_BACK = "boss_step_back";
	public const string DEAD_EYE_4_RAY = "dead_eye_4_ray";
	public const string DEAD_EYE_ROOF_RUN = "dead_eye_roof_run";
	public const string DEAD_EYE_SHOULDER_RAY = "dead_eye_shoulder_ray";
	public const string Dead01 = "dead01";
	public const string ENEMY_JUMPING = "enemy_jumping";
	public const string ENEMY_JUMPSTART = "enemy_jumpstart";
	public const string ENEMY_RUN = "enemy_run";
	public const string RunAttackDown = "run_attack_down";
	public const string RunAttackUp = "run_attack_up";
	public const string SLASHER_EYE_EFFECT = "slasher_eye_effect";
	public const string SLASHER_RANGE01 = "slasher_range01";
	public const string SLASHER_RANGE02 = "slasher_range02";
	public const string SLASHER_WEAPON_ATTACK01 = "slasher_weapon_attack01";
	public const string SLASHER_WEAPON_ATTACK02 = "slasher_weapon_attack02";
	public const string SLASHER_WEAPON_DASH01 = "slasher_weapon_dash01";
	public const string SLASHER_WEAPON_DASH02 = "slasher_weapon_dash02";
	public const string SLASHER_WEAPON_DASH03 = "slasher_weapon_dash03";
	public const string SLASHER_WEAPON_RANGE01 = "slasher_weapon_range01";
	public const string SWVOID_IDLE_SP = "swvoid_idle_sp";
	public const string VEHICLE_SHOOT = "shoot";
	public const string DEAD_EYE_LEAP_ATTACK = "dead_eye_leap_attack";
	public const string DEAD_EYE_ROCK_ATTACK = "dead_eye_rock_attack";
	public const string DEAD_EYE_ROOF_DEAD = "dead_eye_roof_dead";
	public const string DEAD_EYE_ROOF_DOWN = "dead_eye_roof_down";
	public const string DEAD_EYE_ROOF_FALL = "dead_eye_roof_fall";
	public const string DEAD_EYE_ROOF_FALL_RECOVER = "dead_eye_roof_fall_recover";
	public const string DEAD_EYE_ROOF_IDLE = "dead_eye_roof_idle";
	public const string DEAD_EYE_ROOF_RANGE1 = "dead_eye_roof_range1";
	public const string DEAD_EYE_ROOF_RANGE2 = "dead_eye_roof_range2";
	public const string DEAD_EYE_ROOF_RANGE3 = "dead_eye_roof_range3";
	public const string DEAD_EYE_ROOF_RANGE4 = "dead_eye_roof_range4";
	public const string DEAD_EYE_ROOF_ROCK_ATTTACK = "dead_eye_roof_rock_atttack";
	public const string DEAD_EYE_ROOF_UP = "dead_eye_roof_up";
	public const string Dead02 = "dead02";
	/// <summary>
	/// These two values are also the suffixes GetDirectionString returns for Left and Right.
	/// </summary>
	public const string DIRECTION_LEFT = "left";
	public const string DIRECTION_RIGHT = "right";
	public const string ENEMY_ATTACK = "enemy_attack";
	public const string ENEMY_DEAD01 = "enemy_dead01";
	public const string ENEMY_JUMP = "enemy_jump";
	public const string ENEMY_RAGE = "enemy_rage";
	public const string GetOffCarrier = "get_off_carrier";
	public const string GetOnCarrier = "get_on_carrier";
	public const string Hurt = "hurt";
	public const string RailGun = "railgun";
	public const string RunAttackIdle = "run_attack_idle";
	public const string Show1 = "show1";
	public const string Show2 = "show2";
	public const string SLASHER_IDLE02 = "slasher_idle02";
	public const string SLASHER_WEAPON_ATTACKED = "slasher_weapon_attacked";
	public const string SLASHER_WEAPON_DROP = "slasher_weapon_drop";
	public const string SLASHER_WEAPON_GET = "slasher_weapon_get";
	public const string SLASHER_WEAPON_RUN = "slasher_weapon_run";
	public const string SLASHER_WEAPON_STEPBACK = "slasher_weapon_stepback";
	public const string STALKER_JUMP_ATTACK = "stalker_jump_attack";
	public const string STALKER_JUMP_CATCH = "stalker_jump_catch";
	public const string Start = "start";
	public const string Sword_Attack = "sword_attack";
	public const string SWVOID_ATTACK_SP = "swvoid_attack_sp";
	public const string SWVOID_IDLE = "swvoid_idle";
	public const string SWVOID_OPEN = "swvoid_open";
	public const string SWVOID_RUN = "swvoid_run";
	public const string SWVOID_SHOP = "swvoid_shop";

	/// <summary>
	/// Joins "fly" and the direction suffix with an underscore: Left gives "fly_left" and Backward
	/// gives "fly_back".
	/// </summary>
	public static string GetFlyAniString(MoveDirection dir)
	{
		return Fly + "_" + GetDirectionString(dir);
	}

	/// <summary>
	/// Backward maps to "back", Left and Right to their constants, and any other value to
	/// "forward".
	/// </summary>
	public static string GetDirectionString(MoveDirection dir)
	{
		switch (dir)
		{
		case MoveDirection.Backward:
			return "back";
		case MoveDirection.Left:
			return DIRECTION_LEFT;
		case MoveDirection.Right:
			return DIRECTION_RIGHT;
		}
		return "forward";
	}
}
