/*
 * Base class for vehicle weapons that stores the settings from Init, the gun points and sparks,
 * and a time-based cooldown. Subclasses override the firing and effect hooks and check CoolDown
 * before shooting. CreateDamageProperty builds what each hit carries.
 */
using UnityEngine;
using System.Collections.Generic;

public class VehicleWeapon
{
    protected float mDamageRadius;
    protected float mAttackFrequency;
    protected PlayerDamageType mDamageType;
    protected float mBulletSpeed;
    protected Player mPlayer;
    protected float mDamage;
    protected float mLastAttackTime;
    protected EVehicleWeaponType mWeaponType;

    protected List<Transform> mGunPointTransformList = new List<Transform>();
    protected List<GameObject> mGunFireObjectList = new List<GameObject>();

    public string ExplodeSoundName { get; set; }

    public VehicleWeapon()
    {
    }

    public virtual void Attack()
    {
    }

    public virtual void StartLoopingSound()
    {
    }

    public virtual void EndLoopingSound()
    {
    }

	public Player GetPlayer()
	{
		return mPlayer;
	}

	public virtual void Init(Player player, float baseDamage, float damageRatio,
        float damageRadius, float attackFrequency, PlayerDamageType damageType, float bulletSpeed)
    {
        mPlayer = player;
        // Damage scales the player's hand-weapon damage by the ratio of the two attack intervals.
        // For example, base 10, ratio 0.5, weapon damage 40, attackFrequency 0.2 and weapon
        // interval 0.1 give 10 + 0.5*40*0.2/0.1 = 50.
        mDamage = baseDamage + damageRatio * mPlayer.GetWeapon().Damage * attackFrequency / mPlayer.GetWeapon().AttackFrequency;
		mDamageRadius = damageRadius;
		mAttackFrequency = attackFrequency;
		mDamageType = damageType;
		mBulletSpeed = bulletSpeed;
		// Backdating by one interval makes the weapon ready as soon as any time passes after Init,
		// since CoolDown needs a strictly greater gap.
		mLastAttackTime = Time.time - mAttackFrequency;
	}
    public void AddGunPoint(Transform t)
    {
        if (mGunPointTransformList == null)
        {
            mGunPointTransformList = new List<Transform>();
        }
        mGunPointTransformList.Add(t);
    }
    public virtual void CreateGunEffect()
    {
            
    }

    public virtual void AutoDestroyGunEffect()
    {
    }

    public virtual void StopGunEffect()
    {
    }

    public virtual void CreateTrajectory()
    {
        // This stamps the attack time so the cooldown restarts. Subclasses call it or set the time
        // themselves.
        mLastAttackTime = Time.time;
    }
    public bool CoolDown()
    {
        // mAttackFrequency acts as the minimum number of seconds between shots.
        return Time.time - mLastAttackTime > mAttackFrequency;
    }

    public virtual bool IsTypeOfLoopShooting()
    {
        return false;
    }

    public virtual DamageProperty CreateDamageProperty()
    {
        DamageProperty damage = new DamageProperty(mPlayer, (int)mDamage);
        damage.criticalAttack = false;
        if (mPlayer.IsLocal())
        {
            damage.isLocal = true;
        }
        else
        {
            damage.isLocal = false;
        }
        damage.wType = WeaponType.NoGun;
        damage.vehicleWeaponType = mWeaponType;
        damage.isVehicle = true;
        if (mPlayer.mVehicleState == EPlayerVehicleState.NONE)
        {
            damage.vehicleType = EVehicleType.NA;
        }
        else
        {
            damage.vehicleType = mPlayer.mVehicle.VehicleType;
        }
        damage.damageType = mDamageType;
        damage.weaponid = (int)mWeaponType;
        damage.mAttackerType = AttackerType.VEHICLE;
        damage.buff += mPlayer.GetSkills().GetSkill(SkillsType.ALL_DAMAGE);
        if (mDamageType != PlayerDamageType.PLAYERDAMAGETYPE_NONE)
        {
            // Damage types after NONE map in order onto skill types starting at BULLET_DAMAGE. The
            // first type after NONE reads BULLET_DAMAGE, the next reads the skill after it, and
            // that bonus adds to the all-damage bonus.
            SkillsType skillType = (SkillsType)(mDamageType - PlayerDamageType.PLAYERDAMAGETYPE_NONE - 1 + SkillsType.BULLET_DAMAGE);
            damage.buff += mPlayer.GetSkills().GetSkill(skillType);
        }
        return damage;
    }
}
