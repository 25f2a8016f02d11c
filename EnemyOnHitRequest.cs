/*
 * Reports the damage this client dealt to an enemy: the enemy id, the damage, the weapon type, the
 * critical flag and the weapon id.
 */
using UnityEngine;

public class EnemyOnHitRequest : Request
{
	protected short mEnemyID;
	protected int mDamage;
	protected byte mWeaponType;
	protected bool mCritical;
	protected int mWeaponID;

	public EnemyOnHitRequest(short enemyID, int damage, byte weaponType, bool critical, int weaponID) : base()
	{
		requestID = OnlinePacketID.C_ENEMY_ON_HIT;
		mEnemyID = enemyID;
		mDamage = damage;
		mWeaponType = weaponType;
		mCritical = critical;
		mWeaponID = weaponID;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(12);
		buffer.AddShort(mEnemyID);
		buffer.AddInt(mDamage);
		buffer.AddByte(mWeaponType);
		buffer.AddBool(mCritical);
		buffer.AddInt(mWeaponID);
		return buffer;
	}
}
