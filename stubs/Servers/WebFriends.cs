// The stand-in friend server's paths (/Sw2/SwFriend*): the friend and request lists, add, accept, ignore, remove and rename,
// written as the game's OnlineFriendResponseData reads them.
using System.Collections.Generic;

public static class WebFriends
{
    const byte SUMMON_COUNT = 3;

    public static bool Answer(string name, Dictionary<string, string> q, ServerBuffer reply)
    {
        if (!name.StartsWith("SwFriend")) return false;
        WebUser user = WebUser.Find(u => u.Id == WebServer.Number(q, "userId"));
        int friendId = WebServer.Number(q, "friendId");
        WebUser friend = WebUser.Find(u => u.Id == friendId && u != user);
        if (user == null)
        {
            reply.Int(WebServer.NOT_VERIFIED);
            return true;
        }
        switch (name)
        {
            case "SwFriendGet":
                string userName = WebServer.Text(q, "userName");
                if (!user.Registered && userName.Length > 0) user.Name = userName;
                reply.Int(WebServer.SUCCESS).Byte(user.Friends.Count);
                foreach (int id in user.Friends) WriteFriend(reply, WebUser.Find(u => u.Id == id));
                reply.Byte(user.Requests.Count);
                foreach (int id in user.Requests) WriteRequest(reply, WebUser.Find(u => u.Id == id));
                return true;
            case "SwFriendAdd":
                if (friend == null || user.Friends.Contains(friendId))
                {
                    reply.Int(WebServer.UNKNOWN_ERROR);
                    return true;
                }
                if (!friend.Requests.Contains(user.Id)) friend.Requests.Add(user.Id);
                reply.Int(WebServer.SUCCESS);
                return true;
            case "SwFriendAccept":
                if (friend == null || !user.Requests.Remove(friendId))
                {
                    reply.Int(WebServer.UNKNOWN_ERROR);
                    return true;
                }
                user.Friends.Add(friendId);
                friend.Friends.Add(user.Id);
                friend.Requests.Remove(user.Id);
                reply.Int(WebServer.SUCCESS);
                WriteFriend(reply, friend);
                return true;
            case "SwFriendIgnore":
                user.Requests.Remove(friendId);
                reply.Int(WebServer.SUCCESS);
                return true;
            case "SwFriendRemove":
                if (friend == null || !user.Friends.Remove(friendId))
                {
                    reply.Int(WebServer.UNKNOWN_ERROR);
                    return true;
                }
                friend.Friends.Remove(user.Id);
                reply.Int(WebServer.SUCCESS);
                return true;
            case "SwFriendRename":
                user.Name = WebServer.Text(q, "userName");
                reply.Int(WebServer.SUCCESS);
                return true;
        }
        return false;
    }

    static void WriteRequest(ServerBuffer b, WebUser u)
    {
        b.Int(u.Id).LongString(u.DisplayName).Int(0).Byte(0).Byte(0).Long(0).LongString("").Byte(0).Byte(0);
    }

    static void WriteFriend(ServerBuffer b, WebUser u)
    {
        WriteRequest(b, u);
        b.Byte(SUMMON_COUNT).Int(0).Int(0).Int(0).Int(u.Voids.Count).Int(0).Long(WebAccounts.ServerTicks(u.LastLogin));
        b.Byte(0).Int(0).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0);
        b.Int(0);
    }
}
