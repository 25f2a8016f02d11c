/// <summary>
/// Co-op boss action codes; AbsorbOrb is 6.
/// </summary>
public enum BossCoopActionType
{
	AbsorbOrb = 6
}
