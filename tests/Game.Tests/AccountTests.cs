/*
 * Exercises the login page's account flows against the web link: registration and login across two
 * devices, a paid rename from the player info page, and refusal of a reply whose signature does
 * not match. The helpers drive the page through its own button handlers and input fields. Reply
 * stands up a one-shot local HTTP server, and EngineLoop.Settings routes the login server's host
 * name to it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class AccountTests
{
    [Fact]
    public void AnAccountRegisteredOnOneDeviceLogsInOnAnotherAndATakenEmailOrWrongPasswordIsRefused()
    {
        UserState user = WebLink.Fresh();
        LoginPageScript page = AccountPage();
        // The first ten hex digits of a fresh GUID make the email and nicknames unique on each
        // run, so accounts left on the server by earlier runs do not collide.
        string id = Guid.NewGuid().ToString("N").Substring(0, 10);
        string email = id + "@mail.example";

        // With an empty password the refusal text is in place straight after the click, with no
        // pump and no message box.
        Register(page, email, "Ann" + id, "");
        Assert.Equal(WebLink.Shown("LOC_MESSEGE_15"), page.Register_PasswordResult.text);
        Assert.False(UIMsgBox.instance.IsMessageShow());
        Register(page, email, "Ann" + id, "secret1");
        WebLink.Pump(() => user.GetOnlineRegisted());
        int userId = user.GetOnlineUserId();
        Assert.NotEqual(0, userId);
        Assert.Equal("Ann" + id, user.GetOnlineNickname());

        // The new device has no registration, so the same email under a new nickname has to be
        // refused with LOC_MESSEGE_17 and leave this device unregistered.
        user = WebLink.NewDevice();
        Register(page, email, "Bob" + id, "secret2");
        WebLink.Pump(() => page.Register_EmailResult.text == WebLink.Shown("LOC_MESSEGE_17"));
        Assert.False(user.GetOnlineRegisted());

        LogIn(page, email, "secret2");
        // A wrong password shows up as the localized LOGIN_PASSWORD_INCORRECT text in the message
        // box.
        WebLink.Pump(() => UIMsgBox.instance.m_Msg.m_Information.text == LocalizationManager.GetInstance().GetErrorCodeString(SwErrorCode.LOGIN_PASSWORD_INCORRECT));
        Assert.False(user.GetOnlineRegisted());

        LogIn(page, email, "secret1");
        WebLink.Pump(() => user.GetOnlineRegisted());
        // The right password brings back the first device's user id and nickname, so the account
        // is held by the server, not the device.
        Assert.Equal(userId, user.GetOnlineUserId());
        Assert.Equal("Ann" + id, user.GetOnlineNickname());
    }

    [Fact]
    public void APlayerIsRenamedForAHundredMithrilAndRefusedWithLess()
    {
        UserState user = WebLink.Fresh();
        string id = Guid.NewGuid().ToString("N").Substring(0, 10);
        WebLink.Send(new SwAccountRegistRequest(id + "@mail.example", "Ann" + id, "secret1"), () => user.GetOnlineRegisted());
        user.InitRank();
        GameApp.GetInstance().CreateNetwork("127.0.0.1", 1);
        PlayerInfoUI info = StorePage.Load<PlayerInfoUI>("UI/Menu/PlayerInfo/Prefab/PlayerInfoUI");
        info.InitByUserState(user, true);
        EngineLoop.Frame();
        Placeholders.Click(info.EditNameButton);
        EngineLoop.Frame();
        EditNamePageScript edit = info.EditNamePage.GetComponent<EditNamePageScript>();
        edit.Input_RegisterNickName.value = "Bob" + id;

        // Before SetMithril the confirm is refused with LOC_IAP_TIPS_2, and Cancel closes that
        // box.
        Placeholders.Click(edit.ConfirmBtn);
        Assert.Equal(WebLink.Shown("LOC_IAP_TIPS_2"), UIMsgBox.instance.m_Msg.m_Information.text);
        UIMsgBox.instance.m_Msg.HandleEvent(UIMsg.UIMsgButton.Cancel);
        // Exactly a hundred: the balance of 0 afterwards shows that the rename took all of it.
        user.SetMithril(100);
        Placeholders.Click(edit.ConfirmBtn);
        UIMsgBox.instance.m_Msg.HandleEvent(UIMsg.UIMsgButton.OK);
        WebLink.Pump(() => !info.EditNamePage.activeSelf);

        Assert.Equal("Bob" + id, user.GetOnlineNickname());
        Assert.Equal("Bob" + id, info.PlayerName.text);
        Assert.Equal(0, user.GetMithril());
    }

    [Fact]
    public void AReplyWhoseSignatureDoesNotMatchTheRequestIsRefused()
    {
        WebLink.Fresh();
        LoginPageScript page = AccountPage();
        byte[] free = { 0, 0, 0, 0 };

        // Signed over the hash of a different request, the reply is refused with LOC_MESSEGE_7,
        // and the email result stays empty.
        Reply(free, WWWRequest.SignResponse(WWWRequest.Hash("another request"), free));
        GameApp.GetInstance().GetWWWManager().SendRequest(new SwAccountEmailCheckRequest("ann@mail.example"));
        WebLink.Pump(() => UIMsgBox.instance.IsMessageShow());
        Assert.Equal(WebLink.Shown("LOC_MESSEGE_7"), UIMsgBox.instance.m_Msg.m_Information.text);
        Assert.Equal("", page.Register_EmailResult.text);

        // A signature built from a null hash over the same body is accepted, and the email check
        // result appears.
        Reply(free, WWWRequest.SignResponse(null, free));
        GameApp.GetInstance().GetWWWManager().SendRequest(new SwAccountEmailCheckRequest("ann@mail.example"));
        WebLink.Pump(() => page.Register_EmailResult.text == WebLink.Shown("LOC_MESSEGE_16"));
    }

    static void Reply(byte[] body, string sign)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Content-Length counts both the body and the signature, which follow the headers back to
        // back, so the signature travels as the tail of the body.
        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + (body.Length + sign.Length) + "\r\nConnection: close\r\n\r\n");
        reply = reply.Concat(body).Concat(Encoding.ASCII.GetBytes(sign)).ToArray();
        // The thread serves exactly one connection. It reads request lines up to the blank line
        // that ends the headers, ignores any body, writes the canned reply and stops the listener,
        // so each Reply answers a single request.
        new Thread(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream);
                while (reader.ReadLine().Length > 0) { }
                stream.Write(reply, 0, reply.Length);
            }
            listener.Stop();
        }) { IsBackground = true }.Start();
        // WWW looks up "host." plus the URL's authority or host in these settings, so this sends
        // the login server's address to this listener's port.
        EngineLoop.Settings["host." + SwLoginRequest.LOGIN_SERVER_ADDRESS] = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static LoginPageScript AccountPage()
    {
        OptionUIScript options = StorePage.Load<OptionUIScript>("UI/Menu/OptionUI/Prefab/OptionUI");
        options.SetIsInMainMenu(true);
        EngineLoop.Frame();
        options.GetMainPageScript().OpenAccountPage();
        EngineLoop.Frame();
        return options.GetMainPageScript().AccountPage.GetComponent<LoginPageScript>();
    }

    static void Register(LoginPageScript page, string email, string name, string password)
    {
        page.OnButtonClick(page.RegisterButton);
        page.Input_RegisterEmail.value = email;
        page.Input_RegisterNickName.value = name;
        page.Input_RegisterPassword.value = password;
        page.Input_RegisterPasswordConfirm.value = password;
        page.OnButtonClick(page.RegisterConfirmButton);
    }

    static void LogIn(LoginPageScript page, string email, string password)
    {
        page.OnButtonClick(page.LoginButton);
        page.Input_LoginID.value = email;
        page.Input_LoginPassword.value = password;
        page.OnButtonClick(page.LoginConfirmButton);
    }
}
