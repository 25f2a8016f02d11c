/// <summary>
/// Asks the void server's SwPvpExpIap endpoint to update the online user and applies the prestige
/// and exp it returns to the online player. The constructor builds the server address and the
/// hashed user id that GetUrl puts in the query. ReadData fills the result fields, and ProcessLogic
/// then applies them and refreshes one visible screen. A not-verified result or a transport error
/// goes through Verify, which sends a login request once, guarded by mHasVerified.
/// </summary>
public class SwPvpExpIapWWWRequest : WWWRequest
{
	protected string mVoidServerAddress;
	protected int mSendUserId;
	protected byte mReceivePrestige;
	protected int mReceiveExp;
	
	public SwPvpExpIapWWWRequest()
	{
		mVoidServerAddress = GameApp.GetInstance().GetUserState().GetServerAddress() + ":" + GameApp.GetInstance().GetUserState().GetVoidServerPort();
		mSendUserId = GameApp.GetInstance().GetUserState().GetOnlineUserId();
		// The hash of the user id string goes out as the test query parameter; for user 42 it is
		// Hash("42").
		mSign = Hash(mSendUserId.ToString());
	}
	
	override protected string GetUrl()
	{
		return "http://" + mVoidServerAddress +
				"/Sw2/SwPvpExpIap" + 
				"?userId=" + mSendUserId +
				"&test=" + mSign; 
	}
	
	override protected void ReadData(BytesBuffer bb)
	{	
		mReceiveErrorCode = bb.ReadInt();
		if(mReceiveErrorCode == SwErrorCode.SUCCESS)
		{
			// Prestige and exp follow only on success; on failure they keep 0, and ProcessLogic
			// returns before reading them.
			mReceivePrestige = bb.ReadByte();
			mReceiveExp = bb.ReadInt();
		}
	}
	
	override public void ProcessLogic()
	{
		// This is checked before the error branch, so a not-verified result starts verification
		// instead of showing an error box.
		if(NeedVerify(mReceiveErrorCode))
			return;
		
		if(mReceiveErrorCode != SwErrorCode.SUCCESS)
		{
			UIMsgBox.instance.ShowErrorCodeMessage(mReceiveErrorCode);
			return;
		}
		
		UIMsgBox.instance.CloseMessage();
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, LocalizationManager.GetInstance().GetString("LOC_PVP_IAP_HINT2") ,(byte)1, (byte)7);
		GameApp.GetInstance().GetUserState().GetOnlinePlayer().SetPrestige(mReceivePrestige);
		GameApp.GetInstance().GetUserState().GetOnlinePlayer().SetExp(mReceiveExp);
		
		// Only the first match in this order is refreshed; the shop is refreshed whenever it
		// exists, visible or not.
		if(PlayerInfoUI.mLocalInstance != null && PlayerInfoUI.mLocalInstance.gameObject.activeSelf)
		{
			PlayerInfoUI.mLocalInstance.PrestigeComplete(mReceivePrestige, mReceiveExp);
		}		
		else if(CustomizeUIScript.mInstance != null && CustomizeUIScript.mInstance.gameObject.activeSelf)
		{
			CustomizeUIScript.mInstance.Refresh();
		}
		else if(ShopUIScript.GetInstance() != null)
		{
			ShopUIScript.GetInstance().RefreshLockIcon();
		}
	}
	
	override public void OnTimeOut()
	{
		base.OnTimeOut();
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));			
	}
	
	override public void OnResponseError()
	{
		base.OnResponseError();
		
		// A transport error before any verification triggers one verification attempt; after that,
		// the timeout message is shown.
		if(mHasVerified)
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
		else
			Verify();
	}
	
	override public void OnVerifyResponseError()
	{
		base.OnVerifyResponseError();
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
	}
	
	override public void OnVerifyFail(int errorCode)
	{
		base.OnVerifyFail(errorCode);
		UIMsgBox.instance.ShowErrorCodeMessage(errorCode);
	}
	
	protected bool NeedVerify(int result)
	{
		if(result == SwErrorCode.GLOBAL_ACCOUNT_NOT_VERIFIED && !mHasVerified)
		{
			Verify();
			return true;
		}
		else
			return false;
	}
	
	protected void Verify()
	{
		// This is set before sending, so a second not-verified result or error falls through to a
		// message instead of verifying again.
		mHasVerified = true;
		SwVoidLoginRequest loginRequest = new SwVoidLoginRequest(this);
		GameApp.GetInstance().GetWWWManager().SendRequest(loginRequest);	
	}
}
