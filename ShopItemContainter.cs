/*
 * Drives one entry of the shop's equipment scroll list: price label, currency icon, lock, owned
 * and suit markers, stage and PVP unlock hints, and a sale countdown for the trial weapon. A
 * SetPrice overload for a weapon, an armor or a shop item fills the entry. Each overload records
 * the currency and price and colors the price through CheckMoneyOrMithrilEnough against the
 * player's cash or mithril. Each also stores a tag: 5, the caller's armor tag, or 6, the same
 * values ShopDescriptionScript branches on. Pressing the entry empties the description's effect
 * line and asks the scroll list to update.
 */
using UnityEngine;  

public class ShopItemContainter : MonoBehaviour 
{
    public ScrollEquipsScript ScrollEquipsObject;
    public UISprite Background;
    public GameObject PriceObj;
    public UISprite CurrencyIcon;
    public UILabel Price;
    public UISprite EquipIcon;
    public UILabel UnlockTip;
    public UISprite LockIcon;
    public GameObject LockObj;
    public UILabel PVPUnlockTip;
    public UISprite SuitStateSprite;
    public UISprite SuitStateSpriteBackground;
    public UILabel ItemCount;
    public UISprite OwnedTag;

    // 试用枪弹出
    public GameObject SaleTimeObj;
    public UILabel SaleCountDown;
    
    /// <summary>
    /// Fetched in Awake from the same object; the entry starts at half alpha.
    /// </summary>
    private UIWidgetSet mWidgetSet;
    
    private int mTag;

    /// <summary>
    /// The price is held only as an AntiCracking-encoded string; every read of mPrice decodes it
    /// and every write encodes it again.
    /// </summary>
    private string _mPrice;
    private int mPrice
    {
        get { return AntiCracking.DecryptBufferStr(_mPrice, "zhuangbeijiage"); }
        set { _mPrice = AntiCracking.CryptBufferStr(value, "zhuangbeijiage"); }
    }

    /// <summary>
    /// Chooses which balance CheckMoneyOrMithrilEnough compares against; set by each SetPrice.
    /// </summary>
    private bool mIsGold = true;
    

    public int EquipID
    {
        get;
        set;
    }

    public UIWidgetSet WidgetSet
    {
        get
        {
            return mWidgetSet;
        }
    }
    
    // Use this for initialization
    void Awake () 
    {
        mWidgetSet = GetComponent<UIWidgetSet>();
        
        mWidgetSet.SetAlpha(0.5f);

        // ItemCount and SaleTimeObj are optional here and stay hidden until a shop item or the
        // trial weapon turns them on.
        if(ItemCount != null)
        {
            ItemCount.gameObject.SetActive(false);
        }

        if (SaleTimeObj != null)
        {
            SaleTimeObj.SetActive(false);
        }
    }

    void Update()
    {
        if (SaleTimeObj != null && SaleTimeObj.activeSelf && SaleCountDown != null)
        {
            // While seconds remain, the label shows the remaining time each frame. Once the time
            // runs out, the user state is told, the timer hides, and the price is divided by
            // Global.TRIAL_WEAPON_SALE_RATE and rounded up before it is recolored.
            if (GameApp.GetInstance().GetUserState().GetTrialWeaponBuySeconds() > 0)
            {
                SaleCountDown.text = GameApp.GetInstance().GetUserState().GetTrialWeaponBuySecondsString();
            }
            else
            {
                GameApp.GetInstance().GetUserState().CheckTrialWeaponBuySecondsOver();
                SaleTimeObj.SetActive(false);
                mPrice = Mathf.CeilToInt(mPrice / Global.TRIAL_WEAPON_SALE_RATE);

                CheckMoneyOrMithrilEnough();
            }
        }
    }

