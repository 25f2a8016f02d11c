// Stand-in game server's record of one account, kept while the server runs: profile, uploaded save and loadouts, money, daily reward and quest state (its voids and materials are the void server's: WebUser).
using System;

public class GamePlayer
{
    public int UserId;
    public string Name = "";
    public bool Registered;
    public int Exp;
    public byte Prestige;
    public byte[] Save;
    public int SaveNum;
    public byte[] Loadouts = DefaultLoadouts(3);
    public int Cash;
    public int Mithril;
    public int LoginDays;
    public DateTime LastLogin;
    public DateTime RewardDay;
    public DateTime QuestDay;
    public DailyQuest[] Quests;
    public bool QuestFinalReceived;

    public class DailyQuest
    {
        public byte Index, Type, QuestId, IsHeroic, Done, Received;
        public int Value, Got;
        public short RewardPoint;

        public void Write(ServerBuffer b)
        {
            b.Byte(Index).Byte(Type).Byte(QuestId).Byte(0).Byte(0).Int(Value).Int(Got).Byte(Done).Byte(Received).Byte(IsHeroic).Short(RewardPoint);
        }
    }

    // A loadout whose arrays are all empty: the client keeps its own defaults for each part.
    static byte[] DefaultLoadouts(int count)
    {
        ServerBuffer b = new ServerBuffer().Byte(count);
        for (int i = 0; i < count; i++) b.Byte(0).Int(0).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0);
        return b.ToArray();
    }

    // A new day moves the login streak on (a week at most) and deals three fresh quests.
    public void NewDay(DateTime today)
    {
        if (LastLogin.Date != today) LoginDays = LastLogin.Date == today.AddDays(-1) && LoginDays < 7 ? LoginDays + 1 : 1;
        LastLogin = today;
        if (QuestDay == today) return;
        QuestDay = today;
        QuestFinalReceived = false;
        Quests = new DailyQuest[3];
        for (byte i = 0; i < 3; i++)
            Quests[i] = new DailyQuest { Index = i, Type = (byte)(i + 1), QuestId = (byte)(today.DayOfYear % 4 + 1), Value = i == 2 ? 10 : 1, RewardPoint = (short)(i + 1) };
    }
}
