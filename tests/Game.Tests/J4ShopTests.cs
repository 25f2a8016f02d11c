using Xunit;

public class J4ShopTests
{
    static bool PurchaseWeapon(UserState user, Weapon weapon)
    {
        if (user.GetCash() < weapon.Price)
        {
            return false;
        }
        user.Buy(weapon.Price);
        weapon.Level = 1;
        user.SetBattleWeaponID(0, weapon.GetGunID());
        return true;
    }

    [Fact]
    public void BuyingAWeaponWithEnoughCashTakesThePriceAndOwnsIt()
    {
        UserState user = SaveTests.FreshUser();
        Weapon shotgun = user.GetWeapons()[2];
        Assert.Equal(Weapon.UNLOCKED_LEVEL, shotgun.Level);
        user.AddCash(shotgun.Price);
        int cash = user.GetCash();

        Assert.True(PurchaseWeapon(user, shotgun));

        Assert.Equal(cash - shotgun.Price, user.GetCash());
        Assert.True(shotgun.IsOwned());
        Assert.Equal(shotgun, user.GetBattleWeapons()[0]);
        Assert.DoesNotContain(shotgun, user.GetWeaponListForUnLock());
    }

    [Fact]
    public void WithoutEnoughCashOrMithrilNothingChanges()
    {
        UserState user = SaveTests.FreshUser();
        Weapon shotgun = user.GetWeapons()[2];
        user.Buy(user.GetCash() - shotgun.Price + 1);
        int cash = user.GetCash();

        Assert.False(PurchaseWeapon(user, shotgun));
        user.Buy(shotgun.Price);
        user.BuyWithMithril(user.GetMithril() + 1);

        Assert.Equal(cash, user.GetCash());
        Assert.Equal(UserState.INIT_MITHRIL, user.GetMithril());
        Assert.Equal(Weapon.UNLOCKED_LEVEL, shotgun.Level);
    }
}