    public void SetPrice(Weapon weapon)
    {
        // A zero mithril cost means the price is in gold; otherwise the mithril cost is used and
        // the gold price is ignored.
        if (weapon.Mithril == 0)
        {
            CurrencyIcon.spriteName = "icon_dollar1";
            CurrencyIcon.width = 35;
            CurrencyIcon.height = 35;
            mIsGold = true;
            mPrice = weapon.Price;
        }
        else
        {
            CurrencyIcon.spriteName = "icon_mithril1";
            CurrencyIcon.width = 35;
            CurrencyIcon.height = 35;
            mIsGold = false;
            mPrice = weapon.Mithril;
        }

        // Coloring reads mIsGold and mPrice, so it must follow the currency choice.
        CheckMoneyOrMithrilEnough();

        CurrencyIcon.transform.localScale = Vector3.one * 0.5f;
        
        PriceObj.SetActive(false);

        //已开启
        if (weapon.Level != 0 && weapon.Level !=15)
        {
            // Any level other than 0 or 15 shows the owned tag.
            OwnedTag.gameObject.SetActive(true);
        }

        // levelString stays empty for difficulty modes other than normal and heroic; StageID is
        // shown one-based, so stage 0 reads as 1.
        string levelString = string.Empty;
        if (weapon.UnlockLevel.Difficult == EDifficultMode.NORMAL)
        {
            levelString = LocalizationManager.GetInstance().GetString("LOC_BUTTON_MODE_1");
        }
        else if (weapon.UnlockLevel.Difficult == EDifficultMode.HEROIC)
        {
            levelString = LocalizationManager.GetInstance().GetString("LOC_BUTTON_MODE_2");
        }
        UnlockTip.text = LocalizationManager.GetInstance().GetString("LOC_ICON_25", weapon.UnlockLevel.StageID + 1, levelString);
        if (PVPUnlockTip != null)
        {
            // The PVP hint appears only while the player's rank id is below the required level;
            // otherwise it is cleared, which also makes NeedShowPVPUnlockTip return false.
            int rankID = GameApp.GetInstance().GetUserState().GetRank().rankID;
            if (rankID < weapon.UnlockPVPLevel)
            {
                PVPUnlockTip.text = LocalizationManager.GetInstance().GetString("LOC_ICON_26", (int)weapon.UnlockPVPLevel);
            }
            else
            {
                PVPUnlockTip.text = string.Empty;
            }
        }

        // 试用枪有翻倍销售
        if (GameApp.GetInstance().GetUserState().GetTrialWeaponBuyID() == weapon.GunID)
        {
            // Only the weapon whose gun id is the current trial-buy id shows the countdown, which
            // Update then drives.
            SaleTimeObj.SetActive(true);
        }

        mTag = 5;
    }

    /// <summary>
    /// Same flow as the weapon overload without the trial sale; the tag comes from the caller.
    /// </summary>
    public void SetPrice(Armor armor, int tag)
    {
        if (armor.Mithril == 0)
        {
            CurrencyIcon.spriteName = "icon_dollar1";
            CurrencyIcon.width = 35;
            CurrencyIcon.height = 35;
            mIsGold = true;
            mPrice = armor.Price;
        }
        else
        {
            CurrencyIcon.spriteName = "icon_mithril1";
            CurrencyIcon.width = 35;
            CurrencyIcon.height = 35;
            mIsGold = false;
            mPrice = armor.Mithril;
        }

        CheckMoneyOrMithrilEnough();

        CurrencyIcon.transform.localScale = Vector3.one * 0.5f;
        
        PriceObj.SetActive(false);
        
        //已开启
        if (armor.Level != 0 && armor.Level !=15)
        {
            OwnedTag.gameObject.SetActive(true);
        }
        
        string levelString = string.Empty;
        if (armor.UnlockLevel.Difficult == EDifficultMode.NORMAL)
        {
            levelString = LocalizationManager.GetInstance().GetString("LOC_BUTTON_MODE_1");
        }
        else if (armor.UnlockLevel.Difficult == EDifficultMode.HEROIC)
        {
            levelString = LocalizationManager.GetInstance().GetString("LOC_BUTTON_MODE_2");
        }
        UnlockTip.text = LocalizationManager.GetInstance().GetString("LOC_ICON_25", armor.UnlockLevel.StageID + 1, levelString);

        if (PVPUnlockTip != null)
        {
            int rankID = GameApp.GetInstance().GetUserState().GetRank().rankID;
            if (rankID < armor.UnlockPVPLevel)
            {
                PVPUnlockTip.text = LocalizationManager.GetInstance().GetString("LOC_ICON_26", (int)armor.UnlockPVPLevel);
            }
            else
            {
                PVPUnlockTip.text = string.Empty;
            }
        }

        mTag = tag;
    }

