/// <summary>
/// Avatar slot indices; only foot armor and weapon are defined.
/// </summary>
public enum AvatarIndex
{
	FOOT_ARMOR = 3,
	WEAPON = 5
}
