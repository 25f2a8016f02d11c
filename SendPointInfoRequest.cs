/*
 * Sends the control points of a domination or king-of-the-hill match to a player who just joined:
 * that player's channel id (the server sends the rest to that player only), then the points, each
 * neutral flag, controlling team and balance, and the two teams' scores, as SendPointInfoResponse
 * reads them.
 */
using UnityEngine;

public class SendPointInfoRequest : Request
{
	protected int mNewPlayerID;
	protected bool[] mIsNeutral;
	protected byte[] mControllers;
	protected float[] mBalances;
	protected int mBlueScore;
	protected int mRedScore;

	public SendPointInfoRequest(byte pointCount, int newPlayerID, bool[] isNeutral, TeamName[] controllers, float blueScore, float redScore, PointScript[] points) : base()
	{
		requestID = OnlinePacketID.C_SEND_POINT_INFO;
		mNewPlayerID = newPlayerID;
		mIsNeutral = new bool[pointCount];
		mControllers = new byte[pointCount];
		mBalances = new float[pointCount];
		for (int i = 0; i < pointCount; i++)
		{
			mIsNeutral[i] = isNeutral[i];
			mControllers[i] = (byte)controllers[i];
			mBalances[i] = points[i].mBalance;
		}
		mBlueScore = (int)blueScore;
		mRedScore = (int)redScore;
	}

	public SendPointInfoRequest(int newPlayerID, bool isNeutral, TeamName controller, float blueScore, float redScore, float balance) : base()
	{
		requestID = OnlinePacketID.C_SEND_POINT_INFO;
		mNewPlayerID = newPlayerID;
		mIsNeutral = new bool[] { isNeutral };
		mControllers = new byte[] { (byte)controller };
		mBalances = new float[] { balance };
		mBlueScore = (int)blueScore;
		mRedScore = (int)redScore;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(13 + 6 * mBalances.Length);
		buffer.AddInt(mNewPlayerID);
		buffer.AddByte((byte)mBalances.Length);
		for (int i = 0; i < mBalances.Length; i++)
		{
			buffer.AddBool(mIsNeutral[i]);
			buffer.AddByte(mControllers[i]);
			buffer.AddFloat(mBalances[i]);
		}
		buffer.AddInt(mBlueScore);
		buffer.AddInt(mRedScore);
		return buffer;
	}
}
