/// <summary>
/// Player buffs numbered by position, from PowerUp 0 to AttackShiled 5.
/// </summary>
public enum PlayerBuff
{
	PowerUp,
	SpeedUp,
	DefenceUp,
	AndromedaUp,
	HealthSteal,
	AttackShiled
}
