/// <summary>
/// Holds integer ids for the battle and mission-details phases.
/// </summary>
public class GamePhaseType
{
	public const int Battle = 1;
	public const int MissionDetails = 2;
}
