// The stand-in account server's paths (/Sw2/SwAccount*, SwModifyPasswordRequest, SwGetServerTime, SwFirstIapSuccess,
// SwBackgroundLogin, SwHandlerException): registration, binding and login with the checks of e-mail, name and password; the login hands out the
// game server stand-in's loopback address and port, and this server's port for the void and friend servers.
using System;
using System.Collections.Generic;
using System.Net;

public static class WebAccounts
{
    const byte LOGIN_ACCOUNT = 0, LOGIN_ANONYMOUS = 1, LOGIN_BIND = 2, SERVER_TYPE = 2;

    public static bool Answer(string name, Dictionary<string, string> q, ServerBuffer reply)
    {
        string email = WebServer.Text(q, "email"), pwd = WebServer.Text(q, "pwd"), udid = WebServer.Text(q, "udid");
        string nickname = WebServer.Text(q, "nickname");
        WebUser user = q.ContainsKey("userId") ? WebUser.Find(u => u.Id == WebServer.Number(q, "userId")) : null;
        int code;
        if (q.ContainsKey("ver") && WebServer.Text(q, "ver") != WebServer.VERSION && (name.StartsWith("SwAccount") || name == "SwModifyPasswordRequest"))
        {
            reply.Int(WebServer.VERSION_MISMATCH);
            return true;
        }
        switch (name)
        {
            case "SwAccountEmailCheck":
                reply.Int(CheckEmail(email));
                return true;
            case "SwAccountNameCheck":
                reply.Int(CheckName(nickname, null, WebServer.NAME_INVALID, WebServer.NAME_EXIST));
                return true;
            case "SwAccountPasswordCheck":
                reply.Int(CheckPassword(pwd));
                return true;
            case "SwAccountRegister":
                code = CheckEmail(email);
                if (code == WebServer.SUCCESS) code = CheckName(nickname, null, WebServer.NAME_INVALID, WebServer.NAME_EXIST);
                if (code == WebServer.SUCCESS) code = CheckPassword(pwd);
                if (code != WebServer.SUCCESS)
                {
                    reply.Int(code);
                    return true;
                }
                user = WebUser.Find(u => u.Udid == udid && !u.Registered) ?? WebUser.Create(udid);
                user.Registered = true;
                user.Email = email;
                user.Name = nickname;
                user.Password = pwd;
                reply.Int(WebServer.SUCCESS).LongString(email).LongString(nickname).LongString(pwd).Int(user.Id);
                return true;
            case "SwAccountBind":
                user = Registered(email);
                if (user == null) reply.Int(WebServer.EMAIL_INVALID);
                else if (user.Password != pwd) reply.Int(WebServer.PASSWORD_INCORRECT);
                else
                {
                    user.Udid = udid;
                    reply.Int(WebServer.SUCCESS).LongString(user.Email).LongString(user.Name).LongString(user.Password).Int(user.Id);
                }
                return true;
            case "SwAccountLogin":
                byte type = LOGIN_ACCOUNT;
                if (email.Length > 0)
                {
                    user = Registered(email);
                    if (user == null || user.Password != pwd)
                    {
                        reply.Int(user == null ? WebServer.EMAIL_INVALID : WebServer.PASSWORD_INCORRECT);
                        return true;
                    }
                }
                else
                {
                    user = WebUser.Find(u => u.Udid == udid && u.Registered);
                    type = LOGIN_BIND;
                    if (user == null)
                    {
                        user = WebUser.Find(u => u.Udid == udid) ?? WebUser.Create(udid);
                        type = LOGIN_ANONYMOUS;
                    }
                }
                user.LoggedIn = true;
                user.LastLogin = DateTime.Now;
                reply.Int(WebServer.SUCCESS).Byte(type).Int(user.Id).LongString(IPAddress.Loopback.ToString())
                    .Short(GameServer.Port).Short(WebServer.Port).Short(WebServer.Port).LongString(user.LastLogin.ToString("yyyy-MM-dd HH:mm:ss"))
                    .Int(0).Int(0).Int(0).Int(0);
                if (type == LOGIN_ACCOUNT) reply.LongString(user.Name);
                if (type == LOGIN_BIND) reply.LongString(user.Email).LongString(user.Name).LongString(user.Password);
                reply.Int(0).Byte(SERVER_TYPE).Bool(false);
                return true;
            case "SwAccountUdidCheck":
                user = WebUser.Find(u => u.Udid == udid && u.Registered);
                if (user != null)
                {
                    reply.Int(WebServer.SUCCESS).Bool(true).LongString(user.Email).LongString(user.Name);
                    return true;
                }
                user = WebUser.Find(u => u.Udid == udid);
                reply.Int(WebServer.SUCCESS).Bool(false).Bool(user != null);
                if (user != null) reply.Int(user.Id);
                return true;
            case "SwAccountRename":
                code = user == null ? WebServer.NOT_VERIFIED : CheckName(nickname, user, WebServer.RENAME_INVALID, WebServer.RENAME_EXIST);
                reply.Int(code);
                if (code == WebServer.SUCCESS)
                {
                    user.Name = nickname;
                    reply.LongString(nickname);
                }
                return true;
            case "SwModifyPasswordRequest":
                reply.Int(user == null ? WebServer.NOT_VERIFIED : user.Registered ? WebServer.SUCCESS : WebServer.EMAIL_INVALID);
                return true;
            case "SwHandlerException":
                Console.WriteLine("game server exception reported by user " + WebServer.Text(q, "userid") + ": " + WebServer.Text(q, "exception"));
                reply.Int(WebServer.SUCCESS);
                return true;
            case "SwFirstIapSuccess":
            case "SwBackgroundLogin":
            case "SwGetServerTime":
                user = WebUser.Find(u => u.Udid == udid);
                if (user != null && name == "SwFirstIapSuccess") user.FirstIap = true;
                if (user != null && name == "SwBackgroundLogin") user.LastLogin = DateTime.Now;
                reply.Int(WebServer.SUCCESS);
                if (name == "SwGetServerTime") reply.Long(ServerTicks(DateTime.Now)).Int(1800);
                return true;
        }
        return false;
    }

    public static long ServerTicks(DateTime time)
    {
        return (time - new DateTime(1970, 1, 1, 8, 0, 0)).Ticks / 10000;
    }

    static WebUser Registered(string email)
    {
        return WebUser.Find(u => u.Registered && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
    }

    static int CheckEmail(string email)
    {
        int at = email.IndexOf('@');
        if (at < 1 || email.IndexOf('.', at) < at + 2 || email.EndsWith(".") || email.Length > 64 || email.Contains(" ")) return WebServer.EMAIL_INVALID;
        return Registered(email) != null ? WebServer.EMAIL_EXIST : WebServer.SUCCESS;
    }

    static int CheckName(string name, WebUser self, int invalid, int taken)
    {
        if (name.Trim().Length < 2 || name.Length > 16 || name.Contains(" ")) return invalid;
        return WebUser.Find(u => u != self && string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase)) != null ? taken : WebServer.SUCCESS;
    }

    static int CheckPassword(string pwd)
    {
        return pwd.Length < 6 || pwd.Length > 16 ? WebServer.PASSWORD_INVALID : WebServer.SUCCESS;
    }
}
