using UnityEngine;
using Xunit;

public class J6UpgradeTests
{
    [Fact]
    public void APlanUpgradesTheWeaponForItsMithrilPrice()
    {
        UserState user = SaveTests.FreshUser();
        Weapon weapon = user.GetWeapons()[1];
        int oldLevel = weapon.Level;
        int newLevel = oldLevel + Global.WEAPON_UPGRADE_PUSH_UP_LEVELS[0];
        int mithril = Mathf.CeilToInt((float)weapon.GetUpgradePriceToLevel(oldLevel, newLevel) / (float)Global.WEAPON_UPGRADE_PUSH_MITHRIL_EXCHANGE_RATE * Global.WEAPON_UPGRADE_PUSH_OFF[0]);
        user.AddMithril(mithril);
        float oldDamage = weapon.SimpleDamage();

        user.BuyWithMithril(mithril);
        for (int i = oldLevel; i < newLevel; i++)
        {
            weapon.UpgradeByPlan(newLevel);
        }

        Assert.Equal(UserState.INIT_MITHRIL, user.GetMithril());
        Assert.Equal(newLevel, weapon.Level);
        Assert.True(weapon.SimpleDamage() > oldDamage);
        Assert.Equal(weapon.GetDamageByLevel(newLevel), weapon.SimpleDamage());
    }

    [Fact]
    public void APlanNeverUpgradesAWeaponThatIsNotOwnedOrPastTheMaximum()
    {
        UserState user = SaveTests.FreshUser();
        Weapon locked = user.GetWeapons()[2];
        locked.UpgradeByPlan(5);
        Assert.Equal(Weapon.UNLOCKED_LEVEL, locked.Level);

        Weapon owned = user.GetWeapons()[1];
        owned.IrregularSetLevel(Global.MAX_LEVEL_WEAPONW, Global.PACKAGE_UNLOCK_VERSION_STRING);
        owned.UpgradeByPlan(Global.MAX_LEVEL_WEAPONW + 3);
        Assert.Equal(Global.MAX_LEVEL_WEAPONW, owned.Level);
    }
}
