/*
 * UI tests for picking equipment on the customise screen. Each test builds a fresh user with
 * SaveTests.FreshUser, then opens CustomizeUI through CustomizeScene, which loads the message box
 * first. It clicks a slot, an entry and the confirm button. The first and third tests then wipe
 * the user with Init and reload the save, to show the choice was written to disk. The second
 * checks that a locked colour is not applied.
 */
using UnityEngine;
using Xunit;

public class SelectItemPageTests
{
    [Fact]
    public void APickedHeadAndColourAreConfirmedOntoTheAvatarAndSurviveSaveAndLoad()
    {
        UserState userState = SaveTests.FreshUser();
        // Looks for any head armour other than the one worn; the head list must hold at least two,
        // or other stays null and the next line throws.
        Armor other = null;
        foreach (Armor armor in userState.GetArmor()[(int)CustomizeItemType.Head])
        {
            if (armor.GetArmorID() != userState.GetAvatar()[0]) { other = armor; break; }
        }
        // Level 1 makes the armour owned, so its entry can be picked.
        other.IrregularSetLevel(1, "1.0");
        CustomizeUIScript customize = CustomizeScene();
        SelectItemPageScript page = customize.SelectItemPage;

        Placeholders.Click(customize.Equips[(int)CustomizeItemType.Head].gameObject);
        Placeholders.Click(GameObject.Find("Item" + other.GetArmorID()));
        // Color1 is the pick whose GOLDEN mode is checked after the reload.
        Placeholders.Click(GameObject.Find("Color1"));
        Placeholders.Click(page.ConfirmButton);
        Assert.False(page.gameObject.activeSelf);
        Assert.Equal(other.GetArmorID(), userState.GetCurrentCustomize().mAvatarColorArray[0].mCurrentEquipID);
        userState.Init();
        userState.bInit = false;
        GameApp.GetInstance().Load();

        Assert.Equal(other.GetArmorID(), userState.GetAvatar()[0]);
        Assert.Equal((byte)EChangeColorType.GOLDEN, userState.GetCurrentCustomize().mAvatarColorArray[0].mMode);
    }

    [Fact]
    public void AChangingColourStaysLockedUntilTheColourPackIsBought()
    {
        UserState userState = SaveTests.FreshUser();
        // With the colour pack locked, confirming Color6 on slot 1 must leave that slot's colour
        // mode at NONE.
        userState.SetMultiColorUnlocked(false);
        CustomizeUIScript customize = CustomizeScene();

        Placeholders.Click(customize.Equips[1].gameObject);
        Placeholders.Click(GameObject.Find("Color6"));
        Placeholders.Click(customize.SelectItemPage.ConfirmButton);

        Assert.Equal((byte)EChangeColorType.NONE, userState.GetCurrentCustomize().mAvatarColorArray[1].mMode);
    }

    [Fact]
    public void AWeaponAndAnItemPickedForTheirSlotsAreEquippedAndSurviveSaveAndLoad()
    {
        UserState userState = SaveTests.FreshUser();
        userState.LoadCurrentCustomize(true, ECharacter.NONE);
        // Weapon 2 gets level 1 and item 3 gets one unit, so both can be picked into their slots.
        userState.GetWeapons()[2].Level = 1;
        userState.GetItems()[3].AddCount(1);
        CustomizeUIScript customize = CustomizeScene();

        Placeholders.Click(customize.Weapons[1].gameObject);
        Placeholders.Click(GameObject.Find("Item2"));
        Placeholders.Click(customize.SelectItemPage.ConfirmButton);
        Placeholders.Click(customize.Items[0].gameObject);
        Placeholders.Click(GameObject.Find("Item3"));
        Placeholders.Click(customize.SelectItemPage.ConfirmButton);
        userState.Init();
        userState.bInit = false;
        GameApp.GetInstance().Load();

        Assert.Equal(2, userState.GetBattleWeaponIDs()[1]);
        Assert.Equal(3, userState.GetBattleItemIDs()[0]);
        // The slot icon is read from the scene that is still open after the reload.
        Assert.Equal("item_3", customize.Items[0].Icon.spriteName);
    }

    static CustomizeUIScript CustomizeScene()
    {
        StorePage.MessageBox();
        return StorePage.Load<CustomizeUIScript>("UI/Menu/Bag/Prefab/CustomizeUI");
    }
}
