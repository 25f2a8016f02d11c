/// <summary>
/// Six kinds numbered 0 to 5; COUNT follows them and equals six.
/// </summary>
public enum ESwVoidType
{
	DEMOMAN,
	MEDIC,
	SOLDIER,
	SCOUT,
	HEAVY,
	SPY,
	COUNT
}
