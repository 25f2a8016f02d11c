/// <summary>
/// Vehicle weapon kinds numbered by position from 0 to 3.
/// </summary>
public enum EVehicleWeaponType
{
	ATV_MINI_ASSAULT_RIFLE,
	ATV_MINI_RPG,
	ATV_MINI_SAW,
	UNCC_TURRET_MACHINE_GUN
}
