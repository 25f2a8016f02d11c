/*
 * Tells the other players that this player fired a projectile, in the layout PlayerFireRocketResponse
 * reads: the mine flag, the weapon id (0 for a vehicle or a mine), then the vehicle weapon and speed
 * for weapon 0 or the speed for weapon 31, the start and the direction, and for tracking and split
 * rockets the target (0 for the rocket that splits).
 */
using UnityEngine;

public class PlayerFireRocketRequest : Request
{
	protected bool mIsMine;
	protected byte mWeaponID;
	protected byte mVehicleWeaponType;
	protected float mBulletSpeed;
	protected Vector3 mPosition;
	protected Vector3 mDirection;
	protected int mTrackingID;

	public PlayerFireRocketRequest(int weaponID, Vector3 position, Vector3 direction) : this(weaponID, position, direction, 0)
	{
	}

	public PlayerFireRocketRequest(int weaponID, Vector3 position, Vector3 direction, int trackingID) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_FIRE_ROCKET;
		mWeaponID = (byte)weaponID;
		mPosition = position;
		mDirection = direction;
		mTrackingID = trackingID;
	}

	public PlayerFireRocketRequest(int weaponID, Vector3 position, Vector3 direction, float bulletSpeed) : this(weaponID, position, direction, 0)
	{
		mBulletSpeed = bulletSpeed;
	}

	public PlayerFireRocketRequest(EVehicleWeaponType vehicleWeaponType, Vector3 position, Vector3 direction, float bulletSpeed) : this(0, position, direction, 0)
	{
		mVehicleWeaponType = (byte)vehicleWeaponType;
		mBulletSpeed = bulletSpeed;
	}

	public PlayerFireRocketRequest(AdvancedSkill.ESpecialSkillType skillType, Vector3 position, Vector3 direction) : this(0, position, direction, 0)
	{
		mIsMine = skillType == AdvancedSkill.ESpecialSkillType.MINE;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(20);
		buffer.AddByte((byte)(mIsMine ? 1 : 0));
		buffer.AddByte(mWeaponID);
		if (mWeaponID == 0)
		{
			buffer.AddByte(mVehicleWeaponType);
			buffer.AddShort((short)(mBulletSpeed * 10f));
		}
		else if (mWeaponID == 31)
		{
			buffer.AddShort((short)(mBulletSpeed * 10f));
		}
		buffer.AddShort((short)(mPosition.x * 10f));
		buffer.AddShort((short)(mPosition.y * 10f));
		buffer.AddShort((short)(mPosition.z * 10f));
		buffer.AddShort((short)(mDirection.x * 10000f));
		buffer.AddShort((short)(mDirection.y * 10000f));
		buffer.AddShort((short)(mDirection.z * 10000f));
		if (mWeaponID != 0)
		{
			WeaponType type = Weapon.sGetWeaponConfigById(mWeaponID).mWeaponType;
			if (type == WeaponType.TrackingRPG || type == WeaponType.SplitRPG)
			{
				buffer.AddInt(mTrackingID);
			}
		}
		return buffer;
	}
}
