/// <summary>
/// Armor type values; only the foot type, 3, is defined.
/// </summary>
public enum ArmorType
{
	ARMOR_TYPE_FOOT = 3
}
