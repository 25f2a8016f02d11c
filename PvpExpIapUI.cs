/*
 * Runs a purchase dialog for a PVP experience bundle. InitInfo reads the product id and price from
 * row 0 of the IAP_PVP sheet and shows the rank change the bonus would give. The confirm button
 * then starts a store purchase, or, with IAP disabled, grants the content after a one-second
 * delay. Each frame, Update polls two waits, a price lookup and a purchase result, and each has
 * its own timeout. Ending the purchase wait always closes the message box and hides the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PvpExpIapUI : MonoBehaviour
{
	public UILabel priceInfo;
	public UILabel levelUpInfo;
	public UILabel priceOnButton;
	
	public GameObject cancelObj;
	public GameObject confirmObj;
	
	private string localPrice;
	private bool loadPriceSuccess;
	
	private bool mIsWaitingIAPResult = false;
	private float mWaitingIAPResultStartTime = 0F;
	/// <summary>
	/// Seconds the purchase wait may last before Update treats it as failed.
	/// </summary>
	private float mWaitingIAPResultTimeOutLimit = 30F;
	
	private bool mIsWaitingIAPInfo = false;
	private float mWaitingIAPInfoStartTime = 0F;
	/// <summary>
	/// Seconds the price wait may last before the dialog shows an error and hides itself.
	/// </summary>
	private float mWaitingIAPInfoTimeOutLimit = 15F;
	
	private string productId;

	void Awake()
	{
		UIEventListener.Get(cancelObj).onClick += this.OnButtonClick;
		UIEventListener.Get(confirmObj).onClick += this.OnButtonClick;
	}
	
	void Update()
	{
		if(mIsWaitingIAPInfo)
		{
			if(Time.time - mWaitingIAPInfoStartTime >= mWaitingIAPInfoTimeOutLimit)
			{
				WaitIAPInfoEnd();				
				UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_27"));
				gameObject.SetActive(false);
			}
			
			// Once localized prices for the PVP type are ready, the store price replaces the table
			// price and the price wait ends.
			if (MithrilRewardsScript.Instance.IsLocalizedPriceInitialized(IapScript.IapType.PVP) == true)
			{
				WaitIAPInfoEnd();
				SetLocalPrice();
				loadPriceSuccess = true;
				RefreshBuyButton();
			}			
		}
		
		if(mIsWaitingIAPResult)
		{
			// Timeout counts from WaitIAPResultStart, so a purchase started at time 100 fails at
			// time 130 or later.
			if(Time.time - mWaitingIAPResultStartTime >= mWaitingIAPResultTimeOutLimit)			
			{
				IAPFailed();
				return;
			}
			
			int iStatus = IAP.purchaseStatus();
			// Status 0 keeps polling by returning early, 1 and 10 end the wait with no message,
			// and any other value goes through IAPFailed.
			switch (iStatus)
			{
			case 0:	/**< 진행중 */
				return;
					
			case 1:		/**< 성공 */
			case 10:
				WaitIAPResultEnd();
				break;
				
			default:					/**< 실패 */
				IAPFailed();
				break;
			}		
		}
	}

	public void WaitIAPInfoStart()
	{		
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, LocalizationManager.GetInstance().GetString("LOC_IAP_PRICECHECK"), UIMsgBox.MESSAGE_BOX_TYPE.CONFIRM);
		mIsWaitingIAPInfo = true;
		mWaitingIAPInfoStartTime = Time.time;
	}	
	
	public void WaitIAPInfoEnd()
	{	
		UIMsgBox.instance.CloseMessage();
		mIsWaitingIAPInfo = false;
	}

	public void WaitIAPResultStart()
	{
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, string.Empty, UIMsgBox.MESSAGE_BOX_TYPE.MSGBOX_BUSY);
		mIsWaitingIAPResult = true;
		mWaitingIAPResultStartTime = Time.time;
	}	
	
	public void WaitPackageCheckStart()
	{
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, string.Empty, UIMsgBox.MESSAGE_BOX_TYPE.MSGBOX_BUSY);		
    }
	
	public void WaitIAPResultEnd()
	{
		UIMsgBox.instance.CloseMessage();
		
		mIsWaitingIAPResult = false;
	
		// Deactivating the object also stops Update, so no further polling runs after the wait
		// ends.
		gameObject.SetActive(false);
	}
	
	public void IAPFailedInVoidServer(int errorCode)
	{
		WaitIAPResultEnd();
		
		UIMsgBox.instance.ShowErrorCodeMessage(errorCode);
	}
	
	public void IAPFailed()
	{
		WaitIAPResultEnd();
		
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_IAP_TIPS_4"));
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
	}
	
	public void InitInfo(string LocString)
	{
		InitIapInfo();
		
		UserState userState = GameApp.GetInstance().GetUserState();
		int addExpTest = 50000;
		
		Rank oldRank = userState.GetRank();
		// Rank the player would reach if the fixed bonus were added to current experience, shown
		// next to the current rank.
		Rank newRank = userState.GetRank(userState.GetExp() + addExpTest);
		
		string oldString = LocalizationManager.GetInstance().GetString(oldRank.rankName);
		string newString = LocalizationManager.GetInstance().GetString(newRank.rankName);
		
		priceInfo.text = string.Empty;
		// Arguments fill the localized template named by LocString in order: bonus amount, old and
		// new rank ids, then the localized rank names.
		levelUpInfo.text = LocalizationManager.GetInstance().GetString(LocString, addExpTest, (int)oldRank.rankID,  (int)newRank.rankID, string.Empty, oldString, newString, string.Empty);		
		
		RefreshBuyButton();
	}
	
	public void OnButtonClick(GameObject go)
	{
		if(go == cancelObj)
		{
			gameObject.SetActive(false);			
		}
		else if(go == confirmObj)
		{
			MithrilRewardsScript.mIapFrom = MithrilRewardsScript.IAPFrom.NORMAL;
			// The busy box is shown before branching, so the offline branch has to close it again
			// through WaitIAPResultEnd.
			WaitIAPResultStart();
			
			if (Global.ENABLE_IAP)
			{
				if(GameApp.GetInstance().IsConnectedToInternet())
				{
					IAP.NowPurchaseProduct(productId, "1");
				}
				else
				{
					WaitIAPResultEnd();
					
					UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
				}
			}
			else
			{
				// With IAP disabled, the ProvideContent coroutine grants the bundle after one
				// second and then hides the dialog.
				StartCoroutine("ProvideContent");
			}
		}
	}
	
	public void InitIapInfo()
	{
		GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_PVP);
		// Row 0 of the IAP_PVP sheet holds the one product this dialog sells.
		productId = gameDataTable.GetString(0, (int)IapDef.IAP_PVP.PRODUCT_ID);
		
		loadPriceSuccess = true;
		SetLocalPriceFromDataTable();
	}
	
	public void SetLocalPrice()
	{
		localPrice = MithrilRewardsScript.Instance.GetIAPLocalizedPrice(productId);
	}
	
	public void SetLocalPriceFromDataTable()
	{
		GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_PVP);
		localPrice = gameDataTable.GetString(0, (int)IapDef.IAP_PVP.KR_PRICE);
	}	
	
	public void RefreshBuyButton()
	{
		confirmObj.SetActive(true);
		
		GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_PVP);
		// The button text comes from the sheet's KR_PRICE column with a dollar sign in front, not
		// from localPrice.
		priceOnButton.text = "$" + gameDataTable.GetString(0, (int)IapDef.IAP_PVP.KR_PRICE);
	}
	
	private IEnumerator ProvideContent()
	{
		IAP.sPurchaseStatus = 0;
		
		yield return new WaitForSeconds(1.0f);
		
		IapData data = new IapData();
		data.Type = IapScript.IapType.PVP;
		data.Index = 0;
		data.Amount = 1;
		
		// Type PVP, index 0 and amount 1 match the single sheet row read in InitIapInfo.
		MithrilRewardsScript.ProvideContent(data);
	
		gameObject.SetActive(false);	
		yield return null;			
	}
}
