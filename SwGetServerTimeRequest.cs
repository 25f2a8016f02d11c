/*
 * Fetches the server's current time with the device UUID and applies it to the user state's
 * push-date checks. GetUrl builds the query, ReadData parses the reply, and ProcessLogic applies
 * it and saves. Timeouts and response errors are ignored.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public class SwGetServerTimeRequest : SwLoginRequest
{
	private long mReceiveServerTicks;
	private int mPushItemIntermission;

    public SwGetServerTimeRequest():base()
    {
    }

	protected override string GetUrl()
	{
		string udid = GameApp.GetInstance().UUID;
		// The signature comes from the same udid that goes into the query, and it is sent as the
		// test parameter.
		mSign = Hash(udid);

		return "http://"+LOGIN_SERVER_ADDRESS+"/Sw2/SwGetServerTime?" 
		+ "udid=" + ToBase64String(udid)
		+ "&ver=" + ToBase64String("124")
		+ "&platform=" + ToBase64String(((int)Platform).ToString())
        + "&test=" + mSign;
	}
	
	protected override void ReadData (BytesBuffer bb)
	{
		mReceiveErrorCode = bb.ReadInt();
		
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			// The tick count is read before the interval to match the reply layout. On failure
			// neither is read, so both fields keep their defaults.
			mReceiveServerTicks = bb.ReadLong();
			mPushItemIntermission = bb.ReadInt();
		}

	}
	
	public override void ProcessLogic ()
	{
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			DateTime dateTimeNow = TimeUtil.ConvertServerTicksToLocalTime(mReceiveServerTicks);
            // Without a user state, nothing is checked, stored or saved.
            if (GameApp.GetInstance().GetUserState() != null) {
                GameApp.GetInstance().GetUserState().CheckTrialPushDate(dateTimeNow);
                GameApp.GetInstance().GetUserState().CheckWeaponUpgradePushDate(dateTimeNow);
            	GameApp.GetInstance().GetUserState().SetPushItemInterval(mPushItemIntermission);
                GameApp.GetInstance().Save();
            }
        }
	}

	public override void OnTimeOut ()
	{
	}

	public override void OnResponseError()
	{
	}
}
