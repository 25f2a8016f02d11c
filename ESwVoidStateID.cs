/// <summary>
/// States numbered by position, with NO_STATE at 0, IDLE at 1 and HEAVY_SHIELD last at 9.
/// </summary>
public enum ESwVoidStateID
{
	NO_STATE,
	IDLE,
	SOLDIER_ATTACK,
	DEMOMAN_EXPLODE,
	MEDIC_HEAL,
	SPY_INVISIBLE,
	SCOUT_DASH,
	SOLDIER_CHANGE_TARGET,
	AUTO_PICKUP,
	HEAVY_SHIELD
}
