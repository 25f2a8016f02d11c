/// <summary>
/// Names six avatar slots, numbered 0 to 5 in declaration order, from HEAD to WEAPON.
/// </summary>
public enum PlayerAvatarCate
{
	HEAD,
	BODY,
	CHEST,
	LEG,
	BACK,
	WEAPON
}
