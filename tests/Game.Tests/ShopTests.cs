/*
 * Shop purchase tests. Shop loads the message box and the ShopUI prefab, runs one frame and
 * centres the list on an equip ID. Centre switches to a page tab when one is named, presses and
 * clicks the matching entry, and waits 60 frames before it asserts the shop's current equip ID.
 * Each test then clicks buy and checks cash, ownership, slots and any message shown.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void BuyingAWeaponWithEnoughCashTakesThePriceAndOwnsIt()
    {
        UserState user = SaveTests.FreshUser();
        Weapon shotgun = user.GetWeapons()[2];
        Assert.Equal(Weapon.UNLOCKED_LEVEL, shotgun.Level);
        // Adding exactly the price makes the purchase affordable whatever the start cash is.
        user.AddCash(shotgun.Price);
        int cash = user.GetCash();
        ShopUIScript shop = Shop(null, 2);

        Placeholders.Click(shop.BuyEquip_Button);

        Assert.Equal(cash - shotgun.Price, user.GetCash());
        Assert.True(shotgun.IsOwned());
        // The bought weapon also goes into the first battle slot.
        Assert.Equal(shotgun, user.GetBattleWeapons()[0]);
        Assert.False(UIMsgBox.instance.IsMessageShow());
    }

    [Fact]
    public void WithoutEnoughCashNothingChangesAndTheShopSaysSo()
    {
        UserState user = SaveTests.FreshUser();
        Weapon shotgun = user.GetWeapons()[2];
        // Spends all but the price minus one, leaving the user one short: with 5000 cash and a
        // 3000 price, Buy(2001) leaves 2999.
        user.Buy(user.GetCash() - shotgun.Price + 1);
        int cash = user.GetCash();
        ShopUIScript shop = Shop(null, 2);

        Placeholders.Click(shop.BuyEquip_Button);

        Assert.Equal(cash, user.GetCash());
        Assert.Equal(Weapon.UNLOCKED_LEVEL, shotgun.Level);
        Assert.True(UIMsgBox.instance.IsMessageShow());
        Assert.Equal((int)UIMsgEventId.MONEY_NOT_ENOUGH, UIMsgBox.instance.GetCurrentMessageEventID());
    }

    [Fact]
    public void AnArmourAndAFlaskTappedToTheCentreOfTheirPagesAreBought()
    {
        UserState user = SaveTests.FreshUser();
        Armor head = user.GetArmor()[0][1];
        Item flask = user.GetItems()[3];
        ShopUIScript shop = Shop("ArmorPage", head.GetArmorID());

        Placeholders.Click(shop.BuyEquip_Button);
        Assert.True(head.IsOwned());
        Assert.Equal(head.GetArmorID(), user.GetAvatar()[0]);

        Centre(shop, "ItemPage", 2);
        Placeholders.Click(shop.BuyEquip_Button);
        Assert.Equal(1, flask.GetCount());
        // Both purchases came out of the start cash: the armour's price and the gold price of shop
        // item 2.
        Assert.Equal(UserState.INIT_CASH - head.Price - ShopItemManager.GetInstance().GetShopItemList()[2].GetGold(), user.GetCash());
    }

    [Fact]
    public void TheItemOfferBeforeAMissionBuysAPotionIntoAnEmptyBattleSlot()
    {
        UserState user = SaveTests.FreshUser();
        user.LoadCurrentCustomize(true, ECharacter.NONE);
        StorePage.MessageBox();
        // The page object is inactive, so Unity does not run its Awake or Start. PushItem opens
        // the offer, and one frame lets it build its goods.
        GameObject page = new GameObject("MissionSelectUI");
        page.SetActive(false);
        page.AddComponent<MissionSelectUIScript>().PushItem();
        EngineLoop.Frames(1);
        ItemGoodsScript potion = ItemPushScript.mInstance.m_Goods[1];

        Placeholders.Click(potion.BuyButton);

        Assert.Contains((short)ItemPushScript.mInstance.GetHPPotionPushID(), user.GetBattleItemIDs());
        Assert.Equal(UserState.INIT_CASH - (int)potion.mPrice, user.GetCash());
    }

    static ShopUIScript Shop(string page, int equipID)
    {
        StorePage.MessageBox();
        ShopUIScript shop = StorePage.Load<ShopUIScript>("UI/Menu/Shop/Prefab/ShopUI");
        EngineLoop.Frames(1);
        Centre(shop, page, equipID);
        return shop;
    }

    static void Centre(ShopUIScript shop, string page, int equipID)
    {
        if (page != null) Placeholders.Click(shop.transform.Find(page).gameObject);
        foreach (Transform item in shop.ItemList.transform)
        {
            if (item.GetComponent<ShopItemContainter>().EquipID != equipID) continue;
            // The entry is pressed before the click, as a touch would send.
            item.gameObject.SendMessage("OnPress", true);
            Placeholders.Click(item.gameObject);
        }
        // Sixty frames let the list settle before the centred ID is read.
        EngineLoop.Frames(60);
        Assert.Equal(equipID, shop.CurrentEquipID);
    }
}
