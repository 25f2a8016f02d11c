/// <summary>
/// Playing states numbered by position: Playing 0, Win 1, Dead 2.
/// </summary>
public enum PlayingState
{
	Playing,
	Win,
	Dead
}
