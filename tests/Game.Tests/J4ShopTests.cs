using UnityEngine;
using Xunit;

public class J4ShopTests
{
    [Fact]
    public void BuyingAWeaponWithEnoughCashTakesThePriceAndOwnsIt()
    {
        UserState user = SaveTests.FreshUser();
        Weapon shotgun = user.GetWeapons()[2];
        Assert.Equal(Weapon.UNLOCKED_LEVEL, shotgun.Level);
        user.AddCash(shotgun.Price);
        int cash = user.GetCash();
        ShopUIScript shop = Shop(2);

        Placeholders.Click(shop.BuyEquip_Button);

        Assert.Equal(cash - shotgun.Price, user.GetCash());
        Assert.True(shotgun.IsOwned());
        Assert.Equal(shotgun, user.GetBattleWeapons()[0]);
        Assert.False(UIMsgBox.instance.IsMessageShow());
    }

    [Fact]
    public void WithoutEnoughCashNothingChangesAndTheShopSaysSo()
    {
        UserState user = SaveTests.FreshUser();
        Weapon shotgun = user.GetWeapons()[2];
        user.Buy(user.GetCash() - shotgun.Price + 1);
        int cash = user.GetCash();
        ShopUIScript shop = Shop(2);

        Placeholders.Click(shop.BuyEquip_Button);

        Assert.Equal(cash, user.GetCash());
        Assert.Equal(Weapon.UNLOCKED_LEVEL, shotgun.Level);
        Assert.True(UIMsgBox.instance.IsMessageShow());
        Assert.Equal((int)UIMsgEventId.MONEY_NOT_ENOUGH, UIMsgBox.instance.GetCurrentMessageEventID());
    }

    static ShopUIScript Shop(int weaponID)
    {
        Placeholders.Scene<UIMsgBox>("MsgUI");
        ShopUIScript shop = Placeholders.Scene<ShopUIScript>("ShopUI");
        EngineLoop.Frames(1);
        shop.CurrentEquipTag = 5;
        shop.CurrentEquipID = weaponID;
        return shop;
    }
}
