/// <summary>
/// Enumerates character kinds; NONE, with value zero, is its only member.
/// </summary>
public enum ECharacter
{
	NONE
}
