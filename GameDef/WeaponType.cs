/*
 * Exposes the global WeaponType.NoGun inside the GameDef namespace.
 */
namespace GameDef
{
	public class WeaponType
	{
		public const global::WeaponType NoGun = global::WeaponType.NoGun;
	}
}
