/// <summary>
/// Vehicle kinds run from 0 to 6; NA is -1 and NUM equals seven.
/// </summary>
public enum EVehicleType
{
	NA = -1,
	UNCC_TURRET,
	RPG_TURRET,
	ATV_MINI,
	ATV_LASER,
	UNCC_TURRET_FOR_MISSION,
	LONG_SWORD,
	LONG_SWORD_CANNON,
	NUM,
	ATV_BIG
}
