/*
 * Tells the other players that this player got on a vehicle; the server puts the sender's channel id
 * in front. Getting on the cannon of a friend's long sword names that friend as the main rider.
 */
using UnityEngine;

public class PlayerGetOnVehicleRequest : Request
{
	protected byte mVehicleType;
	protected int mMainRiderID;

	public PlayerGetOnVehicleRequest(EVehicleType vehicleType) : base()
	{
		requestID = OnlinePacketID.C_PLAYER_GET_ON_VEHICLE;
		mVehicleType = (byte)vehicleType;
	}

	public PlayerGetOnVehicleRequest(int mainRiderID) : this(EVehicleType.LONG_SWORD_CANNON)
	{
		mMainRiderID = mainRiderID;
	}

	//Body( byte ) 															- vehicle type
	//Body( byte ) 															- 0: the rider gets on by itself (cannon only)
	//Body( int ) 															- the main rider's channel id (cannon only)
	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(6);
		buffer.AddByte(mVehicleType);
		if (mVehicleType == (byte)EVehicleType.LONG_SWORD_CANNON)
		{
			buffer.AddByte(0);
			buffer.AddInt(mMainRiderID);
		}
		return buffer;
	}
}
