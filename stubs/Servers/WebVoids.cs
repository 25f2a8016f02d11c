// The stand-in void server's paths (/Sw2/SwVoid*, SwPvpExpIap; the game server's TCP void requests come here too, GameVoids):
// a user's voids and materials. A void request needs the account login's session (else GLOBAL_ACCOUNT_NOT_VERIFIED, which sends
// the client through SwVoidLogin and SwVoidAccountPass).
// Costs, rolls and gifts are those of the game's Void sheets (Resources/Data/DataTable.prefab): level L of a void of type T costs
// L of material (L-1)*100+T+1 (Void_ComposeTable; making one is level 1), an attribute rises 1 to 5 a level (Void_UpgradeAttribute),
// the passive skills are one of type 1 (ids 1-4) and one of type 2 (ids 5-8) (Void_PassiveSkill), the first boss gives materials
// 1 and 2 (Void_Static), and the confirm applies the roll. The chest and experience purchases are answered unpaid (an error),
// as the store stand-in answers.
using System;
using System.Collections.Generic;

public static class WebVoids
{
    const int MAX_LEVEL = 4, TYPES = 6, ATTRIBUTES = 12, SLOT_LIMIT = 10;
    static readonly Random random = new Random();
    static int nextVoid = 1;

    public static bool Answer(string name, Dictionary<string, string> q, ServerBuffer reply)
    {
        if (!name.StartsWith("SwVoid") && name != "SwPvpExpIap") return false;
        WebUser user = WebUser.Find(u => u.Id == WebServer.Number(q, "userId"));
        if (user == null || !user.LoggedIn)
        {
            reply.Int(WebServer.NOT_VERIFIED);
            return true;
        }
        int voidId = WebServer.Number(q, "voidId");
        WebVoid v = user.Voids.Find(x => x.Id == voidId);
        switch (name)
        {
            case "SwVoidAccountPass":
            case "SwVoidCheckServer":
                reply.Int(WebServer.SUCCESS);
                return true;
            case "SwVoidGetData":
                reply.Int(WebServer.SUCCESS).Short(user.Voids.Count);
                foreach (WebVoid x in user.Voids) x.Write(reply);
                reply.Short(user.Materials.Count);
                WriteMaterials(reply, user.Materials);
                reply.Byte(user.SlotLimit);
                return true;
            case "SwVoidCreate":
                int type = WebServer.Number(q, "type");
                if (type < 0 || type >= TYPES || user.Voids.Count >= user.SlotLimit || !user.Pay((short)(type + 1), 1))
                {
                    reply.Int(WebServer.UNKNOWN_ERROR);
                    return true;
                }
                v = new WebVoid { Id = nextVoid++, Type = (byte)type, Skills = new short[] { (short)random.Next(1, 5), (short)random.Next(5, 9) } };
                int first = random.Next(1, ATTRIBUTES + 1), second = random.Next(1, ATTRIBUTES);
                v.AttributeIds = new byte[] { (byte)first, (byte)(second >= first ? second + 1 : second) };
                v.AttributeValues = new short[] { Roll(), Roll() };
                user.Voids.Add(v);
                reply.Int(WebServer.SUCCESS);
                v.Write(reply);
                reply.Byte(user.Materials.Count);
                WriteMaterials(reply, user.Materials);
                return true;
            case "SwVoidUpgrade":
                if (v == null || v.Level >= MAX_LEVEL || !user.Pay((short)(v.Level * 100 + v.Type + 1), (short)(v.Level + 1)))
                {
                    reply.Int(WebServer.UNKNOWN_ERROR);
                    return true;
                }
                user.PendingVoid = v.Id;
                user.PendingAttributes = new short[] { Roll(), Roll() };
                reply.Int(WebServer.SUCCESS).Int(v.Id).Byte(2).Short(user.PendingAttributes[0]).Short(user.PendingAttributes[1]);
                reply.Byte(user.Materials.Count);
                WriteMaterials(reply, user.Materials);
                return true;
            case "SwVoidUpgradeConfirm":
                if (v == null || user.PendingVoid != v.Id)
                {
                    reply.Int(WebServer.UNKNOWN_ERROR);
                    return true;
                }
                v.Level++;
                for (int i = 0; i < 2; i++) v.AttributeValues[i] += user.PendingAttributes[i];
                user.PendingVoid = 0;
                reply.Int(WebServer.SUCCESS);
                v.Write(reply);
                return true;
            case "SwVoidResolve":
                if (v == null)
                {
                    reply.Int(WebServer.UNKNOWN_ERROR);
                    return true;
                }
                user.Voids.Remove(v);
                user.Add((short)(v.Type + 1), v.Level);
                reply.Int(WebServer.SUCCESS).Int(v.Id).Byte(user.Materials.Count);
                WriteMaterials(reply, user.Materials);
                reply.Byte(1).Short(v.Type + 1).Short(v.Level);
                return true;
            case "SwVoidAddSlot":
                int slots = WebServer.Number(q, "slotCount");
                if (slots != user.SlotLimit + 1 || slots > SLOT_LIMIT)
                {
                    reply.Int(WebServer.UNKNOWN_ERROR);
                    return true;
                }
                user.SlotLimit = (byte)slots;
                reply.Int(WebServer.SUCCESS).Byte(slots);
                return true;
            case "SwVoidGetFirstBossStaticMaterials":
                if (!user.GotFirstBossMaterials)
                {
                    user.Add(1, 1);
                    user.Add(2, 1);
                }
                user.GotFirstBossMaterials = true;
                reply.Int(WebServer.SUCCESS);
                return true;
            case "SwVoidGetRandomDrop":
                int rare = Math.Min(Math.Max(WebServer.Number(q, "difficultMode"), 0), 3);
                user.PendingDrops = new short[] { (short)random.Next(1, 8), (short)(rare * 100 + random.Next(1, 8)) };
                reply.Int(WebServer.SUCCESS).Byte(1).Short(random.Next(1, 4)).Short(user.PendingDrops[0]).Byte(1).Short(user.PendingDrops[1]);
                return true;
            case "SwVoidGetReward":
                short[] drops = WebServer.Number(q, "isWin") == 1 && user.PendingDrops != null ? user.PendingDrops : new short[0];
                user.PendingDrops = null;
                reply.Int(WebServer.SUCCESS).Short(drops.Length);
                foreach (short id in drops)
                {
                    user.Add(id, 1);
                    reply.Short(id);
                }
                return true;
        }
        reply.Int(WebServer.UNKNOWN_ERROR);
        return true;
    }

    static short Roll()
    {
        return (short)random.Next(1, 6);
    }

    static void WriteMaterials(ServerBuffer b, SortedDictionary<short, short> materials)
    {
        foreach (KeyValuePair<short, short> m in materials) b.Short(m.Key).Short(m.Value);
    }
}
