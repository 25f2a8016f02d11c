// Stand-in game server's answers to the void requests sent over TCP: the void server's own answers (WebVoids), for the account the
// player logged in with, from the fields the TCP request carries in place of the web request's query. A reward after a co-op game
// is answered as a reward.
using System.Collections.Generic;

public static class GameVoids
{
    const short CREATE = 60, ADD_SLOT = 62, REWARD_AFTER_GAME = 65, RESOLVE = 66, UPGRADE = 67, UPGRADE_CONFIRM = 68, RANDOM_DROP = 164, REWARD = 165;
    static readonly Dictionary<short, string> Names = new Dictionary<short, string>
    {
        { CREATE, "SwVoidCreate" }, { 61, "SwVoidGetData" }, { ADD_SLOT, "SwVoidAddSlot" }, { 63, "SwVoidCheckServer" }, { 64, "SwVoidIapChest" },
        { REWARD_AFTER_GAME, "SwVoidGetReward" }, { RESOLVE, "SwVoidResolve" }, { UPGRADE, "SwVoidUpgrade" }, { UPGRADE_CONFIRM, "SwVoidUpgradeConfirm" },
        { 69, "SwVoidGetFirstBossStaticMaterials" }, { RANDOM_DROP, "SwVoidGetRandomDrop" }, { REWARD, "SwVoidGetReward" }
    };

    public static bool Handle(GameClient c, GamePlayer p, short id, ServerBuffer body)
    {
        string name;
        if (!Names.TryGetValue(id, out name)) return false;
        Dictionary<string, string> q = new Dictionary<string, string> { { "userId", p.UserId.ToString() } };
        if (id == CREATE) q["type"] = body.ReadByte().ToString();
        if (id == ADD_SLOT) q["slotCount"] = body.ReadByte().ToString();
        if (id == RESOLVE || id == UPGRADE || id == UPGRADE_CONFIRM || id == RANDOM_DROP || id == REWARD || id == REWARD_AFTER_GAME)
            q["voidId"] = body.ReadInt().ToString();
        if (id == RANDOM_DROP || id == REWARD || id == REWARD_AFTER_GAME)
        {
            q["difficultMode"] = body.ReadByte().ToString();
            q["stageId"] = body.ReadByte().ToString();
            q["subStageId"] = body.ReadByte().ToString();
        }
        if (id == REWARD || id == REWARD_AFTER_GAME)
        {
            q["totalKill"] = body.ReadInt().ToString();
            q["isWin"] = body.ReadBool() ? "1" : "0";
        }
        ServerBuffer reply = new ServerBuffer();
        lock (WebServer.gate) WebVoids.Answer(name, q, reply);
        c.Send(id == REWARD_AFTER_GAME ? REWARD : id, reply);
        return true;
    }
}
