/// <summary>
/// Two bullet kinds as an enum: Ray is 0 and Projectile is 1.
/// </summary>
public enum BulletType
{
	Ray,
	Projectile
}
