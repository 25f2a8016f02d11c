/// <summary>
/// Hit animation kinds; HEAL is the only member, with value 0.
/// </summary>
public enum HIT_ANIMATION_TYPE
{
	HEAL
}
