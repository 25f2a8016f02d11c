/*
 * Base of the bosses' damaging objects (lasers, bombs, spikes, waves): who fires it and the damage,
 * damage type and knock speed it deals.
 */
using UnityEngine;

public class BaseLaserScript : MonoBehaviour {

	[System.NonSerialized] public GameUnit Attacker;
	[System.NonSerialized] public int Damage;
	[System.NonSerialized] public byte DamageType = byte.MaxValue;
	[System.NonSerialized] public PlayerDamageType PlayerDamageType;
	[System.NonSerialized] public float KnockSpeed;

	public void SetDamageInfo(BossParameter param, int type){
		DamageType=(byte) type;
		Damage=param.GetDamage(type);
		PlayerDamageType=param.DAMAGE_TYPES[type];
	}

	public void SetRadius(float radius){
		SphereCollider sphere=collider as SphereCollider;
		if(sphere!=null){
			sphere.radius=radius;
		}
		CapsuleCollider capsule=collider as CapsuleCollider;
		if(capsule!=null){
			capsule.radius=radius;
		}
	}
}
