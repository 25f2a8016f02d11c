using UnityEngine;
using Xunit;

public class J5SelectItemPageTests
{
    [Fact]
    public void APickedHeadAndColourAreConfirmedOntoTheAvatarAndSurviveSaveAndLoad()
    {
        UserState userState = SaveTests.FreshUser();
        Armor other = null;
        foreach (Armor armor in userState.GetArmor()[(int)CustomizeItemType.Head])
        {
            if (armor.GetArmorID() != userState.GetAvatar()[0]) { other = armor; break; }
        }
        other.IrregularSetLevel(1, "1.0");
        CustomizeUIScript customize = CustomizeScene();
        SelectItemPageScript page = customize.SelectItemPage;

        Placeholders.Click(customize.Equips[(int)CustomizeItemType.Head].gameObject);
        Placeholders.Click(GameObject.Find("Item" + other.GetArmorID()));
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
        userState.SetMultiColorUnlocked(false);
        CustomizeUIScript customize = CustomizeScene();

        customize.Equips[1].ItemType = CustomizeItemType.Body;
        Placeholders.Click(customize.Equips[1].gameObject);
        Placeholders.Click(GameObject.Find("Color6"));
        Placeholders.Click(customize.SelectItemPage.ConfirmButton);

        Assert.Equal((byte)EChangeColorType.NONE, userState.GetCurrentCustomize().mAvatarColorArray[1].mMode);
    }

    static CustomizeUIScript CustomizeScene()
    {
        Placeholders.Scene<UIMsgBox>("MsgUI");
        CustomizeUIScript customize = Placeholders.Scene<CustomizeUIScript>("CustomizeUI");
        customize.SelectItemPage.ItemTemplate.LockObj.SetActive(false);
        WeaponArmorStatusScript status = customize.SelectItemPage.ItemTemplate.Status;
        status.gameObject.AddComponent<UIGrid>();
        status.Status = new UILabel[(int)CustomizePlayerStatus.PlayerStatus.StatusCount];
        for (int i = 0; i < status.Status.Length; i++)
        {
            GameObject row = new GameObject("StatusRow" + i);
            row.transform.parent = status.transform;
            status.Status[i] = new GameObject("Status" + i).AddComponent<UILabel>();
            status.Status[i].transform.parent = row.transform;
        }
        return customize;
    }
}
