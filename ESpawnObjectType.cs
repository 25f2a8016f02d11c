/// <summary>
/// Spawnable object kinds numbered by position, from BOMB at 0 to HOOK at 10.
/// </summary>
public enum ESpawnObjectType
{
	BOMB = 0,
	FLASH,
	MISSLE,
	NUCLEAR,
	SLOW_AREA,
	TRIPPLE_MISSLE,
	SMALL_MISSLE,
	MINE,
	IMPACT_WAVE,
	SLOW_BOMB,
	HOOK,
	NORMAL_BOMB = BOMB
}
