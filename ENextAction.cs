/// <summary>
/// Follow-up action codes with explicit values: None is zero, CoopDead is one.
/// </summary>
public enum ENextAction
{
	None = 0,
	CoopDead = 1
}
