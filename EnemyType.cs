/// <summary>
/// Enemy kinds from DRONE 0 to CRIMSON_QUEEN 13; NA is -1 and NUM is 14.
/// </summary>
public enum EnemyType
{
	NA = -1,
	DRONE,
	STALKER,
	SCORPION,
	BANELING,
	TANK,
	MYTH370,
	BIGBEE,
	DEMSTER,
	SPECIAL_SLASHER,
	SLASHER,
	DEAD_EYE,
	FROST_STONE,
	CERBERLISK,
	CRIMSON_QUEEN,
	NUM
}
