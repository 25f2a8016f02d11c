/// <summary>
/// Weapon kinds numbered by position, from NoGun 0 to ChargeDoublePistol 20; append new kinds to
/// keep existing values.
/// </summary>
public enum WeaponType
{
	NoGun,
	AssaultRifle,
	ShotGun,
	RPG,
	LaserShotGun,
	LaserRifle,
	TwinRPG,
	Sniper,
	TrackingRPG,
	BowSword,
	RailGun,
	DoublePistol,
	UltraSniper,
	Fist,
	QuadrupleFist,
	UltraSniper_Exp,
	Sword,
	SplitRPG,
	MachineGun,
	Myth370Fist,
	ChargeDoublePistol,
	NONE
}
