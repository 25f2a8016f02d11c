/// <summary>
/// Teams Blue 0 and Red 1; TeamCount equals two.
/// </summary>
public enum TeamName
{
	Blue, TEAM_BLUE = Blue,
	Red, TEAM_RED = Red,
	TeamCount
}