    /// <summary>
    /// Items have no unlock conditions: the PVP hint is cleared and the bundle count is shown as
    /// "x" plus the count, e.g. "x5".
    /// </summary>
    public void SetPrice(ShopItem shopItem)
    {
        if (shopItem.GetMithril() == 0)
        {
          CurrencyIcon.spriteName = "icon_dollar1";
          CurrencyIcon.width = 35;
          CurrencyIcon.height = 35;
          mIsGold = true;
          mPrice = shopItem.GetGold();
        }
        else
        {
            CurrencyIcon.spriteName = "icon_mithril1";
            CurrencyIcon.width = 35;
            CurrencyIcon.height = 35;
            mIsGold = false;
            mPrice = shopItem.GetMithril();
        }
        
        CheckMoneyOrMithrilEnough();
        
        CurrencyIcon.transform.localScale = Vector3.one * 0.5f;
        
        PriceObj.SetActive(false);
        
        mTag = 6;
        ItemCount.gameObject.SetActive(true);
        ItemCount.text = "x" + shopItem.GetCount();

        if (PVPUnlockTip != null)
        {
            PVPUnlockTip.text = string.Empty;
        }
    }

    public void SetSuitStateSprite(Armor armor)
    {
        if (SuitStateSprite != null && SuitStateSpriteBackground != null)
        {
            // Non-bag armor shows the suit sprite named from its set element, e.g. element 2 uses
            // "suits_2"; bags hide both sprites. Nothing changes if either sprite is unassigned.
            if (armor.GetArmorType() != BodyType.Bag)
            {
                SuitStateSprite.gameObject.SetActive(true);
                SuitStateSprite.spriteName = ("suits_" + armor.SetElement);
                SuitStateSpriteBackground.gameObject.SetActive(true);
            }
            else
            {
                SuitStateSprite.gameObject.SetActive(false);
                SuitStateSpriteBackground.gameObject.SetActive(false);
            }
        }
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            // NGUI press callback; on press down the effect line is emptied so the description's
            // fill animation replays from 0.
            ScrollEquipsObject.ShopUI.Description.EffectLine.fillAmount = 0;
            ScrollEquipsObject.SetNeedUpdate();
        }
    }

    public void SetLock()
    {
        // The icon dims to 0.6 alpha, and an active LockObj also makes NeedShowPVPUnlockTip return
        // false.
        LockObj.SetActive(true);
        LockIcon.gameObject.SetActive(true);
        EquipIcon.alpha = 0.6f;
    }

    /// <summary> 设置不同颜色金钱价格 </summary>
    public void CheckMoneyOrMithrilEnough()
    {
        // A balance equal to or above the price takes the gold or mithril color prefix; otherwise
        // the shared not-enough prefix is used, e.g. a 500 gold price with 300 cash.
        if (mIsGold)
        {
            if (GameApp.GetInstance().GetUserState().GetCash() >= mPrice)
            {
                Price.text = UIConstant.CURRENCY_COLOR_GOLD_PREFIX + mPrice + UIConstant.COLOR_POSTFIX;
            }
            else
            {
                Price.text = UIConstant.CURRENCY_COLOR_NOT_ENOUGH_PREFIX + mPrice + UIConstant.COLOR_POSTFIX;
            }
        }
        else
        {
            if (GameApp.GetInstance().GetUserState().GetMithril() >= mPrice)
            {
                Price.text = UIConstant.CURRENCY_COLOR_MITHRIL_PREFIX + mPrice + UIConstant.COLOR_POSTFIX;
            }
            else
            {
                Price.text = UIConstant.CURRENCY_COLOR_NOT_ENOUGH_PREFIX + mPrice + UIConstant.COLOR_POSTFIX;
            }
        }
    }

    /// <summary> 是否需要显示PVP解锁提示 </summary>
    public bool NeedShowPVPUnlockTip()
    {
        // True only in multiplayer, with a PVP tip label that is present and non-empty, and with
        // the entry not locked.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && PVPUnlockTip != null && PVPUnlockTip.text != string.Empty && !LockObj.activeSelf)
            return true;
        else
            return false;
    }
}
