/*
 * Runs the shop's equipment panel, with tabs for armor parts (tags 0 to 3), bag (4), weapons (5)
 * and items (6), a damage-type filter for weapons, and one button that buys, equips or explains a
 * lock. Clicks come into OnButtonClick, which switches pages through ChangePage, refilters the
 * weapon list through ItemList.ShowEquips, or calls PurchaseEquip. CurrentEquipTag and
 * CurrentEquipID are the shared state: the tag picks the page and which collection is read, and
 * the ID picks the entry that PurchaseEquip acts on. Update grows one page-change line chosen by
 * pageEffectLineIndex, and dialogs opened here answer through OnMsgButtonClick.
 */
using UnityEngine;
using System.Collections;

public class ShopUIScript : MonoBehaviour, UIMsgListener
{
    /// <summary>
    /// Set only at the end of Start and cleared in OnDestroy, so GetInstance returns null before
    /// the first Start and after the object is destroyed.
    /// </summary>
    static ShopUIScript me = null;

    //equip page
    int pageEffectLineIndex = -1;
    /// <summary>
    /// Page shown: 0 to 3 are armor filter pages, 4 is the bag, 5 weapons and 6 items. ChangePage
    /// compares against this value, so a page already shown is not rebuilt; OnButtonClick sets it
    /// to -1 to force a rebuild of page 5.
    /// </summary>
    public int CurrentEquipTag = 0;
    /// <summary>
    /// Index whose meaning depends on CurrentEquipTag: an armor ID passed to GetArmor for tags
    /// below 5, an index into GetWeapons() for 5, and an index into the shop item list (and the
    /// buy-count table) for 6.
    /// </summary>
    public int CurrentEquipID = 0;
    public ScrollEquipsScript ItemList;
    public ShopDescriptionScript Description;
    public ItemFiltersScript ArmorFilter;
    public ItemFiltersScript WeaponFilter;
    public UIButton ArmorPage;
    public UIButton WeaponPage;
    public UIButton BagPage;
    public UIButton ItemPage;
    public GameObject BuyEquip_Button;
    public UILabel BuyEquip_Label;
    public TweenPosition RefreshPageEffect;
    public GameObject ChangeEquipPageButton;
    public GameObject ChangeWeaponPageButton;
    public GameObject ChangeBagPageButton;
    public GameObject ChangeItemPageButton;
    public GameObject ShowAllWeaponButton;
    public GameObject ShowBulletWeaponButton;
    public GameObject ShowEnergyWeaponButton;
    public GameObject ShowExplosionWeaponButton;
    public GameObject ShowMeleeWeaponButton;
    /// <summary>
    /// Lines that Update fills from 0 to 1; pageEffectLineIndex picks which one, with 0 tied to the
    /// armor filter and 1 to the weapon filter.
    /// </summary>
    public UISprite[] ChangePageEffectLines;
    public UISprite RankIcon;
    public SuitStateScript SuitState;

    /// <summary>
    /// Damage type used to filter the weapon list; it is set before each ShowEquips(5) call and
    /// reset to NORMAL when the weapon tab is opened again.
    /// </summary>
    PlayerDamageType showWeaponType =  PlayerDamageType.NORMAL;
    public PlayerDamageType ShowWeaponType
    {
        get
        {
            return showWeaponType;
        }
    }

    // effect
    public GameObject m_Effect;

    /// <summary>
    /// Read once in Start to open the item page instead of the weapon page, then cleared so that
    /// the next Start opens the weapon page again.
    /// </summary>
    public static bool IsGoingToExpItemPage = false;

    public static ShopUIScript GetInstance()
    {
        return me;
    }

