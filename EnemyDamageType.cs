/// <summary>
/// Enemy damage kinds: Normal 0, Sputtering 1, Explosion 2.
/// </summary>
public enum EnemyDamageType
{
	Normal,
	Sputtering,
	Explosion
}
