/*
 * Tests that the friend page, set for offline summoning, lists the stored friends and makes only a
 * friend with summons remaining the partner. Friends and their remaining counts are written
 * straight into a fresh user state, and placeholder scenes supply the message box and mission
 * select screen the page works with.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FriendUITests
{
    [Fact]
    public void TheFriendPageListsTheFriendsAndSummonsTheChosenOneAsPartner()
    {
        EngineLoop.Reset();
        EngineLoop.Settings["persistentDataPath"] = Directory.CreateTempSubdirectory().FullName;
        UserState userState = GameApp.GetInstance().GetUserState();
        userState.Init();
        Dictionary<int, OnlineFriend> friends = new Dictionary<int, OnlineFriend>();
        friends[31] = Friend(31, "Ann");
        friends[32] = Friend(32, "Bob");
        userState.SetFriendDictionary(friends);
        // Ann has 2 summons left and Bob 0, which decides which invite click may set a partner.
        userState.GetFriendRemainDictionary()[31] = 2;
        userState.GetFriendRemainDictionary()[32] = 0;
        Placeholders.Scene<UIMsgBox>("MsgUI");
        MissionSelectUIScript missions = Placeholders.Scene<MissionSelectUIScript>("MissionSelectUI");
        FriendUI page = FriendPage();
        GlobalData.GetInstance().Partner = null;

        page.SetForOfflineSummon();
        EngineLoop.Frames(1);
        FriendContent ann = GameObject.Find("Friend31").GetComponent<FriendContent>();
        FriendContent bob = GameObject.Find("Friend32").GetComponent<FriendContent>();
        Assert.Equal("2", page.FriendCount.text);
        Assert.True(ann.InviteButton.activeSelf);

        // Bob has no summons left, so his click must leave the partner unset.
        Placeholders.Click(bob.InviteButton);
        Assert.Null(GlobalData.GetInstance().Partner);
        Placeholders.Click(ann.InviteButton);

        Assert.Same(friends[31], GlobalData.GetInstance().Partner);
        // The partner is global, so it is cleared to keep other tests unaffected.
        GlobalData.GetInstance().Partner = null;
    }

    internal static FriendUI FriendPage()
    {
        return StorePage.Load<FriendUI>("UI/Menu/FriendUI/Prefab/FriendUI");
    }

    static OnlineFriend Friend(int id, string name)
    {
        OnlineFriend friend = new OnlineFriend();
        friend.SetUserId(id);
        friend.SetName(name);
        return friend;
    }
}
