/// <summary>
/// Kinds of gun damage; BULLET has value 0 and BELLE has value 1.
/// </summary>
public enum GunDamageType
{
	BULLET,
	BELLE
}
