/// <summary>
/// Enemy spawn kinds numbered by position, from NORMAL 0 to BOSS 5.
/// </summary>
public enum EnemySpawnType
{
	NORMAL,
	MERGE,
	EVENT_NORMAL,
	EVENT_MERGE,
	SPECIAL,
	BOSS
}
