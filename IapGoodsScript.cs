/*
 * Drives one purchasable entry in the in-app shop list. Awake caches the entry's child widgets,
 * hides its selection and routes clicks on both the entry and its buy button to OnBuyClicked. One
 * of two Init overloads then fills in labels and icons: the amount overload for currency entries
 * and the name overload for packages. A click on the entry body only buys while Select has enabled
 * the buy button's collider. Gold entries are paid at once from mithril, while Mithril and Package
 * entries go through IapScript's wait screens and then the store, a server check, or the delayed
 * ProvideContent coroutine. The owned flag, set by the package Init or ShowOwned, blocks further
 * buys.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;


public class IapGoodsScript : MonoBehaviour,UIMsgListener
{
	public UISprite GoodsIcon;
    public UILabel GoodsAmountLabel;
	
	public GameObject BuyButton;
	
	public UISprite GoodsCurrencyIcon;
    public UILabel GoodsPriceLabel;
	
	public GameObject Arrow;
	public UISprite GoodsSelectBackground;
	public GameObject SalesObject;
	public UILabel PackageDescription;
	
	public GameObject BonusObject;
	public UISprite BonusBackground;
	public UILabel BonusLabel;
	
	[HideInInspector]public IapScript.IapType m_IapType;
	[HideInInspector]public int mAmount;
	[HideInInspector]public float mPrice;
	[HideInInspector]public bool mIsDollar;
	[HideInInspector]public int mIndex;
	
	public IapPackageData mPackageData;
	
	private string mProductID;
	
	/// <summary>
	/// Every UIWidget under this entry, gathered in Awake so SetAlpha can fade the whole entry;
	/// widgets added later are not faded.
	/// </summary>
	private List<UIWidget> mWidgets = new List<UIWidget>();


	private void Awake()
	{
		mWidgets.Clear();
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
		{
			mWidgets.Add(widget);
		}

		
		SalesObject.SetActive(false);
		
		// Starting unselected also disables the buy button collider, so body clicks do not buy
		// until Select is called.
		UnSelect();
		UIEventListener.Get(BuyButton).onClick += new UIEventListener.VoidDelegate(OnBuyClicked);
		// The whole entry forwards clicks too; OnBuyClicked tells the two sources apart by the
		// GameObject it receives.
		UIEventListener.Get(gameObject).onClick += new UIEventListener.VoidDelegate(OnBuyClicked);
		
		if(BonusObject!=null)
		{
			BonusObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Currency-entry setup. m_IapType is copied from the page IapScript currently shows, so that
	/// page must be current before this is called.
	/// </summary>
	public void Init(int index, bool isDollar, string price, int amount, string productID)
	{
		
		mIndex = index;
		mIsDollar = isDollar;
		mAmount = amount;
		m_IapType = IapScript.mInstance.CurrentPage;
		
		if( m_IapType == IapScript.IapType.Gold)
		{
			GoodsCurrencyIcon.gameObject.SetActive(true);
		}
		
		mProductID = productID;
		GoodsAmountLabel.text = "x" + mAmount.ToString();
		GoodsPriceLabel.text = price;
		priceString = price;
		
        if (isDollar)
        {
            GoodsCurrencyIcon.spriteName = "dollar2";
        }
        else
        {
            GoodsCurrencyIcon.spriteName = "mithril1";
        }

        if(m_IapType == IapScript.IapType.Mithril)
        {
            // Icon sprite is "LV" plus one character computed from the index, so each higher index
            // gives a character one code lower; Gold icons add a "2" suffix.
            GoodsIcon.spriteName = "LV" + ((char)(71 - index));
        }
        else if(m_IapType == IapScript.IapType.Gold)
        {
            GoodsIcon.spriteName = "LV" + ((char)(71 - index)) + "2";
        }
	}
	
	/// <summary>
	/// Package setup: the amount is fixed at 1 and the name is a localization key, resolved by
	/// enabling UILocalizationX. mPackageData must be assigned before this call because the checks
	/// below read it.
	/// </summary>
	public void Init(int index, bool isDollar, string price, string name, string productID)
	{
		mIndex = index;
		mIsDollar = isDollar;
		mAmount = 1;
		m_IapType = IapScript.mInstance.CurrentPage;
		
		mProductID = productID;
		GoodsAmountLabel.text = name;
		GoodsAmountLabel.gameObject.GetComponent<UILocalizationX>().enabled = true;
		
		// A package with a recorded purchase count above zero, other than a material chest, shows
		// the owned text and sets owned, which makes OnBuyClicked ignore clicks.
		if(GameApp.GetInstance().GetUserState().AnalysisManager.GetPackageBuy(index) > 0 && mPackageData!=null && !mPackageData.IsMaterialChest())
		{
			GoodsPriceLabel.text = "LOC_ITEM_TIPS_2";
			GoodsPriceLabel.GetComponent<UILocalizationX>().enabled = true;
			owned = true;
		}
		else if(mPackageData.IsMaterialChest() == true)
		{
			GoodsPriceLabel.text = LocalizationManager.GetInstance().GetString("LOC_VOID_M_CHOICE_TIPS_3");
			priceString = price;
		}
		else
		{
			GoodsPriceLabel.text = price;
			priceString = price;
		}

		
        if (isDollar)
        {
            GoodsCurrencyIcon.spriteName = "dollar2";
        }
        else
        {
            GoodsCurrencyIcon.spriteName = "mithril1";
        }

		// Package numbering starts at 1, so index 0 uses sprite "box1" and detail key
		// LOC_IAP_DETAIL_1, and index 2 uses "box3" and LOC_IAP_DETAIL_3.
		GoodsIcon.spriteName = "box"+((int)(index+1)).ToString();
		
		
		GoodsIcon.MakePixelPerfect();
		
		if(mPackageData.IsMaterialChest() == true)
		{
			GoodsIcon.transform.localScale = Vector3.one * 0.9f;
		}
		
		if( PackageDescription != null )
		{
			PackageDescription.text = LocalizationManager.GetInstance().GetString("LOC_IAP_DETAIL_" + (index + 1));
            
		}
		
		// A pending jump to this package type's material list is reset to None before the page
		// opens, so it fires only once.
		if (IapScript.mInstance.IsGotoAllMaterialList != IapScript.IapPackageType.None && IapScript.mInstance.IsGotoAllMaterialList == mPackageData.PackageType)
		{
			IapScript.mInstance.IsGotoAllMaterialList = IapScript.IapPackageType.None;
			IapScript.mInstance.ShowAllMaterialPage(this);
		}

	}
	
	public void Select()
	{
		GoodsSelectBackground.gameObject.SetActive(true);
		Arrow.SetActive(true);
		
		// Enabling the collider lets the buy button take clicks and also lets a body click count
		// as a buy.
		BuyButton.collider.enabled = true;
	}
	
	public void UnSelect()
	{
		GoodsSelectBackground.gameObject.SetActive(false);
		Arrow.SetActive(false);
		
		BuyButton.collider.enabled = false;
	}
	
	
	void OnPress(bool isPress)
	{
		if(isPress)
		{
			IapScript.mInstance.SetNeedUpdate();
		}
	}
	public string priceString;
	private bool owned;
	public void OnBuyClicked(GameObject go)
	{		
		// Gold entries buy only through their button; body clicks return before any sound plays.
		if(go==this.gameObject && m_IapType==IapScript.IapType.Gold)
		{
			return;
		}
		AudioManager.GetInstance().PlaySound( AudioName.MENU_BOTTON_OK );
		// Accepted when the buy button itself was clicked, or the body while the entry is
		// selected.
		if ( go == BuyButton || ( BuyButton.collider.enabled && go == this.gameObject ))
		{
			if(owned) //already owned, ignore click
			{
				return;
			}
			// The free-mithril entry opens the ads popup from Resources instead of buying.
			if ( this == IapScript.mInstance.FreeMithrilGoods )
			{
				GameObject original = Resources.Load("UI/Menu/Ads/Prefab/AdsUI") as GameObject;
				GameObject popupUI = Instantiate(original) as GameObject;
			}
			else
			{
				UserState userState = GameApp.GetInstance().GetUserState();
				MithrilRewardsScript.mIapFrom = MithrilRewardsScript.IAPFrom.NORMAL;
				switch ( m_IapType )
				{
				case IapScript.IapType.Gold:
					// Gold stops at the cash cap. Otherwise mithril is charged rounded up (mPrice
					// 2.5 charges 3) and content is granted at once. Too little mithril shows a
					// message whose buttons return to OnMsgButtonClick.
					if (userState.GetCash() >= Global.MAX_CASH)
					{
						UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_43"));
						return;
					}
					if ( userState.GetMithril() >= mPrice)
					{
						userState.BuyWithMithril( Mathf.CeilToInt(mPrice) );
						IapData tmpData = new IapData();
						tmpData.Type = m_IapType;
						tmpData.Index = mIndex;
						tmpData.Amount = mAmount;
						MithrilRewardsScript.ProvideContent(tmpData);
					}
					else
					{
						UIMsgBox.instance.ShowMithrilNotEnoughMessage(this);
					}
					break;
				case IapScript.IapType.Package:
				case IapScript.IapType.Mithril:
					// Material chests open the material list instead of starting a purchase.
					if (mPackageData != null && mPackageData.IsMaterialChest() == true)
					{
						IapScript.mInstance.ShowAllMaterialPage(this);
					}
					else
					{
						if (mPackageData != null && mPackageData.IsMaterialChest() == true)
						{
							GameApp gameApp = GameApp.GetInstance();
							if (gameApp.GetUserState().HasLoginOnline() == true)
							{
							}
							else
							{
								SwVoidOnlineProcess.NotRegistedMessage();
								break;
							}
						}

						if (mPackageData != null && mPackageData.IsMaterialChest() == true)
						{
							IapScript.mInstance.WaitPackageCheckStart(this);
						}
						else
						{
							IapScript.mInstance.WaitIAPResultStart(this);
						}
						
						if (mPackageData != null && mPackageData.IsMaterialChest() == true)
						{
							IAP.sPurchaseStatus = (int)0;
							SwVoidDataManager.SendCheckServerRequest();
						}
						else if(Global.ENABLE_IAP)
						{
							if (GameApp.GetInstance().IsConnectedToInternet() == true)
							{
								IAP.NowPurchaseProduct(mProductID, "1");	
							}
							else
							{
								IapScript.mInstance.WaitIAPResultEnd();
								UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
							}
							
						}
						else
						{
							// With IAP disabled, content is granted by the coroutine after a
							// delay. It is started by name, so ProvideContent must keep that name.
							StartCoroutine("ProvideContent");
						}	
					}
					break;
				}
			}
		}
	}
	
	public void SetAlpha(float alpha)
	{
		foreach (UIWidget widget in mWidgets)
		{
			widget.alpha = alpha;
		}
	}
		
	/// <summary>
	/// For the not-enough-mithril message, YES closes it and opens the Mithril page, and any other
	/// button just closes it. Other messages close only on OK.
	/// </summary>
	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		if(whichMsg.EventId == (int)(UIMsg.UIMsgNotification.ShowMithrilNotEnough))
		{
			if(buttonId == UIMsg.UIMsgButton.YES)
			{
				UIMsgBox.instance.CloseMessage();
				IapScript.mInstance.OpenPage(IapScript.IapType.Mithril);
				AudioManager.GetInstance().PlaySound( AudioName.MENU_BOTTON_OK );
			}
			else
			{
				UIMsgBox.instance.CloseMessage();
				AudioManager.GetInstance().PlaySound( AudioName.MENU_BOTTON_CANCEL );
			}
		}
		else
		{
			if(buttonId == UIMsg.UIMsgButton.OK)
			{
				UIMsgBox.instance.CloseMessage();
				
				AudioManager.GetInstance().PlaySound( AudioName.MENU_BOTTON_OK );
			}
		}
	}

	/// <summary>
	/// Resets the purchase status, waits one second, then grants content. Mithril entries get an
	/// IapData built from index and amount, Package entries get mPackageData, and other types
	/// receive nothing here.
	/// </summary>
	IEnumerator ProvideContent() 
	{
		IAP.sPurchaseStatus = (int)0;
		yield return new WaitForSeconds(1f);
		UserState userState = GameApp.GetInstance().GetUserState();
		switch ( m_IapType )
		{
			case IapScript.IapType.Mithril:
				IapData data = new IapData();
				data.Type = m_IapType;
				data.Index = mIndex;
				data.Amount = mAmount;
				MithrilRewardsScript.ProvideContent(data);
				break;
			case IapScript.IapType.Package:
				MithrilRewardsScript.ProvideContent(mPackageData);
				break;		
		}
		
		yield return null;
	}
	
	public string GetProductID()
	{
		return mProductID;
	}
	
	/// <summary>
	/// On iPhone only, replaces the shown price with the store's localized price for this product.
	/// Free-mithril and Gold entries are skipped, since they are not bought through the store here.
	/// </summary>
	public void RefreshPrice()
	{
		if (this != IapScript.mInstance.FreeMithrilGoods && m_IapType!=IapScript.IapType.Gold)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				String strPrice = MithrilRewardsScript.Instance.GetIAPLocalizedPrice(mProductID);
				GoodsPriceLabel.text = strPrice;
				priceString = strPrice;
			}
		}
	}
	
	/// <summary>
	/// Applies the same owned state as the package Init, but at any later time; material chests and
	/// entries without package data are left unchanged.
	/// </summary>
	public void ShowOwned()
	{
		if(mPackageData!=null && !mPackageData.IsMaterialChest())
		{
			GoodsPriceLabel.GetComponent<UILocalizationX>().SetText("LOC_ITEM_TIPS_2");
			owned = true;
		}
	}
}
