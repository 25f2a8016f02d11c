/// <summary>
/// Button kinds numbered by position, from PurchaseEquip 0 to ChangePage 3.
/// </summary>
public enum NGUIButtonType
{
	PurchaseEquip,
	Equip,
	Exit,
	ChangePage
}
