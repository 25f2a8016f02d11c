/*
 * Unity tag strings used to find or identify scene objects by tag. Each constant must match a tag
 * defined in the project's tag list exactly, case included, or objects carrying that tag won't
 * match.
 */
using UnityEngine;

public class TagName
{
	/// <summary>
	/// These are plain strings compared exactly, so renaming a tag in the editor also requires
	/// changing the matching constant here.
	/// </summary>
	public const string PLAYER_ROOT = "PlayerRoot";
	public const string MISSION_PROTECTED_ITEM = "MissionProtectedItem";
	public const string VEHICLE_ROOT = "VehicleRoot";
	public const string ENEMY_ROOT = "EnemyRoot";
	public const string MISSION_ACTION_BOSS = "MissionActionBoss";
	public const string MISSION_BOMB = "MissionBomb";
	public const string MISSION_DESTINATION = "MissionDestination";
	public const string MISSION_ENEMY_BASE = "MissionEnemyBase";
	public const string PVP_DOMINATION_POINT = "PvpDominationPoint";
	public const string DESTRUCTIBLE = "Destructible";
	public const string MISSION_ENEMY_AREA = "MissionEnemyArea";
	/// <summary>
	/// Respawn is one of Unity's built-in tags, so it exists without being added to the tag list.
	/// </summary>
	public const string RESPAWN = "Respawn";
	public const string ACTION_ENEMY_ROUTE = "ActionEnemyRoute";
	public const string BOSS_SPAWN_POINT = "BossSpawnPoint";
	public const string FLAG_RESPAWN = "FlagRespawn";
	public const string FUNNEL = "Funnel";
	public const string MISSION_ACTION_CAMERA = "MissionActionCamera";
	public const string MISSION_ACTION_OBJECT = "MissionActionObject";
	public const string MISSION_ACTION_PICKUP = "MissionActionPickup";
	public const string MISSION_ACTION_VFX = "MissionActionVfx";
	public const string MISSION_DESTRUCTION = "MissionDestruction";
	public const string MISSION_POWER_CHARGER = "MissionPowerCharger";
	public const string PICKUP_VEHICLE = "PickupVehicle";
	public const string SELF_DESTRUCTION = "SelfDestruction";
	public const string SLASHER_STICK = "SlasherStick";
	public const string SWVOID_DEFAULT_SPAWN_POINT = "SwvoidDefaultSpawnPoint";
}
