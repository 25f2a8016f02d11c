/*
 * Loads every purchasable product from the IAP_LIST data sheets into IapData records at start,
 * then grants the content once a purchase is confirmed. Store callbacks first set the current
 * product id, then its localized price, then start validation. On the UNITY path a coroutine
 * checks the receipt with a verification server; on the AMAZON path the purchase is accepted at
 * once. Either way the product id is queued in mProductIdList, and Update drains that queue
 * through ProvideContent, which adds currency, unlocks package gear or sends PVP requests,
 * notifies the screen named by mIapFrom and saves. Separate handlers grant clamped ad-reward
 * mithril and cash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One purchasable product: its kind, its table index, its lowercased store id, the price text the
/// store reports, and an amount kept only in encoded form.
/// </summary>
public class IapData
{
    public IapScript.IapType Type;
    public int Index;
    public string ProductID;
    /// <summary>
    /// Starts empty; IsLocalizedPriceInitialized treats an empty price as not yet received from the
    /// store.
    /// </summary>
    public string LocalizedPrice = string.Empty;
    /// <summary>
    /// Holds the amount only as the string made by AntiCracking.CryptBufferStr; the Amount property
    /// encodes on set and decodes on get, so no field of this class holds the raw number.
    /// </summary>
    private string _mAmount;
    public int Amount
    {
        get { return AntiCracking.DecryptBufferStr(_mAmount, "shuliang"); }
        set { _mAmount = AntiCracking.CryptBufferStr(value, "shuliang"); }
    }
}

/// <summary>
/// A package product with the gear it grants: armor unique IDs for six slots, three gun IDs, three
/// item IDs and a color. An ID of zero marks an empty slot, because UnlockArmor, UnlockWeapon and
/// the item grants all skip zero. Package rows never set Amount.
/// </summary>
public class IapPackageData : IapData
{
    public IapScript.IapPackageType PackageType;
    public int HeadID;
    public int ChestID;
    public int HandID;
    public int FootID;
    public int BagID1;
    public int BagID2;
    public int GunID1;
    public int GunID2;
    public int GunID3;
    public int ITEMID1;
    public int ITEMID2;
    public int ITEMID3;
    public int COLOR;
    public const int HEAD = 4, BODY = 5, CHEST = 6, LEG = 7, PACK = 8, WEAPON_ID = 10;

    /// <summary>
    /// True for exactly the copper, silver and gold chest types; ProvideContent handles these three
    /// by sending a chest request rather than unlocking gear.
    /// </summary>
    public bool IsMaterialChest()
    {
        if (PackageType == IapScript.IapPackageType.CopperChest || 
            PackageType == IapScript.IapPackageType.SilverChest || 
            PackageType == IapScript.IapPackageType.GoldChest)
        {
            return true;
        }
        return false;
    }
}

public class MithrilRewardsScript : MonoBehaviour {
    /// <summary>
    /// Which screen started the purchase; ProvideContent reads mIapFrom to pick whether IapScript
    /// or PackagePushScript gets the success callback.
    /// </summary>
    public enum IAPFrom
    {
        NORMAL,
        PACKAGE_PUSH,
    }

    public static MithrilRewardsScript.IAPFrom mIapFrom;

		/// <summary>
		/// Assigned in Start, so it stays null until the first Start has run.
		/// </summary>
		public static MithrilRewardsScript Instance;
		/// <summary>
		/// Set and cleared by ShowDownloadIcon and HideDownloadIcon for other code to read.
		/// </summary>
		public static bool showDownloadIcon = false;
		public GameObject UIStateMgr;
		
		public bool DebugIap = false;
	/// <summary>
	/// Every product loaded in Start; each lookup by product id scans it in order and uses the
	/// first match.
	/// </summary>
	private List<IapData> mIapDataList = new List<IapData>();
    /// <summary>
    /// Product id of the purchase in progress; SetIAPLocalizedPrice, StartIAPValidation and
    /// GetIAPValidation all read it, so SetIAPIdentity must come first.
    /// </summary>
    private string mCurrentProductId;
	/// <summary>
	/// Product ids whose purchase was accepted and which still await granting; Update grants and
	/// clears them.
	/// </summary>
	public List<string> mProductIdList;

	void Start () {
		// Keeps this object, and any product ids still queued, alive across scene loads.
		DontDestroyOnLoad (gameObject);

		Instance = this;
		
		//mithril
		GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_MITRHIL);
		// Mithril rows: column 0 is the index, column 3 the amount, column 4 the store product id.
		for (int i = 0; i < table.Count - 1; i++)
		{
			IapData data = new IapData();
			data.Type = IapScript.IapType.Mithril;
			data.Index = table.GetInt(i, 0);
			data.Amount = table.GetInt(i, 3);
			// Ids are stored lowercase and GetIapData compares with ==, so incoming ids only match
			// if they are lowercase too.
			data.ProductID = table.GetString(i, 4).ToLower();

			mIapDataList.Add(data);
		}
		//gold
		table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_GOLD);
		for (int i = 0; i < table.Count - 1; i++)
		{
			IapData data = new IapData();
			data.Type = IapScript.IapType.Gold;
			data.Index = table.GetInt(i, 0);
			data.Amount = table.GetInt(i, 3);
			data.ProductID = table.GetString(i, 4).ToLower();
		}
		//package
		table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_PACKAGE);
		// Package rows use a different layout: column 3 holds the package type name, columns 4 to
		// 16 the gear IDs and color, column 17 the product id.
		for (int i = 0; i < table.Count; i++)
		{
			IapPackageData data = new IapPackageData();
			data.Type = IapScript.IapType.Package;
			// The row position, not a table column, becomes the index that IncreasePackageBuy
			// later records.
			data.Index = i;
			// Enum.Parse ignores case here but throws ArgumentException for a name that is not a
			// package type, which stops Start before later rows and the PVP sheet load.
			data.PackageType = (IapScript.IapPackageType)System.Enum.Parse(typeof(IapScript.IapPackageType), table.GetString(i, 3), true);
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
			mIapDataList.Add(data);
		}
		//PVP Exp Boost
		table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.IAP_LIST, DataSheetName.IAP_PVP);
		// PVP rows share the mithril column layout: index in 0, amount in 3, product id in 4.
		for (int i = 0; i < table.Count; i++)
		{
			IapData data = new IapData();
			data.Type = IapScript.IapType.PVP;
			data.Index = table.GetInt(i, 0);
			data.Amount = table.GetInt(i, 3);
			data.ProductID = table.GetString(i, 4).ToLower();

			mIapDataList.Add(data);
		}
	}

	
    /// <summary>
    /// Stores the device id that GetIAPValidation appends to the verification request, so it needs
    /// to arrive before any validation starts.
    /// </summary>
    public void GETUDID(string udid)
    {
        GameApp.GetInstance().UUID = udid;
    }
	
	/// <summary>
	/// int.Parse throws FormatException on non-numeric text. The value is clamped to 0..300, so
	/// "500" grants 300 and "-5" grants 0. Once the game has started the mithril is added, logged
	/// for analysis and saved; before that it is passed to GameApp instead.
	/// </summary>
	public void RewardMithril (string msg){
		int mithril = int.Parse(msg);
		//avoid overflowing due to cheating, but keep within legit adcolony offer return values
		mithril = Mathf.Clamp(mithril, 0, 300);
		//perform the adding here
		if (GameApp.GetInstance ().isGameStart ()) {
			GameApp.GetInstance ().GetUserState ().AddMithril (mithril);
			GameApp.GetInstance().GetUserState().AnalysisManager.AddADMithrilAnalysis(mithril);
			GameApp.GetInstance().Save ();
		} else {
			GameApp.GetInstance().SetMithrilFromTapjoy(mithril);
		}
	}

	/// <summary>
	/// After clamping to 0..3001 only 1..3000 is granted: "2500" adds 2500, while "5000" clamps to
	/// 3001 and, like "0", adds nothing and skips the save.
	/// </summary>
	public void RewardCash (string msg)
	{
		int cash = int.Parse(msg);
		//avoid overflowing due to cheating, but keep within legit adcolony offer return value
		cash = Mathf.Clamp(cash, 0, 3001);
		if (cash > 0 && cash <= 3000) {
			GameApp.GetInstance ().GetUserState ().AddCash (cash);	
			GameApp.GetInstance ().GetUserState ().AnalysisManager.AddADCashAnalysis(cash);
			GameApp.GetInstance ().Save ();
		}
	}
	
	/// <summary>
	/// int.Parse throws on non-numeric text before the save is reached.
	/// </summary>
	public void SetRewardStatus (string msg)
	{
		int status = int.Parse(msg);
		//sanity check
		status = Mathf.Clamp(status, 0, 3);
		GameApp.GetInstance ().Save ();
	}
	
	public void ShowDownloadIcon()
	{	// show tapjoy icon
		showDownloadIcon = true;
	}
	
	public void HideDownloadIcon()
	{	// hide tapjoy icon
		showDownloadIcon = false;
	}
	
	/// <summary>
	/// The sent flag is cleared before the thread starts, so StartHttpRequestThread sees no request
	/// as already sent.
	/// </summary>
	public void GetReward()
	{	
		GameApp.GetInstance().httpRequestSent = false;
		GameApp.GetInstance().StartHttpRequestThread();
		
	}
	
	/// <summary>
	/// UNITY starts the server check on the receipt text. AMAZON does no server check: it confirms
	/// with IAP.provideContent and queues the current product id at once. Any other version does
	/// nothing.
	/// </summary>
	public void StartIAPValidation(string base64)
	{
		switch (AndroidConstant.version)
		{
		case AndroidConstant.Version.UNITY:
			StartCoroutine(GetIAPValidation(base64));
			break;
		case AndroidConstant.Version.AMAZON:
			Debug.Log("start Aws Validate, mCurrentProductId=" + mCurrentProductId);
			IAP.provideContent();
			mProductIdList.Add(mCurrentProductId);
			break;
		}
	}

	public void SetIAPIdentity(string id)
	{
		mCurrentProductId = id;
		Debug.Log("SetIAPIdentity, mCurrentProductId=" + mCurrentProductId);
	}
	
	/// <summary>
	/// Writes the price to every entry whose id equals mCurrentProductId, so SetIAPIdentity must be
	/// called before each price; if no entry matches, nothing changes.
	/// </summary>
	public void SetIAPLocalizedPrice(string price)
	{
		foreach(IapData data in mIapDataList)
		{
			if (data.ProductID == mCurrentProductId)
			{
				data.LocalizedPrice = price;
				Debug.Log("......" + mCurrentProductId + "  " + price);
			}
		}
	}
	
	/// <summary>
	/// Returns the first match's price, which is an empty string while the store has not reported
	/// it; an unknown id logs an error and returns null, which callers must handle.
	/// </summary>
	public string GetIAPLocalizedPrice(string productID)
	{
		foreach(IapData data in mIapDataList)
		{
			if (data.ProductID == productID)
			{
				return data.LocalizedPrice;
			}
		}
		Debug.LogError("No localizedPrice for " + productID);
		return null;
	}
	
	/// <summary>
	/// False as soon as any product of this type still has an empty price; true when all have one,
	/// and also true when no product of the type was loaded.
	/// </summary>
	public bool IsLocalizedPriceInitialized(IapScript.IapType type)
	{
		foreach(IapData data in mIapDataList)
		{
			if (data.Type == type && data.LocalizedPrice == string.Empty)
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// Sends the receipt for verification, then either confirms and queues the product or reports
	/// the purchase as canceled. Only StartIAPValidation's UNITY branch starts it.
	/// </summary>
	private IEnumerator GetIAPValidation(string base64)
	{
        // Copied up front because the coroutine spans many frames, and a later SetIAPIdentity
        // would otherwise change which product gets queued.
        string id = mCurrentProductId;
		float startTime = Time.time;
		bool timeOut = false;
		WWW iapWWW = null;
		// The receipt's UTF-8 bytes are Base64-encoded, then made URL-safe by dropping '=' padding
		// and mapping '+' to '-' and '/' to '_'; for example "ab?" gives "YWI/" and then "YWI_".
		byte[] encodeBytes = System.Text.Encoding.UTF8.GetBytes(base64);
		string base64EncodedText = System.Convert.ToBase64String(encodeBytes);//base64 
		string base64UrlEncodedText = base64EncodedText.Replace("=", "").Replace('+', '-').Replace('/','_') ;// base64url
		// Picks the verification endpoint and app code for the store version.
		switch (AndroidConstant.version)
		{
		case AndroidConstant.Version.UNITY:
			iapWWW = new WWW ("http://iap-verify.example:7671/IapStatServer/VerifyAgPay?receipt=" + base64UrlEncodedText + "&appcode=ag006&udid=" + GameApp.GetInstance().UUID);
			break;
		case AndroidConstant.Version.AMAZON:
			Debug.Log("start Aws Validate");
			iapWWW = new WWW ("http://iap-verify.example:7671/IapStatServer/VerifyAwsPay?receipt=" + base64UrlEncodedText + "&appcode=kg006&udid=" + GameApp.GetInstance().UUID);
			break;
		}

		// Polls every half second against Time.time; if the start was at 10.0, the check at 50.5
		// sees 40.5 > 40, so the request is disposed and flagged as timed out.
		while (!iapWWW.isDone)
		{		
			if (Time.time - startTime > 40)
			{
				timeOut = true;
				iapWWW.Dispose();
				break;
			}
			yield return new WaitForSeconds (0.5f);
		}
		
		if (timeOut == true)
		{
			Debug.Log ("...MithrilRewards: http timeout");
			// A timeout is reported to IAP as a cancel, the same as a failed check, and nothing is
			// queued.
			IAP.userCanceled();
		}
		else if (iapWWW.text.Equals ("succ"))
		{
			// Only the exact response text "succ" counts as success; the id saved at the start is
			// queued, not the current one.
			Debug.Log ("iap validation succ!");
			Debug.Log ("...MithrilRewards: ProvideContent");
			IAP.provideContent ();
			mProductIdList.Add(id);
		}
		else
		{
			Debug.Log ("iap validation fail!");
			IAP.userCanceled ();
		}
	}
	
	/// <summary>
	/// Runs on the main thread each frame, granting everything queued since the last frame with a
	/// single save afterwards.
	/// </summary>
	void Update()
	{
		// Inspector toggle that queues one fixed test product once and then resets itself.
		if (DebugIap)
		{
			DebugIap = false;
			mProductIdList.Add("com.obrenex.starwarfare2.RookiePack");
		}
		if (mProductIdList.Count > 0)
		{
			foreach(string productID in mProductIdList)
			{
				// Ids that GetIapData cannot find are logged there and skipped.
				IapData data = GetIapData(productID);
				if (data != null)
				{
					ProvideContent(data);
				}
			}
			// Cleared only after the loop, because changing a List inside foreach throws
			// InvalidOperationException.
			mProductIdList.Clear();
			GameApp.GetInstance().Save();
		}
	}


    /// <summary>
    /// Grants a package directly by product id, without the queue, and only for Package entries.
    /// Rookie and Expert gear is guarded by the user's bought flags, so a second call grants
    /// nothing for them. Every found package, chests included, still records the purchase and
    /// saves.
    /// </summary>
    public void ProvidePac(string s)
    {
        
        UnityEngine.Debug.Log("ProvidePac = " + s);
        UserState user = GameApp.GetInstance().GetUserState();
        IapData data = GetIapData(s);
        if (data != null && data.Type == IapScript.IapType.Package)
        {
            // The cast succeeds because only package rows were created as IapPackageData with type
            // Package.
            IapPackageData package = data as IapPackageData;
            if (package.PackageType == IapScript.IapPackageType.RookiePack)
            {
                if (!user.GetRookiePackBought())
                {
                    UnityEngine.Debug.Log("GetRookiePackBought");
                    UnlockArmor(package.HeadID);
                    UnlockArmor(package.ChestID);
                    UnlockArmor(package.HandID);
                    UnlockArmor(package.FootID);
                    UnlockArmor(package.BagID1);
                    UnlockArmor(package.BagID2);
                    UnlockWeapon(package.GunID1);
                    UnlockWeapon(package.GunID2);
                    UnlockWeapon(package.GunID3);
                    user.SetBattleWeaponID(0, 1);

                    if (!user.GetRookiePackBought())
                    {
                        if (package.ITEMID1 != 0)
                        {
                            // Each nonzero item ID gets 20 added through the user's item
                            // collection.
                            user.GetItems()[package.ITEMID1].AddCount(20);
                        }
                        if (package.ITEMID2 != 0)
                        {
                            user.GetItems()[package.ITEMID2].AddCount(20);
                        }
                        if (package.ITEMID3 != 0)
                        {
                            user.GetItems()[package.ITEMID3].AddCount(20);
                        }
                    }
                    user.SetRookiePackBought(true);
					
					//refresh ui
					if (InterMissionScript.GetInstance() != null)
					{
						InterMissionScript.GetInstance().RefreshAfterIap();
					}					
					if (LoadoutUIScript.Instance != null)
					{
						// The loadout and customize pages are refreshed only while the coop tab is
						// selected.
						if (LoadoutUIScript.Instance.LoadoutPage.IsCoopTabSelected())
						{
							LoadoutUIScript.Instance.LoadoutPage.RefreshLoadout();
							if (CustomizeUIScript.mInstance != null)
							{
								CustomizeUIScript.mInstance.Refresh();
							}
						}
					}
                }
            }
            else if (package.PackageType == IapScript.IapPackageType.ExpertPack)
            {
                if (!user.GetExpertPackBought())
                {
                    UnityEngine.Debug.Log("GetExpertPackBought");
                    UnlockArmor(package.HeadID);
                    UnlockArmor(package.ChestID);
                    UnlockArmor(package.HandID);
                    UnlockArmor(package.FootID);
                    UnlockArmor(package.BagID1);
                    UnlockArmor(package.BagID2);
                    UnlockWeapon(package.GunID1);
                    UnlockWeapon(package.GunID2);
                    UnlockWeapon(package.GunID3);
                    user.SetBattleWeaponID(0, 1);

                    if (!user.GetExpertPackBought())
                    {
                        if (package.ITEMID1 != 0)
                        {
                            user.GetItems()[package.ITEMID1].AddCount(20);
                        }
                        if (package.ITEMID2 != 0)
                        {
                            user.GetItems()[package.ITEMID2].AddCount(20);
                        }
                        if (package.ITEMID3 != 0)
                        {
                            user.GetItems()[package.ITEMID3].AddCount(20);
                        }
                    }
                    user.SetExpertPackBought(true);

					//refresh ui
					if (InterMissionScript.GetInstance() != null)
					{
						InterMissionScript.GetInstance().RefreshAfterIap();
					}					
					if (LoadoutUIScript.Instance != null)
					{
						if (LoadoutUIScript.Instance.LoadoutPage.IsCoopTabSelected())
						{
							LoadoutUIScript.Instance.LoadoutPage.RefreshLoadout();
							if (CustomizeUIScript.mInstance != null)
							{
								CustomizeUIScript.mInstance.Refresh();
							}
						}
					}
                }
            }
            else if (package.PackageType == IapScript.IapPackageType.ColorPack)
            {
                if (!user.GetMultiColorUnlocked())
                {
                    user.SetMultiColorUnlocked(true);
                }
            }
            else if (package.PackageType == IapScript.IapPackageType.LevelUnlockPack)
            {
                // Unlocks everything once. Each map panel whose m_MapID is below
                // TOTAL_ACTIVATED_STAGE then rebuilds its level buttons with their existing level
                // IDs and resets its mission info, so an open mission screen shows the unlock.
                if (!user.GetUnlockPackBought())
                {
                    GameApp.GetInstance().GetUserState().UnlockAllLevel_Weapons_Equips();
                    GameApp.GetInstance().GetUserState().SetUnlockPackBought(true);
                    if (MissionSelectUIScript.m_Instance != null)
                    {
                        foreach (var g in MissionSelectUIScript.m_Instance.m_MapPanels)
                        {
                            if (g.m_MapID < Global.TOTAL_ACTIVATED_STAGE)
                            {
                                g.CancelLevelButtons();
                                foreach (var b in g.m_LevelButtons)
                                {
                                    b.Init(g.m_MapID, b.m_LevelID, g);
                                }
                                g.ResetMissionInfos(g.m_MapID, 1);
                            }
                        }
                    }
                    if (ShopUIScript.GetInstance() != null)
                    {
                        ShopUIScript.GetInstance().RefreshLockIcon();
                    }

                }
            }
            user.AnalysisManager.IncreasePackageBuy(data.Index);

            GameApp.GetInstance().Save();
        }
    }

    /// <summary>
    /// Grants a purchase by its type. Gold and mithril add Amount, record analytics and sync with
    /// the server when connected. Packages unlock gear on every purchase, but their items only on
    /// the first. PVP sends a request over the connection if there is one and through the WWW
    /// manager otherwise. Afterwards the success callback goes to the screen named by mIapFrom,
    /// then the user state is saved.
    /// </summary>
    public static void ProvideContent(IapData data)
    {
        UserState user = GameApp.GetInstance().GetUserState();
        if (data.Type == IapScript.IapType.Gold)
        {
            user.AddCash(data.Amount);
            user.AnalysisManager.AddGoldBuyNum(data.Index, GameAnalysisManager.currentAnalysisVersion);
            if (GameApp.GetInstance().IsConnectedToServer())
            {
                SyncCashRequest request = new SyncCashRequest();
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
        }
        else if (data.Type == IapScript.IapType.Mithril)
        {
            user.AddMithril(data.Amount);
            user.AnalysisManager.AddMithrilBuyNum(data.Index, GameAnalysisManager.currentAnalysisVersion);
            if (GameApp.GetInstance().IsConnectedToServer())
            {
                SyncMithrilRequest request = new SyncMithrilRequest();
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
        }
        else if (data.Type == IapScript.IapType.Package)
        {
            IapPackageData package = data as IapPackageData;
            if (package.PackageType == IapScript.IapPackageType.RookiePack)
            {
                // Clears the trial weapon purchase record when it points at one of the package's
                // guns and still has seconds left; a trial at 0 seconds is left alone.
                if (user.GetTrialWeaponBuyID() == package.GunID1 && user.GetTrialWeaponBuySeconds() > 0)
                {
                    user.ClearTrialWeaponBuyInfo();
                }
                if (user.GetTrialWeaponBuyID() == package.GunID2 && user.GetTrialWeaponBuySeconds() > 0)
                {
                    user.ClearTrialWeaponBuyInfo();
                }
                if (user.GetTrialWeaponBuyID() == package.GunID3 && user.GetTrialWeaponBuySeconds() > 0)
                {
                    user.ClearTrialWeaponBuyInfo();
                }

                UnlockArmor(package.HeadID);
                UnlockArmor(package.ChestID);
                UnlockArmor(package.HandID);
                UnlockArmor(package.FootID);
                UnlockArmor(package.BagID1);
                UnlockArmor(package.BagID2);
                UnlockWeapon(package.GunID1);
                UnlockWeapon(package.GunID2);
                UnlockWeapon(package.GunID3);

                // Rebuying repeats the gear unlocks, but the 20-count items are granted only while
                // the bought flag is still false.
                if (!user.GetRookiePackBought())
                {
                    if (package.ITEMID1 != 0)
                    {
                        user.GetItems()[package.ITEMID1].AddCount(20);
                    }
                    if (package.ITEMID2 != 0)
                    {
                        user.GetItems()[package.ITEMID2].AddCount(20);
                    }
                    if (package.ITEMID3 != 0)
                    {
                        user.GetItems()[package.ITEMID3].AddCount(20);
                    }
                }
                user.SetRookiePackBought(true);
				//refresh ui
				if (InterMissionScript.GetInstance() != null)
				{
					InterMissionScript.GetInstance().RefreshAfterIap();
				}
				if (LoadoutUIScript.Instance != null)
				{
					if (LoadoutUIScript.Instance.LoadoutPage.IsCoopTabSelected())
					{
						LoadoutUIScript.Instance.LoadoutPage.RefreshLoadout();
						if (CustomizeUIScript.mInstance != null)
						{
							CustomizeUIScript.mInstance.Refresh();
						}
					}
				}
            }
            else if (package.PackageType == IapScript.IapPackageType.ExpertPack)
            {
                if (user.GetTrialWeaponBuyID() == package.GunID1 && user.GetTrialWeaponBuySeconds() > 0)
                {
                    user.ClearTrialWeaponBuyInfo();
                }
                if (user.GetTrialWeaponBuyID() == package.GunID2 && user.GetTrialWeaponBuySeconds() > 0)
                {
                    user.ClearTrialWeaponBuyInfo();
                }
                if (user.GetTrialWeaponBuyID() == package.GunID3 && user.GetTrialWeaponBuySeconds() > 0)
                {
                    user.ClearTrialWeaponBuyInfo();
                }

                UnlockArmor(package.HeadID);
                UnlockArmor(package.ChestID);
                UnlockArmor(package.HandID);
                UnlockArmor(package.FootID);
                UnlockArmor(package.BagID1);
                UnlockArmor(package.BagID2);
                UnlockWeapon(package.GunID1);
                UnlockWeapon(package.GunID2);
                UnlockWeapon(package.GunID3);

                if (!user.GetExpertPackBought())
                {
                    if (package.ITEMID1 != 0)
                    {
                        user.GetItems()[package.ITEMID1].AddCount(20);
                    }
                    if (package.ITEMID2 != 0)
                    {
                        user.GetItems()[package.ITEMID2].AddCount(20);
                    }
                    if (package.ITEMID3 != 0)
                    {
                        user.GetItems()[package.ITEMID3].AddCount(20);
                    }
                }
                user.SetExpertPackBought(true);

				//refresh ui
				if (InterMissionScript.GetInstance() != null)
				{
					InterMissionScript.GetInstance().RefreshAfterIap();
				}
				
				if (LoadoutUIScript.Instance != null)
				{
					if (LoadoutUIScript.Instance.LoadoutPage.IsCoopTabSelected())
					{
						LoadoutUIScript.Instance.LoadoutPage.RefreshLoadout();
						if (CustomizeUIScript.mInstance != null)
						{
							CustomizeUIScript.mInstance.Refresh();
						}
					}
				}
      
            }
            else if (package.PackageType == IapScript.IapPackageType.ColorPack)
            {
                user.SetMultiColorUnlocked(true);
            }
            else if (package.PackageType == IapScript.IapPackageType.LevelUnlockPack)
            {
                GameApp.GetInstance().GetUserState().UnlockAllLevel_Weapons_Equips();
                GameApp.GetInstance().GetUserState().SetUnlockPackBought(true);
                if (MissionSelectUIScript.m_Instance != null)
                {
                    foreach (var g in MissionSelectUIScript.m_Instance.m_MapPanels)
                    {
                        if (g.m_MapID < Global.TOTAL_ACTIVATED_STAGE)
                        {
                            g.CancelLevelButtons();
                            foreach (var b in g.m_LevelButtons)
                            {
                                b.Init(g.m_MapID, b.m_LevelID, g);
                            }
                            g.ResetMissionInfos(g.m_MapID, 1);
                        }
                    }
                }
                if (ShopUIScript.GetInstance() != null)
                {
                    ShopUIScript.GetInstance().RefreshLockIcon();
                }
            }
            else if (package.PackageType == IapScript.IapPackageType.CopperChest 
                     || package.PackageType == IapScript.IapPackageType.SilverChest 
                     || package.PackageType == IapScript.IapPackageType.GoldChest)
            {
                // Chests grant nothing locally; the request sent here carries the chest type.
                Debug.Log("购买成功： " + package.PackageType);
                SwVoidDataManager.SendIapChestRequest(package.PackageType);
            }
            // Records the purchase under the package's row index from Start.
            user.AnalysisManager.IncreasePackageBuy(data.Index);
        }
        else if (data.Type == IapScript.IapType.PVP)
        {
            if (GameApp.GetInstance().IsConnectedToServer())
            {
                PvpExpIapRequest request = new PvpExpIapRequest();
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
            else
            {
                SwPvpExpIapWWWRequest request = new SwPvpExpIapWWWRequest();
                GameApp.GetInstance().GetWWWManager().SendRequest(request);
            }
            user.AnalysisManager.IncreasePackageBuy(7);
        }

        // If the screen that started the purchase has no live instance, no callback is made, but
        // the save below still runs.
        if (mIapFrom == IAPFrom.NORMAL && IapScript.mInstance != null)
        {
            IapScript.mInstance.IAPSuccess(data);
        }
        else if (mIapFrom == IAPFrom.PACKAGE_PUSH && PackagePushScript.mInstance != null)
        {
            PackagePushScript.mInstance.IAPSuccess(data);
        }
        GameApp.GetInstance().Save();
    }

	/// <summary>
	/// Exact, case-sensitive match on the lowercased ids; returns the first hit, or logs an error
	/// and returns null.
	/// </summary>
	private IapData GetIapData(string name)
	{
		foreach (IapData data in mIapDataList)
		{
			if (data.ProductID == name)
			{
				return data;
			}
		}
		Debug.LogError("could not find iapdata.");
		return null;
    }

    /// <summary>
    /// On going to the background, frees unused assets and forces a garbage collection; resuming
    /// does nothing here.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Debug.Log("Game will Pause!");
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
	
	/// <summary>
	/// Zero means an empty slot and is skipped, as is an ID with no armor. Armor at level 0 or 15
	/// is set to level 1; any other level is kept, so a level 3 piece stays at 3. The piece goes on
	/// the avatar when there is no loadout UI or its coop tab is selected.
	/// </summary>
	private static void UnlockArmor(int ID)
	{
		if (ID == 0)
			return;
		UserState user = GameApp.GetInstance().GetUserState();
        Armor armor = user.GetArmorByUniqueID(ID);
		if (armor != null)
		{
			if (armor.Level == 0 || armor.Level == 15)
			{ 
				armor.IrregularSetLevel(1, Global.PACKAGE_UNLOCK_VERSION_STRING);
			}
			if (LoadoutUIScript.Instance == null || LoadoutUIScript.Instance.LoadoutPage.IsCoopTabSelected())
			{
				BodyType type = armor.GetArmorType();
				short id = armor.GetArmorID();
				user.SetAvatar(type, id);
			}
		}
    }

    /// <summary>
    /// Zero is skipped. A weapon at level 0 or 15 is set to level 1. Under the same loadout
    /// condition as armor its gun ID goes into battle slot 0, so when GunID1 to GunID3 are unlocked
    /// in order, the last nonzero one ends up in that slot.
    /// </summary>
    private static void UnlockWeapon(int ID)
    {
		if (ID == 0)
			return;
		UserState user = GameApp.GetInstance().GetUserState();
		Weapon weapon = user.GetWeapons()[ID];
		if (weapon != null)
		{
			if (weapon.Level == 0 || weapon.Level == 15)
			{
				weapon.IrregularSetLevel(1, Global.PACKAGE_UNLOCK_VERSION_STRING);
			}
			
			if (LoadoutUIScript.Instance == null || LoadoutUIScript.Instance.LoadoutPage.IsCoopTabSelected())
			{
				int weaponID = weapon.GetGunID();
				user.SetBattleWeaponID(0, weaponID);
			}				
		}
    }
}
