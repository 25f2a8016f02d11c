/// <summary>
/// Spawn origins numbered by position, from GROUND 0 to NEAR_PROTECT 4.
/// </summary>
public enum SpawnFromType
{
	GROUND,
	POINT,
	NEAR1,
	NEAR2,
	NEAR_PROTECT
}
