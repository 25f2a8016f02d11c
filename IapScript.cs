/*
 * The in-game store panel. It builds one card per row of an IAP_LIST sheet for the mithril, gold
 * or package page, keeps one card selected, and runs a purchase. The material buy button shows a
 * busy box and sends a server check. When VoidServerCheckSuccess is then called, it starts the
 * store purchase and the timer. After that, Update polls IAP.purchaseStatus() each frame until the
 * purchase succeeds, fails or times out. IAPSuccess, IAPFailed and IAPFailedInVoidServer each
 * close the busy box and show the result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class IapScript : MonoBehaviour
{
	public enum IapType
	{
		Mithril,
		Gold,
		Package,
		Nothing,
		PVP
	}

	public enum IapPackageType
	{
		RookiePack,
		ExpertPack,
		ColorPack,
		LevelUnlockPack,
		CopperChest,
		SilverChest,
		GoldChest,
		None
	}

	/// <summary>
	/// Awake sets this and OnDestroy clears it, so only the most recently awakened panel is
	/// reachable through it.
	/// </summary>
	public static IapScript mInstance;

	public GameObject MithrilButton;
	public GameObject GoldButton;
	public GameObject PackageButton;
	public GameObject CloseButton;
	public UIGrid GoodsGrid;
	public IapGoodsScript GoodsTemplate;
	public GameObject MaterialPage;
	public UILabel MaterialPriceLabel;
	public GameObject MaterialCloseButton;
	public GameObject MaterialBuyButton;
	public GameObject RewardPage;
	public UILabel RewardLabel;
	public GameObject RewardCloseButton;

	/// <summary>
	/// The card for the last row of the mithril sheet; ClearGoods resets it to null.
	/// </summary>
	[HideInInspector]public IapGoodsScript FreeMithrilGoods;
	/// <summary>
	/// These goto flags are set before OpenPage(Package). ShowPackageGoods reads them and resets
	/// all of them to false or None.
	/// </summary>
	[HideInInspector]public bool IsGotoUnlockIAP = false;
	[HideInInspector]public bool IsGotoEquipmentSuitPackage = false;
	[HideInInspector]public bool IsGotoMaterialChest = false;
	[HideInInspector]public IapPackageType IsGotoAllMaterialList = IapPackageType.None;
	/// <summary>
	/// Cleared when the material page is closed.
	/// </summary>
	[HideInInspector]public SwVoidMaterialInfo lastSelected;

	private IapType mCurrentPage = IapType.Nothing;
	private List<IapGoodsScript> mGoodsList = new List<IapGoodsScript>();
	private IapGoodsScript mSelectedGoods;
	/// <summary>
	/// The card whose purchase is pending. WaitIAPResultStart and WaitPackageCheckStart set it, and
	/// VoidServerCheckSuccess and IAPSuccess read it. WaitIAPResultEnd leaves it as it is.
	/// </summary>
	private IapGoodsScript mWaitingGoods;
	/// <summary>
	/// Set by ShowAllMaterialPage; the material buy button hands it to WaitPackageCheckStart.
	/// </summary>
	private IapGoodsScript mMaterialGoods;

	/// <summary>
	/// For one second after SetNeedUpdate, Update re-selects the card nearest the panel's centre on
	/// every frame.
	/// </summary>
	private bool mNeedUpdate = false;
	private float mNeedUpdateStartTime;
	private float mNeedUpdateTimeLimit = 1.0f;

	private bool mIsWaitingIAPResult = false;
	private float mWaitingIAPResultStartTime;
	/// <summary>
	/// Seconds measured with Time.time. For example, a wait that starts at 10 fails at 130 or
	/// later.
	/// </summary>
	private float mWaitingIAPResultTimeOutLimit = 120.0f;

	public IapType CurrentPage
	{
		get { return mCurrentPage; }
	}

	void Awake()
	{
		mInstance = this;

		UIEventListener.Get(MithrilButton).onClick += OnClickButton;
		UIEventListener.Get(GoldButton).onClick += OnClickButton;
		UIEventListener.Get(PackageButton).onClick += OnClickButton;
		UIEventListener.Get(CloseButton).onClick += OnClickButton;
		UIEventListener.Get(MaterialCloseButton).onClick += OnClickButton;
		UIEventListener.Get(MaterialBuyButton).onClick += OnClickButton;
		UIEventListener.Get(RewardCloseButton).onClick += OnClickButton;

		GoodsTemplate.gameObject.SetActive(false);
		MaterialPage.SetActive(false);
		RewardPage.SetActive(false);
	}

	void OnDestroy()
	{
		mInstance = null;
	}

	void Update()
	{
		if (mNeedUpdate)
		{
			// Runs before the time check, so it also runs on the frame that ends the window.
			SelectCenterGoods();
			if (Time.time - mNeedUpdateStartTime >= mNeedUpdateTimeLimit)
			{
				mNeedUpdate = false;
			}
		}

		if (mIsWaitingIAPResult)
		{
			// The return skips polling on the frame that times out, because IAPFailed has already
			// ended the wait.
			if (Time.time - mWaitingIAPResultStartTime >= mWaitingIAPResultTimeOutLimit)
			{
				IAPFailed();
				return;
			}

			int purchaseStatus = IAP.purchaseStatus();
			// A status of 0 means the purchase is still pending, so waiting continues. A status of
			// 1 or 10 only ends the wait, without a message. Any other value is handled as a
			// failure.
			if (purchaseStatus == 0)
			{
				return;
			}
			else if (purchaseStatus == 1 || purchaseStatus == 10)
			{
				WaitIAPResultEnd();
			}
			else
			{
				IAPFailed();
			}
		}
	}

	/// <summary>
	/// ClearGoods sets the selection to null, so after the page is built, the first card is
	/// selected unless the package goto already picked one. The Nothing and PVP pages build no
	/// cards.
	/// </summary>
	public void OpenPage(IapType iapType)
	{
		gameObject.SetActive(true);
		MaterialPage.SetActive(false);
		mCurrentPage = iapType;
		ClearGoods();

		switch (iapType)
		{
		case IapType.Mithril:
			ShowMithrilGoods();
			break;
		case IapType.Gold:
			ShowGoldGoods();
			break;
		case IapType.Package:
			ShowPackageGoods();
			break;
		}

		GoodsGrid.Reposition();
		if (mSelectedGoods == null && mGoodsList.Count > 0)
		{
			SelectGoods(mGoodsList[0]);
		}
	}

	/// <summary>
	/// SetActive(false) hides each card at once, because Unity's Destroy only removes the object at
	/// the end of the frame.
	/// </summary>
	private void ClearGoods()
	{
		foreach (IapGoodsScript goods in mGoodsList)
		{
			goods.gameObject.SetActive(false);
			Destroy(goods.gameObject);
		}
		mGoodsList.Clear();
		mSelectedGoods = null;
		FreeMithrilGoods = null;
	}

	/// <summary>
	/// The template is inactive after Awake, so each clone is activated. Its local scale is reset
	/// because re-parenting keeps world scale.
	/// </summary>
	private IapGoodsScript CreateGoods()
	{
		GameObject goodsObject = Instantiate(GoodsTemplate.gameObject) as GameObject;
		goodsObject.transform.parent = GoodsGrid.transform;
		goodsObject.transform.localScale = Vector3.one;
		goodsObject.SetActive(true);
		IapGoodsScript goods = goodsObject.GetComponent<IapGoodsScript>();
		mGoodsList.Add(goods);
		return goods;
	}

	private void ShowMithrilGoods()
	{
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_MITRHIL);
		for (int i = 0; i < table.Count; i++)
		{
			IapGoodsScript goods = CreateGoods();
			// The last row becomes the free card, with its label from column 2 and no product id.
			// For example, with 5 rows, rows 0 to 3 are paid and row 4 is free.
			if (i == table.Count - 1)
			{
				FreeMithrilGoods = goods;
				goods.Init(table.GetInt(i, 0), false, table.GetString(i, 2), table.GetInt(i, 3), string.Empty);
			}
			else
			{
				// The price label is "$" followed by column 1, and the product id is column 4 in
				// lower case.
				goods.Init(table.GetInt(i, 0), true, "$" + table.GetString(i, 1), table.GetInt(i, 3), table.GetString(i, 4).ToLower());
			}
		}
	}

	private void ShowGoldGoods()
	{
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_GOLD);
		// The loop stops before the last row, so a sheet of 4 rows gives 3 cards.
		for (int i = 0; i < table.Count - 1; i++)
		{
			IapGoodsScript goods = CreateGoods();
			goods.Init(table.GetInt(i, 0), false, table.GetString(i, 1), table.GetInt(i, 3), table.GetString(i, 4).ToLower());
			// Column 1 is used both as the label text and, read as a float, as the price.
			goods.mPrice = table.GetFloat(i, 1);
		}
	}

	private void ShowPackageGoods()
	{
		if (IsGotoMaterialChest)
		{
			IsGotoAllMaterialList = IapPackageType.CopperChest;
		}

		// The flags are checked in priority order: unlock first, then equipment suit, then
		// material chest.
		IapPackageType gotoType = IapPackageType.None;
		if (IsGotoUnlockIAP)
		{
			gotoType = IapPackageType.LevelUnlockPack;
		}
		else if (IsGotoEquipmentSuitPackage)
		{
			gotoType = IapPackageType.ExpertPack;
		}
		else if (IsGotoMaterialChest)
		{
			gotoType = IapPackageType.CopperChest;
		}

		IapGoodsScript gotoGoods = null;
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_PACKAGE);
		for (int i = 0; i < table.Count; i++)
		{
			IapPackageData data = new IapPackageData();
			data.Type = IapType.Package;
			data.Index = i;
			// Column 3 is parsed without regard to case. A name that is not in IapPackageType
			// throws, and the cards for the rows after it are not built.
			data.PackageType = (IapPackageType)Enum.Parse(typeof(IapPackageType), table.GetString(i, 3), true);
			data.HeadID = table.GetInt(i, 4);
			data.ChestID = table.GetInt(i, 5);
			data.HandID = table.GetInt(i, 6);
			data.FootID = table.GetInt(i, 7);
			data.BagID1 = table.GetInt(i, 8);
			data.BagID2 = table.GetInt(i, 9);
			data.GunID1 = table.GetInt(i, 10);
			data.GunID2 = table.GetInt(i, 11);
			data.GunID3 = table.GetInt(i, 12);
			data.ITEMID1 = table.GetInt(i, 13);
			data.ITEMID2 = table.GetInt(i, 14);
			data.ITEMID3 = table.GetInt(i, 15);
			data.COLOR = table.GetInt(i, 16);
			data.ProductID = table.GetString(i, 17).ToLower();

			IapGoodsScript goods = CreateGoods();
			goods.mPackageData = data;
			// Label keys count from 1, so row 0 uses LOC_IAP_PACKETS_1.
			goods.Init(i, true, "$" + table.GetString(i, 0), "LOC_IAP_PACKETS_" + (i + 1), data.ProductID);

			// If several rows match, the last one is selected. With no flag set, only a row typed
			// None would match.
			if (data.PackageType == gotoType)
			{
				gotoGoods = goods;
			}
		}
		if (gotoGoods != null)
		{
			SelectGoods(gotoGoods);
		}

		IsGotoUnlockIAP = false;
		IsGotoEquipmentSuitPackage = false;
		IsGotoMaterialChest = false;
		IsGotoAllMaterialList = IapPackageType.None;
	}

	/// <summary>
	/// Selecting the card that is already selected does nothing. Otherwise the chosen card is drawn
	/// at full alpha and every other card at half alpha.
	/// </summary>
	private void SelectGoods(IapGoodsScript goods)
	{
		if (mSelectedGoods == goods)
		{
			return;
		}
		mSelectedGoods = goods;
		foreach (IapGoodsScript g in mGoodsList)
		{
			if (g == goods)
			{
				g.Select();
				g.SetAlpha(1.0f);
			}
			else
			{
				g.UnSelect();
				g.SetAlpha(0.5f);
			}
		}
	}

	private void SelectCenterGoods()
	{
		IapGoodsScript nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (IapGoodsScript goods in mGoodsList)
		{
			// Only world x is compared. On a tie the earlier card is kept, and an empty list
			// changes nothing.
			float distance = Mathf.Abs(goods.transform.position.x - transform.position.x);
			if (distance < nearestDistance)
			{
				nearest = goods;
				nearestDistance = distance;
			}
		}
		if (nearest != null)
		{
			SelectGoods(nearest);
		}
	}

	public void SetNeedUpdate()
	{
		mNeedUpdate = true;
		mNeedUpdateStartTime = Time.time;
	}

	public void ShowAllMaterialPage(IapGoodsScript iapGoodsScript)
	{
		mMaterialGoods = iapGoodsScript;
		MaterialPage.SetActive(true);
		MaterialPriceLabel.text = iapGoodsScript.priceString;
		// GetComponentsInChildren skips inactive objects, so this runs only after the page has
		// been activated just above.
		foreach (SwVoidMaterialInfo info in MaterialPage.GetComponentsInChildren<SwVoidMaterialInfo>())
		{
			info.CheckWish();
		}
	}

	/// <summary>
	/// Needs mWaitingGoods, which the buy button sets through WaitPackageCheckStart.
	/// WaitIAPResultStart restarts the 120-second timer just before the store call.
	/// </summary>
	public void VoidServerCheckSuccess()
	{
		if (Global.ENABLE_IAP && GameApp.GetInstance().IsConnectedToInternet())
		{
			WaitIAPResultStart(mWaitingGoods);
			IAP.NowPurchaseProduct(mWaitingGoods.GetProductID(), "1");
		}
		else
		{
			WaitIAPResultEnd();
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
		}
	}

	public void RecheckWishIcon(short materialId, bool isRandom = false)
	{
		// Every wish icon on the active material page is refreshed; with the page hidden, none are
		// found.
		foreach (SwVoidMaterialInfo info in MaterialPage.GetComponentsInChildren<SwVoidMaterialInfo>())
		{
			info.CheckWish();
		}
	}

	/// <summary>
	/// Builds one line per entry, in dictionary order. For example, {5: 2} gives the name of
	/// material 5 followed by " x2". An empty dictionary gives an empty label.
	/// </summary>
	public void ShowRewardInfo(Dictionary<short, short> materialList)
	{
		WaitIAPResultEnd();
		MaterialPage.SetActive(false);
		RewardPage.SetActive(true);
		string text = string.Empty;
		foreach (KeyValuePair<short, short> material in materialList)
		{
			text += SwVoidDataManager.GetMaterialName(material.Key) + " x" + material.Value + "\n";
		}
		RewardLabel.text = text;
	}

	public void WaitIAPResultStart(IapGoodsScript iapGoodsScript)
	{
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, string.Empty, UIMsgBox.MESSAGE_BOX_TYPE.MSGBOX_BUSY);
		mWaitingGoods = iapGoodsScript;
		mIsWaitingIAPResult = true;
		mWaitingIAPResultStartTime = Time.time;
	}

	/// <summary>
	/// Shows the busy box without starting the timer, so Update neither polls nor times out while
	/// the server check is pending.
	/// </summary>
	public void WaitPackageCheckStart(IapGoodsScript iapGoodsScript)
	{
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, string.Empty, UIMsgBox.MESSAGE_BOX_TYPE.MSGBOX_BUSY);
		mWaitingGoods = iapGoodsScript;
	}

	public void WaitIAPResultEnd()
	{
		UIMsgBox.instance.CloseMessage();
		mIsWaitingIAPResult = false;
	}

	public void IAPSuccess(IapData data)
	{
		// Sends the first-success request only while the user state says no purchase has succeeded
		// yet.
		if (!GameApp.GetInstance().GetUserState().GetFirstIapSuccess())
		{
			SwFirstIapSuccessRequest request = new SwFirstIapSuccessRequest();
			GameApp.GetInstance().GetWWWManager().SendRequest(request);
		}

		WaitIAPResultEnd();
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_IAP_TIPS_5"));
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);

		// Only package purchases mark their card as owned.
		if (mWaitingGoods != null && data.Type == IapType.Package)
		{
			mWaitingGoods.ShowOwned();
		}
	}

	public void IAPFailed()
	{
		WaitIAPResultEnd();
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_IAP_TIPS_4"));
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
	}

	public void IAPFailedInVoidServer(int result)
	{
		WaitIAPResultEnd();
		UIMsgBox.instance.ShowErrorCodeMessage(result);
	}

	private void OnClickButton(GameObject go)
	{
		if (go == MithrilButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			OpenPage(IapType.Mithril);
		}
		else if (go == GoldButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			OpenPage(IapType.Gold);
		}
		else if (go == PackageButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			OpenPage(IapType.Package);
		}
		else if (go == MaterialCloseButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			MaterialPage.SetActive(false);
			lastSelected = null;
		}
		else if (go == MaterialBuyButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			// Buying needs an online login; otherwise a not-registered message is shown and no
			// check is sent.
			if (!GameApp.GetInstance().GetUserState().HasLoginOnline())
			{
				SwVoidOnlineProcess.NotRegistedMessage();
				return;
			}
			MithrilRewardsScript.mIapFrom = MithrilRewardsScript.IAPFrom.NORMAL;
			WaitPackageCheckStart(mMaterialGoods);
			IAP.sPurchaseStatus = 0;
			SwVoidDataManager.SendCheckServerRequest();
		}
		else if (go == RewardCloseButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			RewardPage.SetActive(false);
		}
		else if (go == CloseButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			// Cards are destroyed on close; the next OpenPage rebuilds them from the sheet.
			ClearGoods();
			mCurrentPage = IapType.Nothing;
			gameObject.SetActive(false);
		}
	}
}
