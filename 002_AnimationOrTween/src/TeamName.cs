/// <summary>
/// Teams Blue 0 and Red 1; TeamCount equals two.
/// </summary>
public enum TeamName
{
	Blue,
	Red,
	TeamCount
}
