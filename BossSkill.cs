/// <summary>
/// Boss skill data with a move sound name that defaults to empty.
/// </summary>
public class BossSkill
{
	public string MoveAudioName = string.Empty;

	public BossSkill()
	{
	}
}
