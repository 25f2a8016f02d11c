using System.IO;
using UnityEngine;
using Xunit;

public class J5SelectItemPageTests
{
    [Fact]
    public void PickingAHeadAndAColourAndConfirmingPutsThemOnTheAvatar()
    {
        EngineLoop.Reset();
        EngineLoop.Settings["persistentDataPath"] = Directory.CreateTempSubdirectory().FullName;
        UserState userState = GameApp.GetInstance().GetUserState();
        userState.Init();
        Armor other = null;
        foreach (Armor armor in userState.GetArmor()[(int)CustomizeItemType.Head])
        {
            if (armor.GetArmorID() != userState.GetAvatar()[0]) { other = armor; break; }
        }
        other.IrregularSetLevel(1, "1.0");
        Placeholders.Scene<UIMsgBox>("MsgUI");
        CustomizeUIScript customize = Placeholders.Scene<CustomizeUIScript>("CustomizeUI");
        SelectItemPageScript page = customize.SelectItemPage;

        customize.OpenSelectItemPage(true, CustomizeItemType.Head);
        Placeholders.Click(GameObject.Find("Item" + other.GetArmorID()));
        Placeholders.Click(GameObject.Find("Color1"));
        Placeholders.Click(page.ConfirmButton);

        Assert.Equal(other.GetArmorID(), userState.GetAvatar()[0]);
        AvatarColorData color = userState.GetCurrentCustomize().mAvatarColorArray[0];
        Assert.Equal((byte)EChangeColorType.GOLDEN, color.mMode);
        Assert.Equal(other.GetArmorID(), color.mCurrentEquipID);
        Assert.False(page.gameObject.activeSelf);
    }

    [Fact]
    public void AChangingColourStaysLockedUntilTheColourPackIsBought()
    {
        EngineLoop.Reset();
        EngineLoop.Settings["persistentDataPath"] = Directory.CreateTempSubdirectory().FullName;
        UserState userState = GameApp.GetInstance().GetUserState();
        userState.Init();
        userState.SetMultiColorUnlocked(false);
        Placeholders.Scene<UIMsgBox>("MsgUI");
        CustomizeUIScript customize = Placeholders.Scene<CustomizeUIScript>("CustomizeUI");

        customize.OpenSelectItemPage(true, CustomizeItemType.Body);
        Placeholders.Click(GameObject.Find("Color6"));
        Placeholders.Click(customize.SelectItemPage.ConfirmButton);

        Assert.Equal((byte)EChangeColorType.NONE, userState.GetCurrentCustomize().mAvatarColorArray[1].mMode);
    }
}
