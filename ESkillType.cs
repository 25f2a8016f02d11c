/// <summary>
/// Skill kinds with fixed numeric values: VOID_STEEL_ARMOR is 1, VOID_AUTO_PICKUP is 2.
/// </summary>
public enum ESkillType
{
	VOID_STEEL_ARMOR = 1,
	VOID_AUTO_PICKUP = 2
}
