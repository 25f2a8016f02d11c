/*
 * Shows a one-off offer for an in-app package, in an expert or rookie variant chosen by Init. Init
 * fills the visuals, reads the package's row from the IAP table and sets a price text that depends
 * on the platform. On iPhone with IAP enabled, the panel may hide first while Update polls for
 * localized prices; it destroys itself if they take 15 seconds. A buy click starts a purchase, and
 * Update polls IAP.purchaseStatus for up to 120 seconds. IAPSuccess marks the package owned and
 * shows a confirmation whose OK button (event 94) destroys the panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PackagePushScript : MonoBehaviour, UIMsgListener
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy.
	/// </summary>
	public static PackagePushScript mInstance;
	
	public GameObject Parent;
	public GameObject ExitButton;
	public UISprite GoodsIcon;
	public UILabel GoodsNameLabel;
	public UISprite GoodsSales;
	public GameObject BuyButton;
	public UISprite GoodsCurrencyIcon;
	public UILabel GoodsPriceLabel;
	public UILabel GoodsMithrilLabel;
	public UISprite PackageSummary;
	public GameObject HpGroup;
	public UISprite HpBase;
	public UISprite HpUp;
	public UILabel HpBaseLabel;
	public UILabel HpUpLabe;
	public GameObject DpsGroup;
	public UISprite DpsBase;
	public UISprite DpsUp;
	public UILabel DpsBaseLabel;
	public UILabel DpsUpLabe;
	public UILabel PackageDiscriptionLabel;
	public IapPackageData mPackageData;
	public PushCompareScript HPCompare;
	public PushCompareScript DPSCompare;
	
	private bool mIsExpert = false;
	private string mProductID;
	private bool mIsWaitingIAPResult = false;
	private float mWaitingIAPResultStartTime;
	/// <summary>
	/// Seconds a purchase may stay pending before Update treats it as failed.
	/// </summary>
	private float mWaitingIAPResultTimeOutLimit = 120.0f;
	
	private bool mIsWaitingIAPInfo = false;
	private float mWaitingIAPInfoStartTime;
	/// <summary>
	/// Seconds to wait for localized prices before the panel removes itself.
	/// </summary>
	private float mWaitingIAPInfoTimeOutLimit = 15.0f;
	
	/// <summary>
	/// Set by IAPSuccess; once true, the buy button only plays its sound.
	/// </summary>
	private bool owned = false;
	
	void Awake()
	{
		mInstance = this;
		
		UIEventListener.Get(ExitButton).onClick += OnClickButton;
		UIEventListener.Get(BuyButton).onClick += OnClickButton;
	}
	
	public void Init(bool isExpert)
	{
		if (!GameApp.GetInstance().IsConnectedToInternet())
		{
			// Destroy takes effect at the end of the frame, so the return is needed to skip the
			// rest of setup when offline.
			Destroy(gameObject);
			return;
		}
		
		if(isExpert)
		{
			mProductID = "com.obrenex.starwarfare2.ExpertPack";
			GoodsIcon.spriteName = "box2";
			GoodsNameLabel.text = LocalizationManager.GetInstance().GetString("LOC_IAP_PACKETS_2");
			GoodsSales.spriteName = "sale_2";
			PackageSummary.spriteName = "new_txt1";
			PackageDiscriptionLabel.text = LocalizationManager.GetInstance().GetString("LOC_IAP_PACKAGE_DESCRIPTION_2");
			
			// The bars get slightly random fills, with the expert ranges set higher than the
			// rookie ones.
			HpBase.fillAmount = UnityEngine.Random.Range(0.35f, 0.4f);
			HpUp.fillAmount = UnityEngine.Random.Range(0.55f, 0.6f);
			
			DpsBase.fillAmount = UnityEngine.Random.Range(0.35f, 0.4f);
			DpsUp.fillAmount = UnityEngine.Random.Range(0.55f, 0.6f);
		}
		else
		{
			mProductID = "com.obrenex.starwarfare2.RookiePack";
			GoodsIcon.spriteName = "box1";
			GoodsNameLabel.text = LocalizationManager.GetInstance().GetString("LOC_IAP_PACKETS_1");
			GoodsSales.spriteName = "sale_1";
			PackageSummary.spriteName = "new_txt";
			PackageDiscriptionLabel.text = LocalizationManager.GetInstance().GetString("LOC_IAP_PACKAGE_DESCRIPTION_1");
			
			HpBase.fillAmount = UnityEngine.Random.Range(0.25f, 0.3f);
			HpUp.fillAmount = UnityEngine.Random.Range(0.4f, 0.45f);
			
			DpsBase.fillAmount = UnityEngine.Random.Range(0.25f, 0.3f);
			DpsUp.fillAmount = UnityEngine.Random.Range(0.4f, 0.45f);
		}
		
		GameDataTable gameDataTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_PACKAGE);
		// Rows are matched on column 17, the product ID; the first match fills mPackageData and
		// ends the scan.
		for (int i = 0; i < gameDataTable.Count; i++)
		{
			string pid = gameDataTable.GetString(i, 17);
			if (pid.Equals(mProductID))
			{
				mPackageData = new IapPackageData();
				
				float price = gameDataTable.GetFloat(i, 0);
				
				mPackageData.Type = IapScript.IapType.Package;
				mPackageData.Index = i;
				// The package type is parsed case-insensitively from the text in column 3.
				mPackageData.PackageType = (IapScript.IapPackageType)(int)Enum.Parse(typeof(IapScript.IapPackageType), gameDataTable.GetString(i, 3), true);
	            mPackageData.HeadID = gameDataTable.GetInt(i, 4);
	            mPackageData.ChestID = gameDataTable.GetInt(i, 5);
	            mPackageData.HandID = gameDataTable.GetInt(i, 6);
	            mPackageData.FootID = gameDataTable.GetInt(i, 7);
	            mPackageData.BagID1 = gameDataTable.GetInt(i, 8);
	            mPackageData.BagID2 = gameDataTable.GetInt(i, 9);
	            mPackageData.GunID1 = gameDataTable.GetInt(i, 10);
	            mPackageData.GunID2 = gameDataTable.GetInt(i, 11);
	            mPackageData.GunID3 = gameDataTable.GetInt(i, 12);
	            mPackageData.ITEMID1 = gameDataTable.GetInt(i, 13);
	            mPackageData.ITEMID2 = gameDataTable.GetInt(i, 14);
	            mPackageData.ITEMID3 = gameDataTable.GetInt(i, 15);
	            mPackageData.COLOR = gameDataTable.GetInt(i, 16);
	            mPackageData.ProductID = gameDataTable.GetString(i, 17);
				
				string priceString = "";
				// iPhone with IAP enabled shows the store's localized price, Android puts a dollar
				// sign before the table price, and other platforms show the bare number.
				if(Global.ENABLE_IAP && Application.platform == RuntimePlatform.IPhonePlayer)
				{
					priceString = MithrilRewardsScript.Instance.GetIAPLocalizedPrice(mPackageData.ProductID);
				}
				else if(Application.platform == RuntimePlatform.Android)
				{
					priceString = "$" + price.ToString();
				}
				else
				{
					priceString = price.ToString();
				}
				
				GoodsPriceLabel.text = priceString;
				
				break;
			}
		}
		
		if(Global.ENABLE_IAP && Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Until localized package prices are ready, the offer is hidden, product info is
			// requested and the wait timer starts; Update shows Parent again once the prices
			// arrive.
			if(!MithrilRewardsScript.Instance.IsLocalizedPriceInitialized(IapScript.IapType.Package))
			{
				Parent.SetActive(false);
				if(!MithrilRewardsScript.Instance.IsLocalizedPriceInitialized(IapScript.IapType.Package))
				{
					IAP.GetProductInfo(0);
				}
				
				WaitIAPInfoStart();
			}
			else
			{
				ShowLocalizedPrice();
			}
		}
		
		// Both comparison widgets are set up from the package type parsed above.
		HPCompare.Init(mPackageData.PackageType);
		DPSCompare.Init(mPackageData.PackageType);
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}
	
	void Update()
	{
		if(mIsWaitingIAPInfo)
		{
			// The timeout is checked first, so prices that arrive after 15 seconds still leave the
			// panel destroyed.
			if(Time.time - mWaitingIAPInfoStartTime >= mWaitingIAPInfoTimeOutLimit)
			{
				WaitIAPInfoEnd();
				Destroy(gameObject);
				return;
			}
			
			// Ends the wait once prices arrive; clearing mIsWaitingIAPInfo makes this run only
			// once.
			if (MithrilRewardsScript.Instance.IsLocalizedPriceInitialized(IapScript.IapType.Package))
			{
				WaitIAPInfoEnd();
				Parent.SetActive(true);
				ShowLocalizedPrice();
			}
		}
		
		if(mIsWaitingIAPResult)
		{
			if(Time.time - mWaitingIAPResultStartTime >= mWaitingIAPResultTimeOutLimit)
			{
				IAPFailed();
			}
			else
			{
				// Status 0 means still pending and skips the frame; 1 or 10 only close the waiting
				// box here; any other value fails the purchase.
				int purchaseStatus = IAP.purchaseStatus(null);
				if(purchaseStatus == 0)
				{
					return;
				}
				else if(purchaseStatus == 1 || purchaseStatus == 10)
				{
					WaitIAPResultEnd();
				}
				else
				{
					IAPFailed();
				}
			}
		}
	}
	
	public void WaitIAPInfoStart()
	{
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, LocalizationManager.GetInstance().GetString("LOC_IAP_PRICECHECK"), (byte)7);
		mIsWaitingIAPInfo = true;
		mWaitingIAPInfoStartTime = Time.time;
	}
	
	public void WaitIAPInfoEnd()
	{
		UIMsgBox.instance.CloseMessage();
		mIsWaitingIAPInfo = false;
	}
	
	public void WaitIAPResultEnd()
	{
		UIMsgBox.instance.CloseMessage();
		mIsWaitingIAPResult = false;
	}
	
	public void IAPFailed()
	{
		WaitIAPResultEnd();
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_IAP_TIPS_4"));
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
	}
	
	public void IAPSuccess(IapData data)
	{
		// The first-success request goes out only while the user state has not yet recorded a
		// first successful purchase.
		if(!GameApp.GetInstance().GetUserState().GetFirstIapSuccess())
		{
			SwFirstIapSuccessRequest req = new SwFirstIapSuccessRequest();
			GameApp.GetInstance().GetWWWManager().SendRequest(req);
		}
        
		WaitIAPResultEnd();
		UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_IAP_TIPS_5"), (byte)1, (byte)94);
		
		// The owned flag set here makes later buy clicks return before starting a purchase.
		GoodsPriceLabel.GetComponent<UILocalizationX>().SetText("LOC_ITEM_TIPS_2");
		owned = true;
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
	}

	public void WaitIAPResultStart()
	{
		// The waiting box uses event 93 with UIMsgBox itself as listener, so its buttons do not
		// reach this panel's OnMsgButtonClick.
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, string.Empty, (byte)9, (byte)93);
		mIsWaitingIAPResult = true;
		mWaitingIAPResultStartTime = Time.time;
	}
	
	public void RefreshPrice()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string priceString = MithrilRewardsScript.Instance.GetIAPLocalizedPrice(mProductID);
			
			GoodsPriceLabel.text = priceString;
		}
	}
	
	public void ShowLocalizedPrice()
	{
		RefreshPrice();
	}

	public void OnClickButton(GameObject go)
	{
		if(go == ExitButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			Destroy(gameObject);
		}
		else if(go == BuyButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			
			// The OK sound has already played by the time an owned package returns here.
			if(owned)
			{
				return;
			}
			
			WaitIAPResultStart();
			MithrilRewardsScript.mIapFrom = MithrilRewardsScript.IAPFrom.PACKAGE_PUSH;
			
			if(Global.ENABLE_IAP)
			{
				if(GameApp.GetInstance().IsConnectedToInternet())
				{
					IAP.NowPurchaseProduct(mProductID, "1");
				}
				else
				{
					// When offline, the waiting box opened above is closed again and a message is
					// shown instead.
					WaitIAPResultEnd();
					UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
				}
			}
			else
			{
				// With IAP disabled no store call is made; the coroutine grants the package
				// itself.
				StartCoroutine("ProvideContent");
			}
		}
	}
	
	private IEnumerator ProvideContent()
	{
		// Resets IAP.sPurchaseStatus to 0, then waits one second before granting mPackageData.
		IAP.sPurchaseStatus = 0;
		yield return new WaitForSeconds(1.0f);
		MithrilRewardsScript.ProvideContent(mPackageData);
		yield return null;
	}

	public void OnMsgButtonClick (UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		// Only the success dialog shown by IAPSuccess with event 94 is handled; OK closes it and
		// destroys the panel.
		if(whichMsg.EventId == 94)
		{
			if (buttonId == UIMsg.UIMsgButton.OK)
			{
				UIMsgBox.instance.CloseMessage();
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
				Destroy(gameObject);
			}
		}
	}
}
