/*
 * Tests friend requests end to end against the local web service: Ann logs in, two new devices log
 * in and ask to be her friend, and Ann logs back in from her own device id to see both requests.
 * Accepting them through the friend page, fetching the list and deleting one friend are each
 * checked on Ann's state, the page count and the server's user record. LogIn and AskToBeFriends
 * wait on reference changes to know a response was handled.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FriendTests
{
    [Fact]
    public void FriendRequestsAreAcceptedListedAndOneFriendIsRemoved()
    {
        UserState ann = WebLink.Fresh();
        // Kept so Ann can log in again as the same account after WebLink.NewDevice gives a new
        // state.
        string annDevice = GameApp.GetInstance().UUID;
        int annId = LogIn(ann);
        int bobId = AskToBeFriends(annId);
        int cidId = AskToBeFriends(annId);

        ann = WebLink.NewDevice();
        GameApp.GetInstance().UUID = annDevice;
        Assert.Equal(annId, LogIn(ann));
        List<OnlineFriend> requests = Requests(ann);
        Assert.Equal(new int[] { bobId, cidId }, requests.ConvertAll(f => f.GetUserId()));

        FriendUI page = FriendUITests.FriendPage();
        EngineLoop.Frame();
        // Iterates a copy because accepting removes the request from the live list, which is
        // asserted empty afterwards.
        foreach (OnlineFriend request in requests.ToArray())
        {
            Placeholders.Click(GameObject.Find("Invitation" + request.GetUserId()).GetComponent<FriendInvitationContent>().AcceptButton);
            WebLink.Pump(() => ann.GetFriendDictionary().ContainsKey(request.GetUserId()));
        }
        Assert.Empty(requests);
        Assert.Equal("2", page.FriendCount.text);

        Dictionary<int, OnlineFriend> accepted = ann.GetFriendDictionary();
        // The wait ends when the dictionary object is replaced, since the fetch installs a new
        // one.
        WebLink.Send(new SwFriendGetRequest("2026-01-01 10:00:00"), () => ann.GetFriendDictionary() != accepted);
        Assert.Equal(new int[] { bobId, cidId }, new List<int>(ann.GetFriendDictionary().Keys).ToArray());

        page.RefreshPage();
        EngineLoop.Frame();
        Placeholders.Click(GameObject.Find("Friend" + bobId).GetComponent<FriendContent>().DeleteButton);
        // Deleting asks for confirmation; answering yes on the message box sends the removal.
        UIMsgBox.instance.m_Msg.HandleEvent(UIMsg.UIMsgButton.BUTTON_YES);
        WebLink.Pump(() => !ann.GetFriendDictionary().ContainsKey(bobId));
        Assert.Equal("1", page.FriendCount.text);
        // Bob's server-side friend list is emptied as well, so the removal goes both ways.
        Assert.Empty(WebUser.Find(u => u.Id == bobId).Friends);
    }

    static List<OnlineFriend> Requests(UserState user)
    {
        // Reads the private request list by reflection, since the tests need the exact list
        // object.
        return (List<OnlineFriend>)typeof(UserState).GetField("mRequestList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(user);
    }

    static int LogIn(UserState user)
    {
        List<OnlineFriend> none = Requests(user);
        // A finished login installs a new request list, so a changed reference marks the response
        // as handled.
        WebLink.Send(new SwAccountLoginRequest(false), () => user.HasLoginOnline() && Requests(user) != none);
        return user.GetOnlineUserId();
    }

    static int AskToBeFriends(int friendId)
    {
        // Each asker is a brand-new device with its own account id.
        int id = LogIn(WebLink.NewDevice());
        WebLink.Send(new SwFriendAddRequest(friendId), () => WebUser.Find(u => u.Id == friendId).Requests.Contains(id));
        return id;
    }
}
