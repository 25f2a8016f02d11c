/*
 * Drives one upgrade offer card inside the weapon upgrade push. It shows the weapon's current and
 * target level, three stat bars and a discounted mithril price, and sells the upgrade when Buy is
 * pressed. WeaponUpgradePushScript creates each card and calls Init with the levels and discount,
 * after which Update keeps the price colour current every 0.15 seconds. A successful purchase
 * upgrades the weapon, saves, opens the level-up window and closes the parent push.
 */
using UnityEngine;

public class WeaponUpgradePlanScript : MonoBehaviour, UIMsgListener
{
    public GameObject BuyButton;

    public UISprite Bar;

    public UISprite SaleOffIcon;
    public UILabel NormalPrice;
    public UILabel Price;
    public UISprite ReduceLine;

    public UISprite WeaponIcon;
    public UILabel CurrentLevel;
    public UILabel GoalLevel;

    public PushCompareScript DamageCompare;
    public PushCompareScript FireRateCompare;
    public PushCompareScript SpeedCompare;

    protected WeaponUpgradePushScript mParent;
    int mOldLevel = 1;
    int mNewLevel = 1;
    Weapon mTargetWeapon;
    int mMithril;
    /// <summary>
    /// Stays false until Init, so Update does not redraw the price before mMithril is known.
    /// </summary>
    bool mInited;
    float mLastCheckPriceTime = 0.0f;
    float mCheckPriceTime = 0.15f;

    void Awake()
    {
        UIEventListener.Get(BuyButton).onClick += OnButtonClick;
        mInited = false;
    }

    void Update()
    {
        if (mInited && Time.time - mLastCheckPriceTime >= mCheckPriceTime)
        {
            mLastCheckPriceTime = Time.time;
            CheckPrice();
        }
    }

    public void Init(Weapon targetWeapon, int oldLevel, int newLevel, float priceOff, WeaponUpgradePushScript parent)
    {
        mInited = true;
        mParent = parent;
        mTargetWeapon = targetWeapon;
        if (mTargetWeapon != null)
        {
            WeaponIcon.spriteName = "weapons_" + mTargetWeapon.GunID.ToString();
            CurrentLevel.text = oldLevel.ToString();
            GoalLevel.text = newLevel.ToString();

            //武器數據比較
            DamageCompare.InitForWeaponUpgradePush(mTargetWeapon, oldLevel, newLevel);
            FireRateCompare.InitForWeaponUpgradePush(mTargetWeapon, oldLevel, newLevel);
            SpeedCompare.InitForWeaponUpgradePush(mTargetWeapon, oldLevel, newLevel);

            int upgradePrice = mTargetWeapon.GetUpgradePriceToLevel(oldLevel, newLevel);
            // The mithril cost is the normal upgrade price divided by the exchange rate,
            // multiplied by priceOff and rounded up. A price of 10000 at a rate of 100 with
            // priceOff 0.5 costs 50.
            mMithril = Mathf.CeilToInt((float)upgradePrice / (float)Global.WEAPON_UPGRADE_PUSH_MITHRIL_EXCHANGE_RATE * priceOff);
            CheckPrice();
            NormalPrice.text = upgradePrice.ToString();
            // The strike line is sized to the normal price label so it spans the whole number.
            ReduceLine.width = NormalPrice.width;

            // Exact float comparison works because the parent passes entries taken straight from
            // WEAPON_UPGRADE_PUSH_OFF; any other value leaves the sale icon unchanged.
            if (priceOff == Global.WEAPON_UPGRADE_PUSH_OFF[0])
            {
                SaleOffIcon.spriteName = "sale_5";
            }
            else if (priceOff == Global.WEAPON_UPGRADE_PUSH_OFF[1])
            {
                SaleOffIcon.spriteName = "sale_6";
            }
            else if (priceOff == Global.WEAPON_UPGRADE_PUSH_OFF[2])
            {
                SaleOffIcon.spriteName = "sale_7";
            }

            mOldLevel = oldLevel;
            mNewLevel = newLevel;
            // Restarts the refresh timer, since CheckPrice has just run.
            mLastCheckPriceTime = Time.time;
        }
    }

    void OnButtonClick(GameObject go)
    {
        if (go == BuyButton)
        {
            UserState userState = GameApp.GetInstance().GetUserState();
            // Checked against the cost computed in Init; on a shortfall the message box offers the
            // mithril page.
            if (userState.GetMithril() >= mMithril)
            {
                userState.BuyWithMithril(mMithril);
                // UpgradeByPlan is called once per level step with the target level, so going from
                // 3 to 6 makes three calls.
                for (int i = mOldLevel; i < mNewLevel; i++)
                {
                    mTargetWeapon.UpgradeByPlan(mNewLevel);
                }
                // Saved before the level-up window opens and the parent closes.
                GameApp.GetInstance().Save();

                //武器升級Window
                GameObject levelupWindowPrefab = Resources.Load("UI/Menu/LevelUpWindow/Prefab/WeaponLevelUp") as GameObject;
                GameObject levelupWindowInstance = Instantiate(levelupWindowPrefab) as GameObject;
                WeaponLevelUpWindow window = levelupWindowInstance.GetComponent<WeaponLevelUpWindow>();
                window.Init(mTargetWeapon, mOldLevel, mNewLevel);

                // Closing the parent destroys the push, and its OnDestroy clears the weapon
                // upgrade ID.
                mParent.Close();
            }
            else
            {
                UIMsgBox.instance.ShowMithrilNotEnoughMessage(this);
            }
        }
    }

    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        if (whichMsg.EventId == (long)MsgboxType.NOT_ENOUGH_MITHRIL)
        {
            // The message closes for any button; only OK opens the mithril page.
            UIMsgBox.instance.CloseMessage();

            if (buttonId == UIMsg.UIMsgButton.OK)
            {
                IapScript.mInstance.OpenPage(IapScript.IapType.Mithril);
            }
        }
    }

    //定時檢查武器價格
    void CheckPrice()
    {
        UserState userState = GameApp.GetInstance().GetUserState();
        if (userState.GetMithril() < mMithril)
        {
            Price.text = UIConstant.CURRENCY_COLOR_NOT_ENOUGH_PREFIX + mMithril.ToString() + "[-]";
        }
        else
        {
            Price.text = UIConstant.CURRENCY_COLOR_MITHRIL_PREFIX + mMithril.ToString() + "[-]";
        }
    }
}
