/// <summary>
/// Player status kinds from NO_MISSION 0 to PROTECTED_ITEM_HP 7.
/// </summary>
public enum MissionPlayerStatusType
{
	NO_MISSION,
	HP,
	COMBO,
	PRECISION,
	MOVE_DISTANCE,
	TIME,
	DAMAGE_TO_BOSS,
	PROTECTED_ITEM_HP
}
