using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J14VoidTests
{
    [Fact]
    public void AVoidMadeAndUpgradedOverHttpCostsItsMaterials()
    {
        UserState user = OnlineAtTheVoidMenu();

        WebLink.Send(new SwVoidCreateWWWRequest((ESwVoidType)2), () => user.swVoidList.Count == 1);
        int id = new List<int>(user.swVoidList.Keys)[0];
        Assert.Equal(4, user.GetMaterialNumber(3));
        Assert.Equal(3, user.GetMaterialNumber(103));

        WebLink.Send(new SwVoidUpgradeWWWRequest(id), () => user.GetMaterialNumber(103) != 3);
        Assert.Equal(1, user.GetMaterialNumber(103));
        Assert.Equal(4, user.GetMaterialNumber(3));
    }

    [Fact]
    public void AVoidRequestTheServerNoLongerKnowsTheSessionOfLogsInAgainAndGoesThrough()
    {
        UserState user = OnlineAtTheVoidMenu();
        WebUser account = WebUser.Find(u => u.Id == user.GetOnlineUserId());
        account.LoggedIn = false;

        WebLink.Send(new SwVoidCreateWWWRequest((ESwVoidType)0), () => user.swVoidList.Count == 1);

        Assert.True(account.LoggedIn);
        Assert.Single(account.Voids);
    }

    static UserState OnlineAtTheVoidMenu()
    {
        UserState user = WebLink.Fresh();
        WebLink.Send(new SwAccountLoginRequest(false), () => user.HasLoginOnline());
        GameDataManager.GetInstance().Init();
        Placeholders.Scene<CustomizeUIScript>("CustomizeUI");
        Placeholders.Scene<SwVoidMenuScript>("SwVoidMenu");
        return user;
    }
}
