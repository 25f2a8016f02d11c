/*
 * Holds creature skill timing and damage settings, with a melee subclass whose area setters also
 * store squared radii and a converted angle.
 */
using UnityEngine;

public class CreatureSkill
{
	public Vector2	CheckTime;
	public float	Interval	= 99;
	
	public byte		DamageType	= byte.MaxValue;
	public int		Damage;
	public PlayerDamageType	PlayerDamageType;
}

public class CreatureMeleeAttackSkill : CreatureSkill
{
	public string		AnimationName;
	public Collider[]	Colliders;
	public float		KnockDownSpeed;
	public Vector2		KnockDownCheckTime = new Vector2(0, 1);

	#region Attack area
	private float	mHitRadius;
	public float	HitRadiusSqr;

	private float	mRadius;
	public float	RadiusSqr;
	public float	AngleRad;

	public float Angle
	{
		// Stores half the supplement in radians; for example, 90 degrees gives (180 - 90) / 2 = 45
		// degrees, about 0.785.
		set { AngleRad = Mathf.Deg2Rad * (180 - value) / 2; }
	}

	public float Radius
	{
		get { return mRadius; }
		set
		{
			mRadius		= value;
			// The squared copy is refreshed on every set.
			RadiusSqr	= value * value;
		}
	}

	public float HitRadius
	{
		get { return mHitRadius; }
		set
		{
			mHitRadius		= value;
			HitRadiusSqr	= value * value;
		}
	}

	public void SetDamageInfo(BossParameter param, int type)
	{
		// DamageType stays byte.MaxValue until this runs, and type must be a valid DAMAGE_TYPES
		// index.
		DamageType = (byte)type;
		Damage = param.GetDamage(type);
		PlayerDamageType = param.DAMAGE_TYPES[type];
	}
	#endregion
}
