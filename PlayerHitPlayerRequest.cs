/*
 * Reports a hit on another player: the victim's channel id, the damage, the kind of attacker, the
 * damage factor, the weapon id, the critical flag and the hit type.
 */
using UnityEngine;

public class PlayerHitPlayerRequest : Request
{
	protected int mPlayerID;
	protected int mDamage;
	protected byte mAttackerType;
	protected byte mDamageFactor;
	protected int mWeaponID;
	protected bool mCritical;
	protected byte mHitType;

	public PlayerHitPlayerRequest(DamageProperty damageProperty, int playerID, int hitType) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_HIT_PLAYER;
		mPlayerID = playerID;
		mDamage = damageProperty.damage;
		mAttackerType = (byte)damageProperty.mAttackerType;
		mDamageFactor = damageProperty.damageFactor;
		mWeaponID = damageProperty.weaponid;
		mCritical = damageProperty.criticalAttack;
		mHitType = (byte)hitType;
	}

	public PlayerHitPlayerRequest(int playerID, AttackerType attackerType, int weaponID, int damage, int hitType) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_HIT_PLAYER;
		mPlayerID = playerID;
		mDamage = damage;
		mAttackerType = (byte)attackerType;
		mWeaponID = weaponID;
		mHitType = (byte)hitType;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(16);
		buffer.AddInt(mPlayerID);
		buffer.AddInt(mDamage);
		buffer.AddByte(mAttackerType);
		buffer.AddByte(mDamageFactor);
		buffer.AddInt(mWeaponID);
		buffer.AddBool(mCritical);
		buffer.AddByte(mHitType);
		return buffer;
	}
}
