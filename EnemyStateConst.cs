/// <summary>
/// Declares no members, so it holds no constants or state.
/// </summary>
public class EnemyStateConst
{
}
