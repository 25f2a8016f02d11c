// The web servers' stand-in state of one player: the account, the login session, the voids and materials, and the friends.
using System;
using System.Collections.Generic;

public class WebUser
{
    public static readonly List<WebUser> All = new List<WebUser>();
    static int nextId = 10001;

    public int Id;
    public string Email = "", Name = "", Password = "", Udid = "";
    public bool Registered, LoggedIn, FirstIap, GotFirstBossMaterials;
    public DateTime LastLogin = DateTime.Now;
    public byte SlotLimit = 3;
    public readonly List<WebVoid> Voids = new List<WebVoid>();
    public readonly SortedDictionary<short, short> Materials = new SortedDictionary<short, short>();
    public readonly List<int> Friends = new List<int>(), Requests = new List<int>();
    public int PendingVoid;
    public short[] PendingAttributes, PendingDrops;

    public static WebUser Create(string udid)
    {
        WebUser u = new WebUser { Id = nextId++, Udid = udid };
        for (short id = 1; id <= 7; id++)
        {
            u.Materials[id] = 5;
            u.Materials[(short)(100 + id)] = 3;
        }
        All.Add(u);
        return u;
    }

    public static WebUser Find(Predicate<WebUser> match)
    {
        return All.Find(match);
    }

    public string DisplayName
    {
        get { return Name.Length > 0 ? Name : "Guest" + Id; }
    }

    public bool Pay(short material, short number)
    {
        short have;
        if (!Materials.TryGetValue(material, out have) || have < number) return false;
        Materials[material] = (short)(have - number);
        return true;
    }

    public void Add(short material, short number)
    {
        short have;
        Materials.TryGetValue(material, out have);
        Materials[material] = (short)(have + number);
    }
}
