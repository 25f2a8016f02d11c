/// <summary>
/// Equipment body slots, with Unequipable for items that fit none.
/// </summary>
public enum BodyType
{
	Head,
	Body,
	Arm,
	Foot,
	Bag,
	Weapon,
	Unequipable
}
