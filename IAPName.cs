/// <summary>
/// Purchase names numbered by position, ROOKIE 0 to M4000 8; None is 9 and Restore is 10.
/// </summary>
public enum IAPName
{
	ROOKIE,
	SERGEANT,
	M10,
	M24,
	M72,
	M168,
	M666,
	M1430,
	M4000,
	None,
	Restore
}
