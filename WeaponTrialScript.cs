/*
 * Runs the weapon trial popup in one of two inspector-chosen modes: letting the player try a
 * weapon, or selling the trialled weapon against a countdown. Awake reads the matching weapon ID
 * from the user state and either builds the popup or destroys it at once. In sell mode, Update
 * refreshes the countdown each frame and the price colour every 0.15 seconds, and removes the
 * popup when time runs out. Button clicks and message-box replies go through OnButtonClick and
 * OnMsgButtonClick. These change the user state, then close the popup, call the mission select
 * screen or open an IAP page.
 */
using UnityEngine;

public class WeaponTrialScript : MonoBehaviour, UIMsgListener
{
    public enum TrialType
    {
        TrialUse,
        TrialBuy
    }

    public TrialType WeaponTrialType;

    public GameObject TryButton;
    public GameObject ExitButton;

    public UISprite WeaponIcon;
    public UISprite WeaponIcon_D;
    public UILabel WeaponLevel;

    public UISprite Currency;

    public UILabel Price;

    public UILabel SaleCountDown;

    public UIGrid CompareGrid;
    public PushCompareScript DPSCompare;
    public PushCompareScript FireRateCompare;
    public PushCompareScript SpeedCompare;

    /// <summary>
    /// Time of the last price refresh. With mCheckPriceTime at 0.15, the price label is redrawn at
    /// most about seven times a second.
    /// </summary>
    float mLastCheckPriceTime = 0.0f;
    float mCheckPriceTime = 0.15f;

