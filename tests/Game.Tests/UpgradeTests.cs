/*
 * Weapon upgrade tests. Plans loads the current customisation, opens CustomizeUI, has it push the
 * upgrade offer, and returns the plan scripts from the offer's grid in hierarchy order. The tests
 * buy plans with mithril and check the level-up window's labels, including under a comma-decimal
 * culture. They also check that UpgradeByPlan leaves locked or maxed weapons unchanged, and that a
 * trial weapon is carried into a mission.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class UpgradeTests
{
    [Fact]
    public void APlanOfferedOnTheCustomizePageUpgradesTheWeaponForItsMithrilPrice()
    {
        UserState user = SaveTests.FreshUser();
        Weapon weapon = user.GetWeapons()[1];
        int oldLevel = weapon.Level;
        int newLevel = oldLevel + Global.WEAPON_UPGRADE_PUSH_UP_LEVELS[0];
        // The expected cost of the first plan is the upgrade price to the new level, divided by
        // the exchange rate, times the first WEAPON_UPGRADE_PUSH_OFF factor, rounded up. For
        // instance, a price of 1000, a rate of 10 and a factor of 0.85 give 85.
        int mithril = Mathf.CeilToInt((float)weapon.GetUpgradePriceToLevel(oldLevel, newLevel) / (float)Global.WEAPON_UPGRADE_PUSH_MITHRIL_EXCHANGE_RATE * Global.WEAPON_UPGRADE_PUSH_OFF[0]);
        float oldDamage = weapon.SimpleDamage();
        WeaponUpgradePlanScript[] plans = Plans(user);

        // The third plan costs more mithril than a new user holds, so buying it must change
        // nothing and show the shortage message.
        Placeholders.Click(plans[2].BuyButton);
        Assert.Equal(oldLevel, weapon.Level);
        Assert.Equal((int)UIMsgEventId.MITHRIL_NOT_ENOUGH, UIMsgBox.instance.GetCurrentMessageEventID());

        Placeholders.Click(plans[0].BuyButton);
        Assert.Equal(UserState.INIT_MITHRIL - mithril, user.GetMithril());
        Assert.Equal(newLevel, weapon.Level);
        Assert.True(weapon.SimpleDamage() > oldDamage);
        Assert.Equal(weapon.GetDamageByLevel(newLevel), weapon.SimpleDamage());
        // A bought plan closes the offer and opens the level-up window with the new level.
        Assert.Null(GameObject.Find("WeaponUpgradePush(Clone)"));
        Assert.Equal(newLevel.ToString(), GameObject.Find("WeaponLevelUp(Clone)").GetComponent<WeaponLevelUpWindow>().NewLevelLabel.text);
    }

    [Fact]
    public void OnACommaDecimalDeviceTheLevelUpWindowShowsTheTablesFireRate()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so the fire rate label must read 10,00. The finally
        // restores the culture for the other tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            UserState user = SaveTests.FreshUser();
            Placeholders.Click(Plans(user)[0].BuyButton);

            WeaponLevelUpWindow window = GameObject.Find("WeaponLevelUp(Clone)").GetComponent<WeaponLevelUpWindow>();
            Assert.Equal("10,00", window.FireRateBaseLabel.text);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void APlanNeverUpgradesAWeaponThatIsNotOwnedOrPastTheMaximum()
    {
        UserState user = SaveTests.FreshUser();
        Weapon locked = user.GetWeapons()[2];
        // A weapon still at UNLOCKED_LEVEL is not moved by a plan.
        locked.UpgradeByPlan(5);
        Assert.Equal(Weapon.UNLOCKED_LEVEL, locked.Level);

        Weapon owned = user.GetWeapons()[1];
        owned.IrregularSetLevel(Global.MAX_LEVEL_WEAPONW, Global.PACKAGE_UNLOCK_VERSION_STRING);
        // A target past MAX_LEVEL_WEAPONW is not applied, so the level stays at the maximum.
        owned.UpgradeByPlan(Global.MAX_LEVEL_WEAPONW + 3);
        Assert.Equal(Global.MAX_LEVEL_WEAPONW, owned.Level);
    }

    [Fact]
    public void ATriedWeaponGoesIntoTheMissionFirstAtTheTrialLevelUntilCleared()
    {
        CampaignTests.NewSave();
        UserState user = GameApp.GetInstance().GetUserState();
        user.LoadCurrentCustomize(true, ECharacter.NONE);
        user.GenerateTrialWeaponID(EDifficultMode.NORMAL, 0, 1);
        Weapon stored = user.GetWeapons()[user.GetTrialWeaponID()];
        GameObject page = new GameObject("MissionSelectUI");
        // The page stays inactive, so Unity runs neither its Awake nor its Start. The static
        // instance and the selected level 1 are set by hand before PushTrialWeapon.
        page.SetActive(false);
        MissionSelectUIScript.m_Instance = page.AddComponent<MissionSelectUIScript>();
        MissionSelectUIScript.m_Instance.m_SeletecedLevelID = 1;
        MissionSelectUIScript.m_Instance.PushTrialWeapon();

        Placeholders.Click(GameObject.Find("WeaponTrialPush(Clone)").GetComponent<WeaponTrialScript>().TryButton);
        // Frames run until the world exists and has a local player.
        EnemyTests.RunUntil(() => GameApp.GetInstance().GetGameWorld() != null && GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null);

        Weapon held = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetWeapon();
        Assert.Equal(stored.GunID, held.GunID);
        // The player holds the trial gun at TRIAL_WEAPON_LEVEL, while the stored weapon keeps
        // UNLOCKED_LEVEL.
        Assert.Equal(Global.TRIAL_WEAPON_LEVEL, held.Level);
        Assert.Equal(Weapon.UNLOCKED_LEVEL, stored.Level);
        user.ClearTrialWeapon();
        // Clearing the trial puts the first battle slot back to the weapon its saved ID names.
        Assert.Equal(user.GetBattleWeaponIDs()[0], user.GetBattleWeapons()[0].GunID);
    }

    static WeaponUpgradePlanScript[] Plans(UserState user)
    {
        user.LoadCurrentCustomize(true, ECharacter.NONE);
        StorePage.MessageBox();
        StorePage.Load<CustomizeUIScript>("UI/Menu/Bag/Prefab/CustomizeUI").CheckWeaponUpgradePush();
        return GameObject.Find("WeaponUpgradePush(Clone)").GetComponent<WeaponUpgradePushScript>().PlanGrid.GetComponentsInChildren<WeaponUpgradePlanScript>();
    }
}
