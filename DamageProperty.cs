/*
 * Gathers everything about one hit in a single object: the attacker and its kind, the damage and
 * its type, weapon or vehicle source, critical and skill flags, buff and debuff values, and where
 * and how hard it landed. The constructors chain, so each one sets attacker and damage first.
 */
using UnityEngine;

public class DamageProperty
{
	public GameUnit attackerGameUnit;
	public AttackerType mAttackerType = AttackerType.PLAYER;
	public int damage;
	public PlayerDamageType damageType = PlayerDamageType.NORMAL;
	public WeaponType wType = WeaponType.NONE;
	public int weaponid;
	public byte EnemySkillType = byte.MaxValue;
	public bool isLocal;
	public bool criticalAttack;
	public bool isActiveSkill;
	public float buff;
	public float debuff;
	public byte damageFactor;
	public Vector3 hitpoint;
	public Vector3 hitForce;
	public bool isVehicle;
	public EVehicleType vehicleType;
	public EVehicleWeaponType vehicleWeaponType;

	public DamageProperty(GameUnit attacker, int damage)
	{
		this.attackerGameUnit = attacker;
		this.damage = damage;
	}

	public DamageProperty(GameUnit attacker, int damage, PlayerDamageType playerDamageType)
		: this(attacker, damage)
	{
		this.damageType = playerDamageType;
	}

	public DamageProperty(Player player)
		: this(player, 0)
	{
	}
}
