/// <summary>
/// Codes for three weapon data kinds, with fixed, non-consecutive values.
/// </summary>
public enum WeaponDataType
{
	GUN_ID = 1,
	ATTACK_FREQUENCY = 3,
	WEAPON_SPEED = 11
}
