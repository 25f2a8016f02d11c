/// <summary>
/// Versus targets numbered by position: PVP 0, PVE 1, FRIENDS 2, ALL 3.
/// </summary>
public enum VSTarget
{
	PVP,
	PVE,
	FRIENDS,
	ALL
}