    void Start()
    {
        UserState userState = GameApp.GetInstance().GetUserState();

        // Runs before any page is built, so the list built below already sees the result of the
        // trial-weapon check.
        userState.CheckTrialWeaponBuySecondsOver();
        UIEventListener.Get(BuyEquip_Button).onClick += OnButtonClick;
        UIEventListener.Get(ChangeEquipPageButton).onClick += OnButtonClick;
        UIEventListener.Get(ChangeWeaponPageButton).onClick += OnButtonClick;
        UIEventListener.Get(ChangeBagPageButton).onClick += OnButtonClick;
        UIEventListener.Get(ChangeItemPageButton).onClick += OnButtonClick;
        UIEventListener.Get(ShowAllWeaponButton).onClick += OnButtonClick;
        UIEventListener.Get(ShowBulletWeaponButton).onClick += OnButtonClick;
        UIEventListener.Get(ShowEnergyWeaponButton).onClick += OnButtonClick;
        UIEventListener.Get(ShowExplosionWeaponButton).onClick += OnButtonClick;
        UIEventListener.Get(ShowMeleeWeaponButton).onClick += OnButtonClick;


        // The list's start position is moved before ChangePage(6) builds the item list and set to
        // (204, 0, 0) afterward, so only this first build uses the shifted position. The index of
        // -1 means Update animates no line.
        if (IsGoingToExpItemPage)
        {
            ItemList.StartPosition = new Vector3(-ItemList.ItemSpace * 9, 0, 0);
            ChangePage(6);
            ClearPageEffectLine();
            pageEffectLineIndex = -1;
            WeaponFilter.gameObject.SetActive(false);
            ItemList.StartPosition = new Vector3(204f, 0, 0);
            IsGoingToExpItemPage = false;
        }
        else
        {
            // With CurrentEquipTag still at its field value (0 unless set in the inspector),
            // ChangePage(5) passes the equality check, removes the armor highlight and builds the
            // weapon list; index 1 then makes Update grow the weapon line.
            ChangePage(5);
            ClearPageEffectLine();
            pageEffectLineIndex = 1;
        }


        // Rank IDs start at 0 while sprite names start at 1, so rank ID 0 gives "rank_1" and rank
        // ID 4 gives "rank_5".
        RankIcon.spriteName = "rank_" + (userState.GetRank(userState.GetExp()).rankID + 1).ToString();

        me = this;
    }

    /// <summary>
    /// Coroutine that waits one frame, then shows the item page with the same temporary start
    /// position that Start uses.
    /// </summary>
    public IEnumerator ChangeToExpItemPage()
    {
        yield return 1;
        ItemList.StartPosition = new Vector3(-ItemList.ItemSpace * 9, 0, 0);
        // ChangePage returns early when the tag is already 6, so in that case the list is rebuilt
        // directly to apply the new start position.
        if (CurrentEquipTag != 6)
        {
            ChangePage(6);
        }
        else
        {
            ItemList.ShowEquips(6);
        }

        ClearPageEffectLine();
        pageEffectLineIndex = -1;
        ItemList.StartPosition = new Vector3(204f, 0, 0);

        yield return 0;
    }

    void OnDestroy()
    {
        me = null;
    }

    /// <summary>
    /// Switches pages in two passes: first the old page's tab and filter button go back to their
    /// "_n" sprites, then CurrentEquipTag is updated, the list is rebuilt and the new page's "_u"
    /// sprites, filter and suit panel are shown. Moving between two armor tags keeps the armor tab
    /// and its filter active, and only the filter buttons swap.
    /// </summary>
    public void ChangePage(int equipTag)
    {
        // Calling with the current tag does nothing at all: no sound, no rebuild and no effect.
        if (equipTag == CurrentEquipTag)
            return;
        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);

        // A tag of -1 also takes this branch; no case matches, and the armor filter is hidden
        // because the new tag is 4 or higher.
        if (CurrentEquipTag < 4)
        {
            switch (CurrentEquipTag)
            {
                case 0:
                    ArmorFilter.Filter1.tweenTarget.GetComponent<UISprite>().spriteName = "sheiled_btn01_n";
                    ArmorFilter.Filter1.transform.FindChild("Highlight").gameObject.SetActive(false);
                    break;
                case 1:
                    ArmorFilter.Filter2.tweenTarget.GetComponent<UISprite>().spriteName = "sheiled_btn02_n";
                    ArmorFilter.Filter2.transform.FindChild("Highlight").gameObject.SetActive(false);
                    break;
                case 2:
                    ArmorFilter.Filter3.tweenTarget.GetComponent<UISprite>().spriteName = "sheiled_btn03_n";
                    ArmorFilter.Filter3.transform.FindChild("Highlight").gameObject.SetActive(false);
                    break;
                case 3:
                    ArmorFilter.Filter4.tweenTarget.GetComponent<UISprite>().spriteName = "sheiled_btn04_n";
                    ArmorFilter.Filter4.transform.FindChild("Highlight").gameObject.SetActive(false);
                    break;
            }
            if (equipTag >= 4)
            {
                ArmorFilter.gameObject.SetActive(false);
                ArmorPage.tweenTarget.GetComponent<UISprite>().spriteName = "btn01_n";
            }
        }
        else if (CurrentEquipTag == 4)
        {
            BagPage.tweenTarget.GetComponent<UISprite>().spriteName = "btn01_n";
            if (InterMissionScript.GetInstance() != null)
            {
                InterMissionScript.GetInstance().ShowAvatarBag(false);
            }
        }
        else if (CurrentEquipTag == 5)
        {
            WeaponFilter.gameObject.SetActive(false);
            WeaponPage.tweenTarget.GetComponent<UISprite>().spriteName = "btn01_n";
        }
        else if (CurrentEquipTag == 6)
        {
            ItemPage.tweenTarget.GetComponent<UISprite>().spriteName = "btn01_n";
        }