    void Awake()
    {
        short weaponID = -1;

        if (WeaponTrialType == TrialType.TrialUse)
        {
            weaponID = GameApp.GetInstance().GetUserState().GetTrialWeaponID();
        }
        else if (WeaponTrialType == TrialType.TrialBuy)
        {
            weaponID = GameApp.GetInstance().GetUserState().GetTrialWeaponBuyID();
        }

        // An ID of zero or below means there is nothing to show, so the popup removes itself
        // during Awake.
        if (weaponID > 0)
        {
            Init(weaponID);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    void Update()
    {
        //武器解鎖跳出倒數計時
        if (WeaponTrialType == TrialType.TrialBuy && SaleCountDown != null)
        {
            // Once the remaining seconds reach zero, the user state is told the sale is over
            // before the popup destroys itself.
            if (GameApp.GetInstance().GetUserState().GetTrialWeaponBuySeconds() > 0.0f)
            {
                SaleCountDown.text = GameApp.GetInstance().GetUserState().GetTrialWeaponBuySecondsString();
            }
            else
            {
                GameApp.GetInstance().GetUserState().CheckTrialWeaponBuySecondsOver();
                DestroyImmediate(gameObject);
            }

            // The price colour is rechecked on a timer, so it follows cash or mithril changes made
            // elsewhere, for example on the IAP page opened from a not-enough message.
            if (Time.time - mLastCheckPriceTime >= mCheckPriceTime)
            {
                mLastCheckPriceTime = Time.time;
                CheckPrice();
            }
        }
    }

    void Init(short weaponID)
    {
        // Both icon variants use the same sprite name, so ID 12 gives weapons_12.
        WeaponIcon.spriteName = "weapons_" + weaponID.ToString();
        WeaponIcon_D.spriteName = "weapons_" + weaponID.ToString();
        if (WeaponTrialType == TrialType.TrialUse)
        {
            WeaponLevel.text = Global.TRIAL_WEAPON_LEVEL.ToString();
        }
        else if (WeaponTrialType == TrialType.TrialBuy)
        {
            WeaponLevel.text = "1";
            // Sell mode shows level 1, the level set on purchase, and fills the price at once
            // instead of waiting for the first timer tick.
            CheckPrice();
        }
        DPSCompare.Init(weaponID);
        FireRateCompare.Init(weaponID);
        SpeedCompare.Init(weaponID);
        // Repositioned after the compare panels initialise, since each may deactivate itself when
        // the trial weapon is not better.
        CompareGrid.Reposition();

        // Both buttons share one handler, which tells them apart by the GameObject passed in.
        UIEventListener.Get(TryButton).onClick += OnButtonClick;
        UIEventListener.Get(ExitButton).onClick += OnButtonClick;
    }

    void OnButtonClick(GameObject go)
    {
        if (go == TryButton)
        {
            if (WeaponTrialType == TrialType.TrialUse)
            {
                GameApp.GetInstance().GetUserState().ConfirmTrialWeapon();
                MissionSelectUIScript.m_Instance.OKClicked();
            }
            else if (WeaponTrialType == TrialType.TrialBuy)
            {
                UserState userState = GameApp.GetInstance().GetUserState();

                // A purchase goes ahead only when this weapon's Level equals 15; at any other
                // level the click does nothing. A Mithril price of 0 means the weapon is sold for
                // cash, otherwise for mithril.
                Weapon weapon = userState.GetWeapons()[userState.GetTrialWeaponBuyID()];
                if (weapon.Level == 15)
                {
                    if (weapon.Mithril == 0)
                    {
                        if (userState.GetCash() >= weapon.Price)
                        {
                            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);

                            if (InterMissionScript.GetInstance() != null)
                            {
                                InterMissionScript.GetInstance().ConfirmEquipAnimation(true);
                            }

                            // Payment is taken, the sale info cleared and the weapon set to level
                            // 1 before it is equipped.
                            userState.Buy(weapon.Price);
                            userState.ClearTrialWeaponBuyInfo();
                            weapon.IrregularSetLevel(1, Global.TRIAL_UNLOCK_VERSION_STRING);

                            // The bought gun always ends in battle slot 0. If the first empty slot
                            // is slot 0, the gun goes straight there and the flag skips the second
                            // write. If it is a later slot, the old slot-0 gun moves into it. So
                            // {5,7,0} becomes {new,7,5} and {0,7,9} becomes {new,7,9}. With no
                            // empty slot, {5,7,9} becomes {new,7,9}.
                            bool equiped = true;
                            short[] equipedIds = userState.GetBattleWeaponIDs();
                            for (int i = 0; i < equipedIds.Length; i++)
                            {
                                if (equipedIds[i] == 0)
                                {
                                    if (i == 0)
                                    {
                                        equiped = false;
                                        userState.SetBattleWeaponID(0, weapon.GetGunID());
                                    }
                                    else
                                    {
                                        userState.SetBattleWeaponID(i, equipedIds[0]);
                                    }
                                    break;
                                }
                            }
                            if (equiped)
                            {
                                userState.SetBattleWeaponID(0, weapon.GetGunID());
                            }

                            NotificationManager.GetInstance().SendLocalNotificationForEquip();

                            // Destroyed only after a successful purchase; on a shortfall the popup
                            // stays open behind the message box.
                            DestroyImmediate(gameObject);
                        }
                        else
                        {
                            UIMsgBox.instance.ShowMoneyNotEnoughMessage(this);
                        }
                    }
                    else
                    {
                        int needMithril = weapon.Mithril;

                        // Same steps as the cash branch, paid with mithril and checked against the
                        // mithril balance.
                        if (userState.GetMithril() >= needMithril)
                        {
                            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);

                            if (InterMissionScript.GetInstance() != null)
                            {
                                InterMissionScript.GetInstance().ConfirmEquipAnimation(true);
                            }

                            userState.BuyWithMithril(weapon.Mithril);
                            userState.ClearTrialWeaponBuyInfo();
                            weapon.IrregularSetLevel(1, Global.TRIAL_UNLOCK_VERSION_STRING);

                            bool equiped = true;
                            short[] equipedIds = userState.GetBattleWeaponIDs();
                            for (int i = 0; i < equipedIds.Length; i++)
                            {
                                if (equipedIds[i] == 0)
                                {
                                    if (i == 0)
                                    {
                                        equiped = false;
                                        userState.SetBattleWeaponID(0, weapon.GetGunID());
                                    }
                                    else
                                    {
                                        userState.SetBattleWeaponID(i, equipedIds[0]);
                                    }
                                    break;
                                }
                            }
                            if (equiped)
                            {
                                userState.SetBattleWeaponID(0, weapon.GetGunID());
                            }

                            NotificationManager.GetInstance().SendLocalNotificationForEquip();

                            DestroyImmediate(gameObject);
                        }
                        else
                        {
                            UIMsgBox.instance.ShowMithrilNotEnoughMessage(this);
                        }
                    }
                }
            }
        }
        else if (go == ExitButton)
        {
            if (WeaponTrialType == TrialType.TrialUse)
            {
                // Closing a trial asks for confirmation, and the reply returns through
                // OnMsgButtonClick with the close event ID.
                UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_PROMO_DESC_10"), (byte)UIMsg.UIMsgButtonGroup.OK,
                                (byte)WeaponTrialTouchEventType.WEAPON_TRIAL_TOUCH_EVENT_TYPE_CLOSE);
            }
            else if (WeaponTrialType == TrialType.TrialBuy)
            {
                // Closing the sale offer needs no confirmation.
                DestroyImmediate(gameObject);
            }
        }
    }

    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        // Replies are told apart by the event ID the message was shown with.
        if (whichMsg.EventId == (long)WeaponTrialTouchEventType.WEAPON_TRIAL_TOUCH_EVENT_TYPE_CLOSE)
        {
            UIMsgBox.instance.CloseMessage();

            if (buttonId == UIMsg.UIMsgButton.OK)
            {
                // Confirming the close clears the trial weapon, then calls the same OKClicked
                // continuation the Try button uses.
                GameApp.GetInstance().GetUserState().ClearTrialWeapon();
                MissionSelectUIScript.m_Instance.OKClicked();
            }
            else if (buttonId == UIMsg.UIMsgButton.Cancel)
            {
            }
        }
        else if (whichMsg.EventId == (long)MsgboxType.NOT_ENOUGH_MITHRIL)
        {
            // On OK the message closes and the mithril purchase page opens; any other button only
            // closes the message.
            if (buttonId == UIMsg.UIMsgButton.OK)
            {
                UIMsgBox.instance.CloseMessage();

                IapScript.mInstance.OpenPage(IapScript.IapType.Mithril);
            }
            else
            {
                UIMsgBox.instance.CloseMessage();
            }
        }
        else if (whichMsg.EventId == (long)MsgboxType.NOT_ENOUGH_MONEY)
        {
            if (buttonId == UIMsg.UIMsgButton.OK)
            {
                UIMsgBox.instance.CloseMessage();

                IapScript.mInstance.OpenPage(IapScript.IapType.Gold);
            }
            else
            {
                UIMsgBox.instance.CloseMessage();
            }
        }
    }

    //定時檢查武器價格
    void CheckPrice()
    {
        // If either widget is missing, the update is skipped entirely.
        if (Currency != null && Price != null)
        {
            UserState userState = GameApp.GetInstance().GetUserState();

            Weapon weapon = userState.GetWeapons()[userState.GetTrialWeaponBuyID()];
            if (weapon.Mithril == 0)
            {
                // The cash price is wrapped in the not-enough colour when cash falls short,
                // otherwise in the gold colour, and [-] ends the colour. A price of 500 with 300
                // cash takes the not-enough prefix.
                Currency.spriteName = "icon_dollar1";
                string priceString = weapon.Price.ToString();
                if (userState.GetCash() < weapon.Price)
                {
                    Price.text = UIConstant.CURRENCY_COLOR_NOT_ENOUGH_PREFIX + priceString + "[-]";
                }
                else
                {
                    Price.text = UIConstant.CURRENCY_COLOR_GOLD_PREFIX + priceString + "[-]";
                }
            }
            else
            {
                // The mithril price follows the same rule, using the mithril colour.
                Currency.spriteName = "icon_mithril1";
                string mithrilString = weapon.Mithril.ToString();
                if (userState.GetMithril() < weapon.Mithril)
                {
                    Price.text = UIConstant.CURRENCY_COLOR_NOT_ENOUGH_PREFIX + mithrilString + "[-]";
                }
                else
                {
                    Price.text = UIConstant.CURRENCY_COLOR_MITHRIL_PREFIX + mithrilString + "[-]";
                }
            }
        }
    }
}
