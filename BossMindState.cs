/// <summary>
/// AVERAGE names the RAGE1 mind state of EnemyBoss.
/// </summary>
public class BossMindState
{
	public const EnemyBoss.MindState AVERAGE = EnemyBoss.MindState.RAGE1;
}
