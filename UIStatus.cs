/// <summary>
/// STAGE takes its value from GamePhaseType.Battle as a constant.
/// </summary>
public class UIStatus
{
	public const int STAGE = GamePhaseType.Battle;
}
