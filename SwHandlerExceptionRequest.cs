/*
 * Reports a game server exception to the account server's error handler: the user's id and the
 * failed command with the exception text. Only the error code comes back; nothing follows from it.
 */
using UnityEngine;

public class SwHandlerExceptionRequest : SwLoginRequest
{
	protected int mUserId;
	protected string mStackTrace;

	public SwHandlerExceptionRequest(int userId, string stackTrace) : base()
	{
		mUserId = userId;
		mStackTrace = stackTrace;
	}

	protected override string GetUrl()
	{
		mSign = Hash(mUserId + mStackTrace);

		return "http://" + LOGIN_SERVER_ADDRESS + "/Sw2/SwHandlerException?"
		+ "userid=" + ToBase64String(mUserId.ToString())
		+ "&exception=" + ToBase64String(mStackTrace)
		+ "&test=" + mSign;
	}

	protected override void ReadData(BytesBuffer bb)
	{
		mReceiveErrorCode = bb.ReadInt();
	}
}