        // The tag is stored before ShowEquips runs, so the rebuilt list and later PurchaseEquip
        // calls both use the new page.
        CurrentEquipTag = equipTag;
        ItemList.ShowEquips(equipTag);

        if (equipTag < 4)
        {
            ArmorFilter.gameObject.SetActive(true);
            ArmorPage.tweenTarget.GetComponent<UISprite>().spriteName = "btn01_u";
            switch (equipTag)
            {
                case 0:
                    ArmorFilter.Filter1.tweenTarget.GetComponent<UISprite>().spriteName = "sheiled_btn01_u";
                    ArmorFilter.Filter1.transform.FindChild("Highlight").gameObject.SetActive(true);
                    break;
                case 1:
                    ArmorFilter.Filter2.tweenTarget.GetComponent<UISprite>().spriteName = "sheiled_btn02_u";
                    ArmorFilter.Filter2.transform.FindChild("Highlight").gameObject.SetActive(true);
                    break;
                case 2:
                    ArmorFilter.Filter3.tweenTarget.GetComponent<UISprite>().spriteName = "sheiled_btn03_u";
                    ArmorFilter.Filter3.transform.FindChild("Highlight").gameObject.SetActive(true);
                    break;
                case 3:
                    ArmorFilter.Filter4.tweenTarget.GetComponent<UISprite>().spriteName = "sheiled_btn04_u";
                    ArmorFilter.Filter4.transform.FindChild("Highlight").gameObject.SetActive(true);
                    break;
            }
            // The suit panel shows on armor pages only, highlighted at the tag's index (tag 2
            // highlights entry 2); every other page hides it.
            SuitState.gameObject.SetActive(true);
            SuitState.SetHighlight((int)equipTag);
        }
        else if (equipTag == 4)
        {
            BagPage.tweenTarget.GetComponent<UISprite>().spriteName = "btn01_u";
            if (InterMissionScript.GetInstance() != null)
            {
                InterMissionScript.GetInstance().ShowAvatarBag(true);
            }
            SuitState.gameObject.SetActive(false);
        }
        else if (equipTag == 5)
        {
            WeaponFilter.gameObject.SetActive(true);
            WeaponPage.tweenTarget.GetComponent<UISprite>().spriteName = "btn01_u";
            SuitState.gameObject.SetActive(false);
        }
        else if (equipTag == 6)
        {
            ItemPage.tweenTarget.GetComponent<UISprite>().spriteName = "btn01_u";
            SuitState.gameObject.SetActive(false);
        }

