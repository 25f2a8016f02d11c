// Stand-in for the web servers the game calls over HTTP: the account, void and friend servers (/Sw2/...), the app-status and
// advert-control server (its offer reward: no offer is ever done here, so none is owed), the receipt verify-length read and the
// install check/report. Plain HTTP on 127.0.0.1, state in memory.
// A /Sw2/ request signed with test=Hash(...) is refused (GLOBAL_ACCOUNT_NOT_VERIFIED) when the hash doesn't match its fields;
// every /Sw2/ reply ends with Hash(test + the reply in base64), 32 characters, which the client checks.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public static class WebServer
{
    public const int SUCCESS = 0, NOT_VERIFIED = 1, VERSION_MISMATCH = 101, PASSWORD_INCORRECT = 102, EMAIL_EXIST = 103,
        EMAIL_INVALID = 104, NAME_EXIST = 105, NAME_INVALID = 106, PASSWORD_INVALID = 107, RENAME_EXIST = 108, RENAME_INVALID = 109,
        UNKNOWN_ERROR = 301;
    public static string VERSION = "124";
    public const byte APP_STATUS = 1;
    public const int VERIFY_LENGTH = 100;

    static readonly Dictionary<string, string> Signs = new Dictionary<string, string>
    {
        { "SwAccountRegister", "udid" }, { "SwAccountBind", "udid" }, { "SwAccountLogin", "udid" }, { "SwAccountUdidCheck", "udid" },
        { "SwFirstIapSuccess", "udid" }, { "SwGetServerTime", "udid" }, { "SwBackgroundLogin", "udid" },
        { "SwAccountRename", "userId" }, { "SwModifyPasswordRequest", "userId" }, { "SwVoidAccountPass", "userId" }, { "SwPvpExpIap", "userId" },
        { "SwVoidGetData", "userId" }, { "SwVoidCheckServer", "userId" }, { "SwVoidGetFirstBossStaticMaterials", "userId" }, { "SwVoidAddMaterial", "userId" },
        { "SwVoidCreate", "userId type" }, { "SwVoidUpgrade", "userId voidId" }, { "SwVoidUpgradeConfirm", "userId voidId" }, { "SwVoidResolve", "userId voidId" },
        { "SwVoidAddSlot", "userId slotCount" }, { "SwVoidGetRandomDrop", "userId voidId difficultMode stageId subStageId" },
        { "SwVoidGetReward", "userId voidId totalKill difficultMode stageId subStageId isWin" }, { "SwVoidIapChest", "userId chestLevel" },
        { "SwFriendGet", "userId loginTime" }, { "SwFriendAdd", "userId friendId" }, { "SwFriendAccept", "userId friendId" },
        { "SwFriendIgnore", "userId friendId" }, { "SwFriendRemove", "userId friendId" }, { "SwFriendRename", "userId userName" }, { "SwHandlerException", "userid exception" }
    };
    static readonly HashSet<string> Base64Fields = new HashSet<string> { "email", "pwd", "udid", "mac", "ver", "device", "os", "platform", "nickname", "userName", "loginTime", "userid", "exception" };
    static readonly Dictionary<string, byte[]> Adverts = new Dictionary<string, byte[]>
    {
        { "ad001", new byte[] { 1, 8 } }, { "ad002", new byte[] { 1, 3 } }, { "ad003", new byte[] { 1, 2 } }, { "ad004", new byte[] { 1, 1 } },
        { "ad005", new byte[] { 1, 1 } }, { "ad006", new byte[] { 0, 0 } }, { "ad007", new byte[] { 1, 1 } }, { "ad011", new byte[] { 0, 0 } },
        { "ad012", new byte[] { 1, 1 } }, { "ad013", new byte[] { 1, 2 } }, { "iap003", new byte[] { 1, 0 } }
    };
    static readonly HashSet<string> installs = new HashSet<string>();
    public static readonly object gate = new object();
    static TcpListener listener;
    public static int Port;

    public static void Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = port;
        TcpListener l = listener;
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient tcp = l.AcceptTcpClient();
                    new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
    }

    static void Serve(TcpClient tcp)
    {
        try
        {
            using (tcp)
            using (NetworkStream stream = tcp.GetStream())
            {
                List<byte> head = new List<byte>();
                while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
                {
                    int b = stream.ReadByte();
                    if (b < 0) return;
                    head.Add((byte)b);
                }
                string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
                foreach (string line in lines)
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        for (int n = int.Parse(line.Substring(15).Trim()); n > 0; n--) stream.ReadByte();
                byte[] body;
                lock (gate) body = Answer(lines[0].Split(' ')[1]);
                string status = body == null ? "404 Not Found" : "200 OK";
                if (body == null) body = new byte[0];
                byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/octet-stream\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(header, 0, header.Length);
                stream.Write(body, 0, body.Length);
            }
        }
        catch (Exception e) { Console.WriteLine("web server: " + e.Message); }
    }

    static byte[] Answer(string target)
    {
        int mark = target.IndexOf('?');
        string path = mark < 0 ? target : target.Substring(0, mark);
        Dictionary<string, string> q = new Dictionary<string, string>();
        if (mark >= 0)
            foreach (string pair in target.Substring(mark + 1).Split('&'))
            {
                int i = pair.IndexOf('=');
                if (i > 0) q[pair.Substring(0, i)] = Uri.UnescapeDataString(pair.Substring(i + 1));
            }
        switch (path)
        {
            case "/AdvertServer/GetAppStatus":
                return new ServerBuffer().Short(0).Byte(APP_STATUS).ToArray();
            case "/AdvertServer/GetAdvertControl":
                List<string> codes = new List<string>(Text(q, "adcodes", false).Split(','));
                codes.RemoveAll(c => !Adverts.ContainsKey(c));
                ServerBuffer ads = new ServerBuffer().Short(0).Byte(codes.Count);
                foreach (string c in codes) ads.LongString(c).Bytes(Adverts[c]);
                return ads.ToArray();
            case "/AdvertServer/GetOfferReward":
                return new ServerBuffer().Short(0).Int(0).ToArray();
            case "/IapStatServer/VerifyAgPay": case "/IapStatServer/VerifyAwsPay": return ReceiptServer.Verify(path);
            case "/IapStatServer/GetVerifyLen":
                return Encoding.ASCII.GetBytes(VERIFY_LENGTH.ToString());
            case "/has_user_action":
                return Encoding.ASCII.GetBytes(installs.Contains(Text(q, "device_id", false)) ? "True" : "False");
            case "/on_user_action":
                installs.Add(Text(q, "raw_udid", false));
                return Encoding.ASCII.GetBytes("OK");
        }
        if (!path.StartsWith("/Sw2/")) return null;
        string name = path.Substring(5);
        string test = Text(q, "test", false);
        ServerBuffer reply = new ServerBuffer();
        string fields;
        if (Signs.TryGetValue(name, out fields) && Hash(string.Concat(Array.ConvertAll(fields.Split(' '), f => Text(q, f)))) != test)
            reply.Int(NOT_VERIFIED);
        else if (!WebAccounts.Answer(name, q, reply) && !WebFriends.Answer(name, q, reply) && !WebVoids.Answer(name, q, reply))
            return null;
        byte[] data = reply.ToArray();
        return new ServerBuffer().Bytes(data).Bytes(Encoding.ASCII.GetBytes(Hash(test + Convert.ToBase64String(data)))).ToArray();
    }

    public static string Hash(string text)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }

    public static string Text(Dictionary<string, string> q, string key)
    {
        return Text(q, key, Base64Fields.Contains(key));
    }

    static string Text(Dictionary<string, string> q, string key, bool base64)
    {
        string v;
        if (!q.TryGetValue(key, out v)) return "";
        if (!base64) return v;
        try { return Encoding.UTF8.GetString(Convert.FromBase64String(v)); }
        catch (FormatException) { return ""; }
    }

    public static int Number(Dictionary<string, string> q, string key)
    {
        int v;
        return int.TryParse(Text(q, key), out v) ? v : 0;
    }
}
