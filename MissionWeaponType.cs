/// <summary>
/// Mission weapon kinds: NO_MISSION 0, NO_GUN 1, up to SPECIAL_GUN 10.
/// </summary>
public enum MissionWeaponType
{
	NO_MISSION,
	NO_GUN,
	ASSAULT_RIFLE,
	SHOTGUN,
	RPG,
	LASER_RIFLE,
	BOW_SWORD,
	FIST,
	SNIPER,
	RAIL_BLASTER,
	SPECIAL_GUN
}
