/// <summary>
/// Holds three static integers named for an equipment id, fire rate and speed.
/// </summary>
public class DataStructEquip
{
	public static int ID = 1;
	public static int WEAPON_FIRE_RATE = 3;
	public static int WEAPON_SPEED = 11;
}
