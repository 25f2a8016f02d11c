/// <summary>
/// Loot kinds with NONE at 0; NUM follows PICKUP and equals four.
/// </summary>
public enum LootType
{
	NONE,
	MONEY,
	VEHICLE,
	PICKUP,
	NUM
}
