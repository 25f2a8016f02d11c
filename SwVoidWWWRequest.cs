/*
 * Shared base for void server requests, supplying the server address, the sending user id, and
 * response parsing through mResponseData. Each subclass constructor must assign mResponseData. On
 * failure it closes the void menu's wait panel if it is showing and shows a message. An unverified
 * account gets one login attempt before errors are reported.
 */
using UnityEngine;

public class SwVoidWWWRequest : WWWRequest
{
	protected string	mVoidServerAddress
	{
		// Rebuilt from the user state on each access, as host:port.
		get { return GameApp.GetInstance().GetUserState().GetServerAddress() + ":" + GameApp.GetInstance().GetUserState().GetVoidServerPort(); }
	}
	protected int		mSendUserId;

	protected SwVoidBaseResponseData	mResponseData;

	public SwVoidWWWRequest()
	{
		mSendUserId = GameApp.GetInstance().GetUserState().GetOnlineUserId();
	}

	/// <summary>
	/// Throws NullReferenceException if a subclass never set mResponseData.
	/// </summary>
	protected override void ReadData( BytesBuffer bb)
	{
		mResponseData.ReadData( bb);
	}

	public override void OnTimeOut ()
	{
		base.OnTimeOut ();

		if( SwVoidMenuScript.mInstance != null && SwVoidMenuScript.mInstance.OnlineWait != null && SwVoidMenuScript.mInstance.OnlineWait.activeSelf)
		{
			SwVoidMenuScript.mInstance.ReceiveOnlineInfo();
		}
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
	}

	/// <summary>
	/// The first response error starts verification instead of reporting. Once verification has
	/// run, errors are shown to the user.
	/// </summary>
	public override void OnResponseError ()
	{
		base.OnResponseError ();

		if( mHasVerified)
		{
			if( SwVoidMenuScript.mInstance != null && SwVoidMenuScript.mInstance.OnlineWait != null && SwVoidMenuScript.mInstance.OnlineWait.activeSelf)
			{
				SwVoidMenuScript.mInstance.ReceiveOnlineInfo();
			}
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
		}
		else
		{
			Verify();
		}
	}

	public override void OnVerifyResponseError ()
	{
		base.OnVerifyResponseError ();

		if( SwVoidMenuScript.mInstance != null && SwVoidMenuScript.mInstance.OnlineWait != null && SwVoidMenuScript.mInstance.OnlineWait.activeSelf)
		{
			SwVoidMenuScript.mInstance.ReceiveOnlineInfo();
		}
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
	}

	public override void OnVerifyFail (int errorCode)
	{
		base.OnVerifyFail (errorCode);

		if( SwVoidMenuScript.mInstance != null && SwVoidMenuScript.mInstance.OnlineWait != null && SwVoidMenuScript.mInstance.OnlineWait.activeSelf)
		{
			SwVoidMenuScript.mInstance.ReceiveOnlineInfo();
		}

		UIMsgBox.instance.ShowErrorCodeMessage(errorCode);
	}

	/// <summary>
	/// Returns true, after starting verification, only for the not-verified code on the first
	/// attempt, so callers stop processing this reply.
	/// </summary>
	protected bool NeedVerify( int result)
	{
		if( result == SwErrorCode.GLOBAL_ACCOUNT_NOT_VERIFIED
			&& !mHasVerified)
		{
			Verify();
			return true;
		}
		return false;
	}
	protected void Verify()
	{
		// The flag is set before sending, so a second not-verified reply or error is reported
		// instead of starting another login.
		mHasVerified = true;
		
		SwVoidLoginRequest request = new SwVoidLoginRequest(this);
		GameApp.GetInstance().GetWWWManager().SendRequest(request);
	}
}
