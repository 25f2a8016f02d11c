/// <summary>
/// Self-destructing object kinds: STONE at 0 and FENCE at 1.
/// </summary>
public enum SelfDestructionObjectType
{
	STONE,
	FENCE
}
