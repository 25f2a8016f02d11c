/// <summary>
/// UI statuses numbered by position, with None at 0 ahead of three named screens.
/// </summary>
public enum GameUIStatus
{
	None,
	UIRader,
	HUD,
	StoryDialog
}
