/// <summary>
/// Gives the single member, Dead, the fixed value 4.
/// </summary>
public enum EnemyCoopCmd
{
	Dead = 4
}
