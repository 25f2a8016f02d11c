/// <summary>
/// Names the six equipment slots, from head to weapon.
/// </summary>
public enum EquipmentType
{
	HEAD,
	BODY,
	ARM,
	FOOT,
	BAG,
	WEAPON
}