        // Resetting before playing restarts the refresh tween from its beginning, even if a
        // previous run has not finished.
        RefreshPageEffect.Reset();
        RefreshPageEffect.PlayForward();
    }

    /// <summary>
    /// Acts on the entry chosen by CurrentEquipTag and CurrentEquipID. A level of 15 takes the
    /// purchase path, which charges cash, or mithril when the item has a mithril price, and then
    /// sets the level to 1; a level of 0 shows the unlock message; any other level only equips the
    /// item. Items on tag 6 are always bought when the count allows. The description and the
    /// achievement check run afterward whatever happened, including when the purchase failed.
    /// </summary>
    public void PurchaseEquip()
    {
        UserState userState = GameApp.GetInstance().GetUserState();
		// The rank is read before the purchase, so the PvP hint below compares the rank from
		// before buying with the item's unlock level.
		byte playerRank = userState.GetRank().rankID;
        // Tag 4 (bag) goes through this armor path too, using its tag as both the GetArmor part
        // and the BodyType.
        if (CurrentEquipTag < 5)
        {
            Armor tmpArmor = userState.GetArmor(CurrentEquipTag, CurrentEquipID);
            if (tmpArmor.Level == 15)
            {
                if (tmpArmor.Mithril == 0)
                {
                    // Equal amounts are enough: with cash 500 and a price of 500 the purchase goes
                    // through, leaving 0.
                    if (userState.GetCash() >= tmpArmor.Price)
                    {
                        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
                        if (InterMissionScript.GetInstance() != null)
                            InterMissionScript.GetInstance().ConfirmEquipAnimation(false);   
                        userState.Buy(tmpArmor.Price);
                        // Setting the level to 1 moves the armor out of the level-15 purchase
                        // branch, so the next press takes the equip branch.
                        tmpArmor.Level = 1;
                        userState.SetAvatar((BodyType)CurrentEquipTag, CurrentEquipID);
                        NotificationManager.GetInstance().SendLocalNotificationForEquip();
                        if (CustomizeUIScript.mInstance != null)
                        {
                            CustomizeUIScript.mInstance.Refresh();
                            CustomizeUIScript.mInstance.SelectItemPage.InitEquipSel();
                        }
                        ItemList.BuyOver();

                        //show the hint for the exp IAP
						if((LobbyScript.mInstance != null) && (playerRank < tmpArmor.UnlockPVPLevel))
						{
							LobbyScript.mInstance.pvpExpIap.gameObject.SetActive(true);
							LobbyScript.mInstance.pvpExpIap.InitInfo("LOC_PVP_IAP_HINT1");
						}
                    }
                    else
                    {
                        // Passing this class as the listener sends the dialog's answer back to
                        // OnMsgButtonClick, which opens the gold purchase page on Yes.
                        UIMsgBox.instance.ShowMoneyNotEnoughMessage(this);
                    }
                }
                else
                {
                    int mithril = tmpArmor.Mithril;
                    if (userState.GetMithril() >= mithril)
                    {
                        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
                        if (InterMissionScript.GetInstance() != null)
                            InterMissionScript.GetInstance().ConfirmEquipAnimation(false); 
                        userState.BuyWithMithril(mithril);
                        tmpArmor.Level = 1;
                        userState.SetAvatar((BodyType)CurrentEquipTag, CurrentEquipID);
                        NotificationManager.GetInstance().SendLocalNotificationForEquip();
                        if (CustomizeUIScript.mInstance != null)
                        {
                            CustomizeUIScript.mInstance.Refresh();
                            CustomizeUIScript.mInstance.SelectItemPage.InitEquipSel();
                        }
                        ItemList.BuyOver();

                        //show the hint for the exp IAP
						if((LobbyScript.mInstance != null) && (playerRank < tmpArmor.UnlockPVPLevel))
						{
                            LobbyScript.mInstance.pvpExpIap.gameObject.SetActive(true);
							LobbyScript.mInstance.pvpExpIap.InitInfo("LOC_PVP_IAP_HINT1");
						}
                    }
                    else
                    {
                        UIMsgBox.instance.ShowMithrilNotEnoughMessage(this);
                    }
                }

            }
            else if (tmpArmor.Level != 0)
            {
                AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_EQUIPPED);
                if (InterMissionScript.GetInstance() != null)
                    InterMissionScript.GetInstance().ConfirmEquipAnimation(false);   
                userState.SetAvatar((BodyType)CurrentEquipTag, CurrentEquipID);
                if (CustomizeUIScript.mInstance != null)
                {
                    CustomizeUIScript.mInstance.Refresh();
                    CustomizeUIScript.mInstance.SelectItemPage.InitEquipSel();
                }
            }
            else if (tmpArmor.Level == 0)
            {
                // The unlock message names the stage and difficulty stored on the item; the answer
                // is handled in OnMsgButtonClick's lock branch.
                LockMsg(tmpArmor.UnlockLevel.Difficult, tmpArmor.UnlockLevel.StageID);
            }
        }
        else
        {
            if (CurrentEquipTag == 5)
            {
                Weapon tmpWeapon = userState.GetWeapons()[CurrentEquipID];
                if (tmpWeapon.Level == 15)
                {
                    if (tmpWeapon.Mithril == 0)
                    {
                        if (userState.GetCash() >= tmpWeapon.Price)
                        {
                            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
                            if (InterMissionScript.GetInstance() != null)
                                InterMissionScript.GetInstance().ConfirmEquipAnimation(true);   
                            userState.Buy(tmpWeapon.Price);
                            // When the bought gun matches the recorded trial gun, the trial record
                            // is cleared and the level is set through IrregularSetLevel with the
                            // trial unlock string instead of the plain setter.
                            if (userState.GetTrialWeaponBuyID() == tmpWeapon.GunID)
                            {
                                userState.ClearTrialWeaponBuyInfo();
                                tmpWeapon.IrregularSetLevel(1, Global.TRIAL_UNLOCK_VERSION_STRING);
                            }
                            else
                                tmpWeapon.Level = 1;
                            // Places the new gun in battle slot 0. If slot 0 is empty, the gun
                            // goes there. If a later slot is empty first, the current slot-0 gun
                            // moves into it and the new gun takes slot 0, for example [3,7,0] with
                            // gun 9 gives [9,7,3]. If no slot is empty, slot 0 is overwritten, for
                            // example [3,7,5] gives [9,7,5]. The flag stays true in every case but
                            // the first.
                            bool haveEmptySlot = true;
                            short[] weaponIDs = userState.GetBattleWeaponIDs();
                            for (int i = 0; i < weaponIDs.Length; i++)
                            {
                                if (weaponIDs[i] == 0)
                                {
                                    if (i == 0)
                                    {
                                        haveEmptySlot = false;
                                        userState.SetBattleWeaponID(0, tmpWeapon.GetGunID());
                                    }
                                    else
                                        userState.SetBattleWeaponID(i, weaponIDs[0]);
                                    break;
                                }
                            }
                            if (haveEmptySlot)
                            {
                                userState.SetBattleWeaponID(0, tmpWeapon.GetGunID());
                            }
                            NotificationManager.GetInstance().SendLocalNotificationForEquip();
                            ItemList.BuyOver();

                            //show the hint for the exp IAP
							if((LobbyScript.mInstance != null) && (playerRank < tmpWeapon.UnlockPVPLevel))
							{
								LobbyScript.mInstance.pvpExpIap.gameObject.SetActive(true);
								LobbyScript.mInstance.pvpExpIap.InitInfo("LOC_PVP_IAP_HINT1");
							}
                        }
                        else
                        {
                            UIMsgBox.instance.ShowMoneyNotEnoughMessage(this);
                        }
                    }
                    else
                    {
                        // The mithril path repeats the cash path step for step, with the same
                        // trial check and slot placement; only the currency and the shortage
                        // message differ.
                        int mithril = tmpWeapon.Mithril;
                        if (userState.GetMithril() >= mithril)
                        {
                            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
                            if (InterMissionScript.GetInstance() != null)
                                InterMissionScript.GetInstance().ConfirmEquipAnimation(true);   
                            userState.BuyWithMithril(tmpWeapon.Mithril);
                            if (userState.GetTrialWeaponBuyID() == tmpWeapon.GunID)
                            {
                                userState.ClearTrialWeaponBuyInfo();
                                tmpWeapon.IrregularSetLevel(1, Global.TRIAL_UNLOCK_VERSION_STRING);
                            }
                            else
                                tmpWeapon.Level = 1;
                            bool haveEmptySlot = true;
                            short[] weaponIDs = userState.GetBattleWeaponIDs();
                            for (int i = 0; i < weaponIDs.Length; i++)
                            {
                                if (weaponIDs[i] == 0)
                                {
                                    if (i == 0)
                                    {
                                        haveEmptySlot = false;
                                        userState.SetBattleWeaponID(0, tmpWeapon.GetGunID());
                                    }
                                    else
                                        userState.SetBattleWeaponID(i, weaponIDs[0]);
                                    break;
                                }
                            }
                            if (haveEmptySlot)
                            {
                                userState.SetBattleWeaponID(0, tmpWeapon.GetGunID());
                            }
                            NotificationManager.GetInstance().SendLocalNotificationForEquip();
                            ItemList.BuyOver();

                            //show the hint for the exp IAP
							if((LobbyScript.mInstance != null) && (playerRank < tmpWeapon.UnlockPVPLevel))
							{
								LobbyScript.mInstance.pvpExpIap.gameObject.SetActive(true);
								LobbyScript.mInstance.pvpExpIap.InitInfo("LOC_PVP_IAP_HINT1");
							}
                        }
                        else
                        {
                            UIMsgBox.instance.ShowMithrilNotEnoughMessage(this);
                        }
                    }

                }
                else if (tmpWeapon.Level != 0)
                {
                    AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_EQUIPPED);
                    if (InterMissionScript.GetInstance() != null)
                        InterMissionScript.GetInstance().ConfirmEquipAnimation(true);   
                    // Swaps the chosen gun into slot 0: the first slot holding it takes the old
                    // slot-0 gun. Equipping 9 with [3,7,9] gives [9,7,3]; if the gun sits in no
                    // slot, slot 0 is overwritten, so [3,7,5] gives [9,7,5]; if it is already in
                    // slot 0 nothing changes.
                    int tmpGunID = tmpWeapon.GetGunID();
                    int otherGunID = userState.GetBattleWeaponIDs()[0];
                    for (int i = 0; i < userState.GetBattleWeaponIDs().Length; i++)
                    {
                        if (tmpGunID == userState.GetBattleWeaponIDs()[i])
                        {
                            userState.SetBattleWeaponID(i, otherGunID);
                            // Stopping at the first match means a gun listed twice is swapped out
                            // of one slot only.
                            break;
                        }
                    }
                    userState.SetBattleWeaponID(0, tmpGunID);
                    if (CustomizeUIScript.mInstance != null)
                    {
                        CustomizeUIScript.mInstance.Refresh();
                        CustomizeUIScript.mInstance.SelectItemPage.InitEquipSel();
                    }
                }
                else if (tmpWeapon.Level == 0)
                {
                    LockMsg(tmpWeapon.UnlockLevel.Difficult, tmpWeapon.UnlockLevel.StageID);
                }
            }
            else if (CurrentEquipTag == 6)
            {
                // CurrentEquipID indexes the shop item list here, and the user's item is looked up
                // by the shop item's item ID, so the two collections are indexed differently.
                ShopItem shopItem = ShopItemManager.GetInstance().GetShopItemList()[CurrentEquipID];
                Item userItem = userState.GetItems()[shopItem.GetItemID()];
                // The sum must stay strictly below the maximum; a pack that would bring the count
                // to the maximum or beyond is not bought, and no message is shown.
                if ((userItem.GetCount() + shopItem.GetCount()) < Global.ITEM_MAX_COUNT)
                {
                    if (shopItem.GetMithril() == 0)
                    {
                        if (userState.GetCash() >= shopItem.GetGold())
                        {
                            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
                            if (InterMissionScript.GetInstance() != null)
                                InterMissionScript.GetInstance().ConfirmEquipAnimation(false);   
                            userState.Buy(shopItem.GetGold());
                            // The buy counter is indexed by the shop list position, not by the
                            // item ID.
                            userState.AnalysisManager.GetItemBuyNum()[CurrentEquipID]++;
                            if (GameApp.GetInstance().IsConnectedToServer())
                            {
                                // A cash sync goes to the server only when a connection exists;
                                // offline purchases change the local state alone.
                                SyncCashRequest request = new SyncCashRequest();
                                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                            }
                            // Unlike armor and weapons, items have no level or equip step; the
                            // purchase only adds the pack's count to the owned item.
                            userItem.AddCount(shopItem.GetCount());
                        }
                        else
                        {
                            UIMsgBox.instance.ShowMoneyNotEnoughMessage(this);
                        }
                    }
                    else
                    {
                        int mithril = shopItem.GetMithril();
                        if (userState.GetMithril() >= mithril)
                        {
                            AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_BUY);
                            if (InterMissionScript.GetInstance() != null)
                                InterMissionScript.GetInstance().ConfirmEquipAnimation(false);
                            userState.BuyWithMithril(mithril);
                            userState.AnalysisManager.GetItemBuyNum()[CurrentEquipID]++;
                            if (GameApp.GetInstance().IsConnectedToServer())
                            {
                                // Mithril purchases send a mithril sync instead of a cash sync;
                                // both are sent before the item count is raised.
                                SyncMithrilRequest request = new SyncMithrilRequest();
                                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                            }
                            userItem.AddCount(shopItem.GetCount());
                        }
                        else
                        {
                            UIMsgBox.instance.ShowMithrilNotEnoughMessage(this);
                        }
                    }
                }
            }
        }
        Description.UpdateDescription();
        userState.Achievement.CheckAchievement_GoodEquipment();
    }

    /// <summary>
    /// Dispatches clicks from the buttons registered in Start. The equip, bag and item tab buttons
    /// only reset the effect lines and do not call ChangePage themselves.
    /// </summary>
    public void OnButtonClick(GameObject go)
    {
        if (go == BuyEquip_Button)
        {
            // Turning the effect off and then on restarts it on every press, even when the
            // previous play has not finished.
            m_Effect.SetActive(false);
            m_Effect.SetActive(true);
            PurchaseEquip();
        }
        else if (go == ChangeEquipPageButton)
        {
            ClearPageEffectLine();
            pageEffectLineIndex = 0;
        }
        else if (go == ChangeWeaponPageButton)
        {
            UnlightWeaponFilters();
            // ChangePage(5) does nothing when the tag is already 5; setting it to -1 makes the
            // call below rebuild the list with the NORMAL filter and reset the tab sprites.
            if (CurrentEquipTag == 5)
                CurrentEquipTag = -1;
            // The filter is reset before ChangePage rebuilds the list, so reopening the weapon tab
            // always starts with the unfiltered list.
            showWeaponType = PlayerDamageType.NORMAL;
            ClearPageEffectLine();
            pageEffectLineIndex = 1;
            ChangePage(5);
            WeaponFilter.Filter1.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn04_u";
            WeaponFilter.Filter1.transform.FindChild("Highlight").gameObject.SetActive(true);
        }
        else if (go == ChangeBagPageButton)
        {
            ClearPageEffectLine();
            pageEffectLineIndex = -1;
        }
        else if (go == ChangeItemPageButton)
        {
            ClearPageEffectLine();
            pageEffectLineIndex = -1;
        }
        else if (go == ShowAllWeaponButton)
        {
            // Each filter button follows the same order: clear all filter highlights, set the
            // type, rebuild page 5, highlight its own button, restart the refresh tween and
            // recenter the list. The type must be set before ShowEquips so that the rebuilt list
            // is filtered by it.
            UnlightWeaponFilters();
            showWeaponType = PlayerDamageType.NORMAL;
            ItemList.ShowEquips(5);
            WeaponFilter.Filter1.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn04_u";
            WeaponFilter.Filter1.transform.FindChild("Highlight").gameObject.SetActive(true);
            RefreshPageEffect.Reset();
            RefreshPageEffect.PlayForward();
            ItemList.gameObject.GetComponent<UICenterOnChild>().Recenter();
        }
        else if (go == ShowBulletWeaponButton)
        {
            UnlightWeaponFilters();
            showWeaponType = PlayerDamageType.BULLET;
            ItemList.ShowEquips(5);
            WeaponFilter.Filter2.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn01_u";
            WeaponFilter.Filter2.transform.FindChild("Highlight").gameObject.SetActive(true);
            RefreshPageEffect.Reset();
            RefreshPageEffect.PlayForward();
            ItemList.gameObject.GetComponent<UICenterOnChild>().Recenter();
        }
        else if (go == ShowEnergyWeaponButton)
        {
            UnlightWeaponFilters();
            showWeaponType = PlayerDamageType.ENERGY;
            ItemList.ShowEquips(5);
            WeaponFilter.Filter3.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn02_u";
            WeaponFilter.Filter3.transform.FindChild("Highlight").gameObject.SetActive(true);
            RefreshPageEffect.Reset();
            RefreshPageEffect.PlayForward();
            ItemList.gameObject.GetComponent<UICenterOnChild>().Recenter();
        }
        else if (go == ShowExplosionWeaponButton)
        {
            UnlightWeaponFilters();
            showWeaponType = PlayerDamageType.EXPLOSION;
            ItemList.ShowEquips(5);
            WeaponFilter.Filter4.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn03_u";
            WeaponFilter.Filter4.transform.FindChild("Highlight").gameObject.SetActive(true);
            RefreshPageEffect.Reset();
            RefreshPageEffect.PlayForward();
            ItemList.gameObject.GetComponent<UICenterOnChild>().Recenter();
        }
        else if (go == ShowMeleeWeaponButton)
        {
            UnlightWeaponFilters();
            showWeaponType = PlayerDamageType.MELEE;
            ItemList.ShowEquips(5);
            WeaponFilter.Filter5.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn05_u";
            WeaponFilter.Filter5.transform.FindChild("Highlight").gameObject.SetActive(true);
            RefreshPageEffect.Reset();
            RefreshPageEffect.PlayForward();
            ItemList.gameObject.GetComponent<UICenterOnChild>().Recenter();
        }
    }

    /// <summary>
    /// The else pairs with the inner if. A fill of 1.5 per second of NGUI's real-time delta takes a
    /// line from 0 to 1 in about 0.67 seconds, independent of the game's time scale; once it is
    /// full, a scale tween plays on the matching first filter button and the index drops to -1, so
    /// the tween plays once.
    /// </summary>
    void Update()
    {
        // The bounds check keeps an index beyond the array from indexing it; -1 means no line is
        // animating.
        if (pageEffectLineIndex != -1 && pageEffectLineIndex < ChangePageEffectLines.Length)
            if (ChangePageEffectLines[pageEffectLineIndex].fillAmount < 1)
            {
                ChangePageEffectLines[pageEffectLineIndex].fillAmount += RealTime.deltaTime * 1.5f;
            }
            else
            {
                if (pageEffectLineIndex == 0)
                {
                    TweenScale ts = ArmorFilter.Filter1.GetComponent<TweenScale>();
                    ts.Reset();
                    ts.PlayForward();
                }
                else if (pageEffectLineIndex == 1)
                {
                    TweenScale ts = WeaponFilter.Filter1.GetComponent<TweenScale>();
                    ts.Reset();
                    ts.PlayForward();
                }
                // Indices other than 0 and 1 play no tween; they are just reset here.
                pageEffectLineIndex = -1;
            }
    }

    /// <summary>
    /// Every line is emptied, so only the line that is chosen next animates from zero.
    /// </summary>
    public void ClearPageEffectLine()
    {
        foreach (UISprite i in ChangePageEffectLines)
            i.fillAmount = 0;
    }

    /// <summary>
    /// Answers the dialogs opened by this class. For the gold and mithril shortage dialogs, Yes
    /// opens the matching purchase page and any button closes the box.
    /// </summary>
    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        if (whichMsg.EventId == (byte)UIMsgEventId.MITHRIL_NOT_ENOUGH)
        {
            if (buttonId == UIMsg.UIMsgButton.Yes)
            {
                UIMsgBox.instance.CloseMessage();
                IapScript.mInstance.OpenPage(IapScript.IapType.Mithril);
            }
            else
            {
                UIMsgBox.instance.CloseMessage();
            }
        }
        else if (whichMsg.EventId == (byte)UIMsgEventId.MONEY_NOT_ENOUGH)
        {
            if (buttonId == UIMsg.UIMsgButton.Yes)
            {
                UIMsgBox.instance.CloseMessage();
                IapScript.mInstance.OpenPage(IapScript.IapType.Gold);
            }
            else
            {
                UIMsgBox.instance.CloseMessage();
            }
        }
        else if (whichMsg.EventId == (byte)UIMsgEventId.ARMOR_LOCK_MESSAGE_ID)
        {
            // The lock dialog is closed whatever the answer. On Yes, the purchase page is first
            // opened with Nothing, then the unlock flag is set and the Package page opened, so the
            // flag is already set when that page opens.
            UIMsgBox.instance.CloseMessage();
            if (buttonId == UIMsg.UIMsgButton.Yes)
            {
                IapScript.mInstance.OpenPage(IapScript.IapType.Nothing);
                IapScript.mInstance.IsGotoUnlockIAP = true;
                IapScript.mInstance.OpenPage(IapScript.IapType.Package);
            }
        }
        else
        {
            // For any other dialog, only Yes closes it; other buttons leave it open.
            if (buttonId == UIMsg.UIMsgButton.Yes)
                UIMsgBox.instance.CloseMessage();
        }
    }

    /// <summary>
    /// Rebuilds the avatar preview through the list without changing the page or the tag.
    /// </summary>
    public void ReturnToShopPreview()
    {
        ItemList.RefreshAvatar();
    }

    /// <summary>
    /// Puts all five weapon filter buttons back on their "_n" sprites and hides their highlights.
    /// The sprite numbers do not follow the filter numbers: Filter1 uses btn04, Filter2 btn01,
    /// Filter3 btn02, Filter4 btn03 and Filter5 btn05.
    /// </summary>
    void UnlightWeaponFilters()
    {
        WeaponFilter.Filter1.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn04_n";
        WeaponFilter.Filter1.transform.FindChild("Highlight").gameObject.SetActive(false);
        WeaponFilter.Filter2.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn01_n";
        WeaponFilter.Filter2.transform.FindChild("Highlight").gameObject.SetActive(false);
        WeaponFilter.Filter3.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn02_n";
        WeaponFilter.Filter3.transform.FindChild("Highlight").gameObject.SetActive(false);
        WeaponFilter.Filter4.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn03_n";
        WeaponFilter.Filter4.transform.FindChild("Highlight").gameObject.SetActive(false);
        WeaponFilter.Filter5.tweenTarget.GetComponent<UISprite>().spriteName = "weapon_btn05_n";
        WeaponFilter.Filter5.transform.FindChild("Highlight").gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the lock message for armor and weapons alike. Modes other than ROOKIE and HEROIC
    /// leave the difficulty text empty, and the zero-based stage is shown one-based, so StageID 2
    /// appears as stage 3.
    /// </summary>
    void LockMsg(EDifficultMode diffMode, int unlockStage)
    {
        string diffString = string.Empty;
        if (diffMode == EDifficultMode.ROOKIE)
            diffString = LocalizationManager.GetInstance().GetString("LOC_BUTTON_MODE_1");
        else if (diffMode == EDifficultMode.HEROIC)
            diffString = LocalizationManager.GetInstance().GetString("LOC_BUTTON_MODE_2");

        string msgString = LocalizationManager.GetInstance().GetString("LOC_ICON_27", unlockStage + 1, diffString) + "\n" + LocalizationManager.GetInstance().GetString("LOC_UNLOCK_LEVEL");
        // The lock event ID routes the answer to OnMsgButtonClick's lock branch.
        UIMsgBox.instance.ShowMessage(this, msgString, 2, (byte)UIMsgEventId.ARMOR_LOCK_MESSAGE_ID);
    }

    /// <summary>
    /// Calls ShowEquips directly, so the list is rebuilt even on the current page, which ChangePage
    /// would skip, and no sound or tab change happens.
    /// </summary>
    public void RefreshLockIcon()
    {
        ItemList.ShowEquips(CurrentEquipTag);
    }
}
