/// <summary>
/// Spawn mission kinds: NORMAL at 0 and EVENT at 1.
/// </summary>
public enum SpawnMissionType
{
	NORMAL,
	EVENT
}
