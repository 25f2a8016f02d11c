/// <summary>
/// Player damage kinds: NORMAL at 0, then BULLET, ENERGY, EXPLOSION and MELEE.
/// </summary>
public enum PlayerDamageType
{
	NORMAL,
	BULLET,
	ENERGY,
	EXPLOSION,
	MELEE,
	PLAYERDAMAGETYPE_NONE = NORMAL,
	PHYSICAL = NORMAL,
	BLUNT = NORMAL
}
