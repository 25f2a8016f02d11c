using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class VoidTests
{
    [Fact]
    public void AVoidMadeAndUpgradedInTheVoidMenuCostsTheComposeTablesMaterials()
    {
        UserState user = OnlineAtTheVoidMenu();
        // The pump waits for any message box to close and for the menu to center an icon before
        // upgrade is pressed.
        Placeholders.Click(CustomizeUIScript.mInstance.SwVoidButton);
        SwVoidMenuScript menu = SwVoidMenuScript.mInstance;
        WebLink.Pump(() => !UIMsgBox.instance.IsMessageShow() && menu.GetLastCenterIcon() != null);

        // With no void yet, upgrade followed by OK makes a DEMOMAN, which becomes the void in use
        // and leaves 4 of material 1.
        Placeholders.Click(menu.upgradeButton);
        UIMsgBox.instance.m_Msg.HandleEvent(UIMsg.UIMsgButton.OK);
        WebLink.Pump(() => user.swVoidList.Count == 1 && menu.GetLastCenterIcon() != null);
        int id = new List<int>(user.swVoidList.Keys)[0];
        Assert.Equal(ESwVoidType.DEMOMAN, user.swVoidList[id].GetType());
        Assert.Equal(id, user.SwVoidIdInUsing);
        Assert.Equal(4, user.GetMaterialNumber(1));

        // This upgrade takes two OKs: the first sends it, then message event 52 appears with 1 of
        // material 101 left, and its OK lets the level reach 2.
        Placeholders.Click(menu.upgradeButton);
        UIMsgBox.instance.m_Msg.HandleEvent(UIMsg.UIMsgButton.OK);
        WebLink.Pump(() => UIMsgBox.instance.GetCurrentMessageEventID() == 52);
        Assert.Equal(1, user.GetMaterialNumber(101));
        // Attribute 0 is read before the last OK so that its rise can be measured against the
        // server's stored value.
        short before = user.swVoidList[id].GetAttributeValue(0);
        UIMsgBox.instance.m_Msg.HandleEvent(UIMsg.UIMsgButton.OK);
        WebLink.Pump(() => user.swVoidList[id].GetLevel() == 2);

        // The server's record must match the client: level 2, the same attribute 0, and a rise of
        // 1 to 5 from before.
        WebVoid served = WebUser.Find(u => u.Id == user.GetOnlineUserId()).Voids[0];
        Assert.Equal(2, served.Level);
        Assert.Equal(served.AttributeValues[0], user.swVoidList[id].GetAttributeValue(0));
        Assert.InRange(served.AttributeValues[0] - before, 1, 5);
    }

    [Fact]
    public void AVoidRequestOfANewSessionTheServerNoLongerKnowsLogsInAgainAndGoesThroughToTheAddressTheLoginGave()
    {
        UserState user = OnlineAtTheVoidMenu();
        WebUser account = WebUser.Find(u => u.Id == user.GetOnlineUserId());
        // The server forgets the login, and the client's address and void port are cleared, so the
        // create request can only succeed if it logs in again and takes the address from that
        // login's reply.
        account.LoggedIn = false;
        user.SetServerAddress(string.Empty);
        user.SetVoidServerPort(0);

        WebLink.Send(new SwVoidCreateWWWRequest((ESwVoidType)0), () => user.swVoidList.Count == 1);

        Assert.True(account.LoggedIn);
        Assert.Single(account.Voids);
    }

    [Fact]
    public void ALaterStartSendsTheMissionsVoidRewardToTheAddressTheSavedLoginGave()
    {
        UserState user = WebLink.Fresh();
        WebLink.Send(new SwAccountLoginRequest(false), () => user.HasLoginOnline());
        // Save, Init and Load model a later start, in which the user state is refilled from the
        // save.
        GameApp.GetInstance().Save();
        user.Init();
        Assert.Equal(0, GameApp.GetInstance().Load());
        WebUser account = WebUser.Find(u => u.Id == user.GetOnlineUserId());
        // One pending drop of material 205 is what the reward request should hand out; the pump
        // waits for the client to mark it new, and the server must then count 1.
        account.PendingDrops = new short[] { 205 };

        WebLink.Send(new SwVoidGetRewardWWWRequest(0, 3, 0, 1, 1, true), () => user.GetMaterialIsNew(205));

        Assert.Equal(1, account.Materials[205]);
    }

    [Fact]
    public void AVoidRewardThatComesAfterACampaignWinHasOpenedTheResultPageIsShownThere()
    {
        // The battle setup logs a fresh device in and queues material 205 as the pending drop
        // before the mission starts.
        GameWorld world = EnemyTests.NewBattle(() =>
        {
            UserState online = WebLink.Fresh();
            WebLink.Send(new SwAccountLoginRequest(false), () => online.HasLoginOnline());
            WebUser.Find(u => u.Id == online.GetOnlineUserId()).PendingDrops = new short[] { 205 };
        });

        // Entering the win state opens the result page; the reward arrives afterwards, and three
        // more frames let the page build its reward entry.
        world.SetGameState(GameState.GameOverUIWin);
        ResultPageUI page = ResultPageUI.mInstance;
        WebLink.Pump(() => world.VoidRewardData != null);
        EngineLoop.Frames(3);

        SwVoidMaterialInfo shown = page.VoidRewards.GetComponentInChildren<SwVoidMaterialInfo>();
        Assert.NotNull(shown);
        Assert.Equal(SwVoidDataManager.GetMaterialIconName(205), shown.Icon.spriteName);
        Assert.Equal("1", shown.info.text);
    }

    [Fact]
    public void AVoidMadeOverTheGameServerIsTheVoidServersAndCostsItsMaterials()
    {
        int port = GameServerLink.StartServer();
        UserState user = OnlineAtTheVoidMenu();
        WebUser account = WebUser.Find(u => u.Id == user.GetOnlineUserId());
        NetworkManager network = GameServerLogin.OnlineThroughGameApp(port, account.Id, "Ann");

        // A MEDIC is made over the game server, then two first-boss material requests and a data
        // refresh follow; the pump waits until material 1 reads 6, and material 2 is then expected
        // at 5.
        network.SendRequest(new SwVoidCreateRequest(ESwVoidType.MEDIC));
        GameServerLink.Pump(network, () => user.swVoidList.Count == 1);
        network.SendRequest(new SwVoidFirstBossStaticMaterialsRequest());
        network.SendRequest(new SwVoidFirstBossStaticMaterialsRequest());
        network.SendRequest(new SwVoidGetDataRequest());
        GameServerLink.Pump(network, () => user.GetMaterialNumber(1) == 6);

        Assert.Equal(ESwVoidType.MEDIC, (ESwVoidType)account.Voids[0].Type);
        Assert.Equal(5, user.GetMaterialNumber(2));
        // The network and the game server are shut down so that later tests start without them.
        GameApp.GetInstance().DestoryNetWork();
        GameServer.Stop();
    }

    [Fact]
    public void TheEquippedVoidComesIntoBattleWithThePlayerAndItsSkillButtonSetsItOff()
    {
        SwVoid swVoid = ReadyInBattle(ESwVoidType.DEMOMAN);
        Assert.Equal(ESwVoidType.DEMOMAN, swVoid.mType);

        // The first HUD skill slot is the void's active skill; one click puts a DEMOMAN into its
        // explode state.
        Placeholders.Click(HUDBase.instance.m_SkillHUDManager.m_SkillList[0].gameObject);

        Assert.Same(SwVoidDemoman.Explode_STATE, swVoid.GetState());
    }

    [Fact]
    public void AMedicVoidsSkillHealsItsHurtPlayerUnderTheHealEffect()
    {
        Player player = ReadyInBattle(ESwVoidType.MEDIC).GetPlayer();
        // Halving HP leaves room for the heal; the run stops once HP is above half.
        player.Hp = player.MaxHp / 2;

        Placeholders.Click(HUDBase.instance.m_SkillHUDManager.m_SkillList[0].gameObject);
        EnemyTests.RunUntil(() => player.Hp > player.MaxHp / 2);

        Transform heal = null;
        // The heal effect is the child named VFX plus the HEAL animation number; if several match,
        // the last one is checked.
        foreach (Transform child in player.GetTransform()) if (child.name == "VFX" + (int)HIT_ANIMATION_TYPE.HEAL) heal = child;
        Assert.True(heal.gameObject.activeSelf);
    }

    [Fact]
    public void AHighLevelHeavyVoidsShieldSetsItsExplosionFromTheSheetsShareOfThePlayersHp()
    {
        SwVoid swVoid = ReadyInBattle(ESwVoidType.HEAVY, SwVoidParameter.HIGH_LEVEL);

        Placeholders.Click(HUDBase.instance.m_SkillHUDManager.m_SkillList[0].gameObject);

        Assert.Same(SwVoidHeavy.SHIELD_STATE, swVoid.GetState());
        // The expected explosion is the sheet's VALUE6 percent of max HP in integer arithmetic,
        // multiplied before dividing: 30 and 1000 give 300, while 30 and 333 give 99.
        int share = SwVoidDataManager.GetSwVoidParameterInt(ESwVoidType.HEAVY, (byte)SwVoidParameter.HIGH_LEVEL, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE6);
        // explodeDamage is private, so it is read by reflection.
        Assert.Equal(share * swVoid.GetPlayer().MaxHp / 100, typeof(SwVoidHeavy).GetField("explodeDamage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(swVoid));
    }

    static SwVoid ReadyInBattle(ESwVoidType type, int level = 1)
    {
        CampaignTests.NewSave();
        UserState user = GameApp.GetInstance().GetUserState();
        user.swVoidList[3] = new SwVoidSavedata(new SwVoidResponseData { id = 3, type = (byte)type, level = (byte)level, skillIdArray = new short[2], attributeArray = new SwVoidAttribute[0] });
        user.SwVoidIdInUsing = 3;
        SwVoid swVoid = CampaignTests.StartFirstMission().GetLocalPlayer().mSwVoid;
        EnemyTests.RunUntil(() => HUDBase.instance != null && swVoid.IsReadyForActiveSkill());
        return swVoid;
    }

    [Fact]
    public void AnUpgradeTheMaterialsDoNotCoverIsOfferedAsAChestInTheMenuAndRefusedByTheServer()
    {
        UserState user = OnlineAtTheVoidMenu();
        // The MEDIC is made directly, then the account gets 1 of material 102, and a data refresh
        // brings the client to the same count.
        WebLink.Send(new SwVoidCreateWWWRequest(ESwVoidType.MEDIC), () => user.swVoidList.Count == 1);
        int id = new List<int>(user.swVoidList.Keys)[0];
        WebUser account = WebUser.Find(u => u.Id == user.GetOnlineUserId());
        account.Materials[102] = 1;
        WebLink.Send(new SwVoidGetDataWWWRequest(), () => user.GetMaterialNumber(102) == 1);
        SwVoidMenuScript menu = SwVoidMenuScript.mInstance;
        WebLink.Pump(() => menu.GetLastCenterIcon() != null && menu.GetLastCenterIcon().swVoidIdOfPlayer == id);

        // Instead of sending the upgrade, the menu shows message event 54, which offers a chest.
        Placeholders.Click(menu.upgradeButton);
        Assert.Equal(54, UIMsgBox.instance.GetCurrentMessageEventID());

        // Sent anyway, the upgrade must be refused with VOID_UNKNOWN_ERROR, leaving level 1 and 1
        // of material 102 on both sides.
        WebLink.Send(new SwVoidUpgradeWWWRequest(id), () => UIMsgBox.instance.m_Msg.m_Information.text == LocalizationManager.GetInstance().GetErrorCodeString(SwErrorCode.VOID_UNKNOWN_ERROR));
        Assert.Equal(1, user.swVoidList[id].GetLevel());
        Assert.Equal(1, account.Materials[102]);
        Assert.Equal(1, user.GetMaterialNumber(102));
    }

    [Fact]
    public void AnExperiencePurchaseTheServerRefusesShowsTheErrorAndKeepsThePlayersPrestigeAndExperience()
    {
        UserState user = WebLink.Fresh();
        WebLink.Send(new SwAccountLoginRequest(false), () => user.HasLoginOnline());
        // A local online player with prestige 2 and 1500 experience is what the refused purchase
        // must leave untouched.
        OnlinePlayer player = new OnlinePlayer();
        user.SetOnlinePlayer(player);
        player.SetPrestige(2);
        player.SetExp(1500);

        WebLink.Send(new SwPvpExpIapWWWRequest(), () => UIMsgBox.instance.IsMessageShow());

        Assert.Equal(2, player.GetPrestige());
        Assert.Equal(1500, player.GetExp());
        Assert.Equal(LocalizationManager.GetInstance().GetErrorCodeString(SwErrorCode.VOID_UNKNOWN_ERROR), UIMsgBox.instance.m_Msg.m_Information.text);
    }

    static UserState OnlineAtTheVoidMenu()
    {
        UserState user = WebLink.Fresh();
        WebLink.Send(new SwAccountLoginRequest(false), () => user.HasLoginOnline());
        GameDataManager.GetInstance().Init();
        user.LoadCurrentCustomize(true, ECharacter.NONE);
        Placeholders.Scene<CustomizeUIScript>("CustomizeUI");
        // The icon template has no material-need objects and is hidden, so only the menu's clones
        // of it show.
        SwVoidIconScript icon = Placeholders.Scene<SwVoidIconScript>("SwVoidIcon", i => i.materialNeedObjs = null);
        icon.gameObject.SetActive(false);
        Placeholders.Scene<SwVoidMenuScript>("SwVoidMenu", m =>
        {
            // The menu gets its icon list with a panel and centering, its spacing, two tab sprites
            // and a hidden wait overlay before it runs.
            m.swVoidIconTemplate = icon.gameObject;
            m.swVoidIconList = new GameObject("SwVoidIconList");
            m.swVoidIconList.AddComponent<UIPanel>();
            m.swVoidIconList.AddComponent<UICenterOnChild>();
            m.swVoidSpace = 200;
            m.tabMake = new GameObject("tabMake");
            m.tabMake.AddComponent<UISprite>();
            m.tabVoid = new GameObject("tabVoid");
            m.tabVoid.AddComponent<UISprite>();
            m.OnlineWait = new GameObject("OnlineWait");
            m.OnlineWait.SetActive(false);
        });
        return user;
    }
}
