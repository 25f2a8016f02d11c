/*
 * Asks the void server to open a purchased chest and, on success, shows its reward. The package
 * type becomes a chest level and the material wish list is sent as JSON. On failure it ends the
 * purchase wait and shows a message, in place of the void menu's wait handling.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SwVoidIapChestWWWRequest : SwVoidWWWRequest
{
	private byte	chestLevel;
	private string	materialWishListStr;

	public SwVoidIapChestWWWRequest( IapScript.IapPackageType type, List<short> materialWishList)
	{
		mResponseData = new SwVoidIapChestResponseData();

		// Copper, silver and gold map to levels 1, 2 and 3.
		switch (type)
		{
			case IapScript.IapPackageType.CopperChest:
				chestLevel = 1;
				break;
			case IapScript.IapPackageType.SilverChest:
				chestLevel = 2;
				break;
			case IapScript.IapPackageType.GoldChest:
				chestLevel = 3;
				break;
		}

		materialWishListStr = SwJson.ToJson( materialWishList);

		// mSendUserId is already set because the base constructor runs first. The wish list is not
		// part of the signed string: user 42 with a gold chest hashes "423".
		mSign = Hash(mSendUserId.ToString() + chestLevel.ToString());
	}
	
	#region implemented abstract members of WWWRequest

	protected override string GetUrl ()
	{
		string url = "http://" + mVoidServerAddress + "/Sw2/SwVoidIapChest?userId=" + mSendUserId + "&chestLevel=" + chestLevel + "&materialWishList=" + materialWishListStr +"&test="+ mSign;
		return url;
	}

	/// <summary>
	/// If the server reports an unverified account, NeedVerify has started verification and no
	/// reward is shown for this reply.
	/// </summary>
	public override void ProcessLogic ()
	{
		SwVoidIapChestResponseData data = mResponseData as SwVoidIapChestResponseData;
		if (NeedVerify(data.result)) {
			return;
		}
		SwVoidOnlineProcess.SwVoidShowChestReward( data);
	}

	public override void OnTimeOut ()
	{
		if (IapScript.mInstance != null) 
		{
			IapScript.mInstance.WaitIAPResultEnd ();
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
		}
	}

	/// <summary>
	/// These handlers don't call the base versions, so the void menu's wait panel is left alone.
	/// The first response error triggers one verification, and later errors show the message.
	/// </summary>
	public override void OnResponseError ()
	{
		if (mHasVerified) {
			if (IapScript.mInstance != null) 
			{
				IapScript.mInstance.WaitIAPResultEnd ();
				UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
			}
		} else 
		{
			Verify ();
		}
	}

	public override void OnVerifyResponseError ()
	{
		if (IapScript.mInstance != null) 
		{
			IapScript.mInstance.WaitIAPResultEnd();
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
		}
	}

	public override void OnVerifyFail (int errorCode)
	{
		if (IapScript.mInstance != null) 
		{
			IapScript.mInstance.WaitIAPResultEnd();
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
		}
	}

	#endregion
}
