/// <summary>
/// Game states numbered by position, from Playing 0 to GameOverUILose 3.
/// </summary>
public enum GameState
{
	Playing,
	SwitchBossLevel,
	GameOverUIWin,
	GameOverUILose
}
