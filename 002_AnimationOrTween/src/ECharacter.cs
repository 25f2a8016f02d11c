public enum ECharacter
{
	NONE
}
