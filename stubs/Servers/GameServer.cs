// Stand-in for the game server: TCP on 127.0.0.1, the game's framing (short packet id, int body length, body; big-endian).
// It keeps logged-in players, their saves, loadouts, money, daily rewards and quests (counted from a boss check, a survival
// game's battle state and a VS match's statistics), and the rooms, and answers each request from that state (the voids from
// the void server's, GameVoids); inside a room it relays the in-match requests to the other players as the response with
// the same id, keeps the players' health, kills and the match's scores from their hits (telling the room who killed whom), grants the kill streaks those kills
// earn, lets a killed player be reborn after its wait (and tells the others), ends a match when its master says so, passes
// a hit on an enemy to everyone in the room, in king of the hill and domination starts the points' round, hands a point to the
// team that takes it and scores the held points, and in giant betrayal turns a player drawn at random into the boss, once it has
// chosen its skills, until it dies, wins its round, leaves or the match ends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

public static class GameServer
{
    const short TEST = 1, LOGIN = 2, UPLOAD_DATA = 3, PLAYER_NAME = 9, BATTLE_STATE = 10, TIME = 11, ROOM_TIME = 12, UPLOAD_LOADOUT = 14;
    const short CREATE_ROOM = 20, JOIN_ROOM = 21, ROOM_DATA = 22, ROOM_LIST = 23, SEARCH_ROOM = 24, QUICK_JOIN = 25;
    const short QUICK_JOIN_ADVANCED = 26, CHANGE_SEAT = 27, LEAVE_ROOM = 28, START_GAME = 29;
    const short DAILY_LOGIN_REWARD = 40, DAILY_QUEST_FINAL = 41, QUEST_GOLD = 42, QUEST_INFO = 43, DAILY_REWARD_INFO = 44, ANNOUNCEMENT = 45;
    const short SYNC_MITHRIL = 72, SYNC_CASH = 73, SET_MASTER = 80, LOGOUT = 82, SERVER_EXCEPTION = 83, PLAYER_LEAVE_GAME = 196;
    const short PLAYER_BUFF = 116, NEIGHBOR_PLAYER = 126, ITEM_SPAWN = 129, VS_STATISTICS = 130, SW_VOID_SPAWN = 160;
    const short ENEMY_ON_HIT = 103, PLAYER_HIT_PLAYER = 114, KILL_STREAK_GET = 125, VS_GAME_END = 128, PLAYER_ON_HIT = 198, VS_SCORE = 216;
    const short WAIT_VS_REBIRTH = 143, REBIRTH = 144, KILL_STREAK_ACTIVE = 182, VS_CAN_REBIRTH = 203, S_WAIT_VS_REBIRTH = 204;
    const short PLAYER_BOSS_CHOOSE_SKILL = 141, PLAYER_BOSS_CHANGE_TO_PLAYER = 187, PLAYER_BOSS_DEAD = 188, PLAYER_CHANGE_TO_BOSS = 190;
    const short PLAYER_READY_TO_MUTANT = 200;
    const short CHANGE_POINT_CONTROLLER = 132, PLAYER_IN_OUT_POINT = 133, RE_START_GAME = 205;
    const short PLAYER_KILLED = 217;
    // A player's health at the start of each life, as the client's Player starts it; a dead player's wait before its rebirth,
    // in seconds, as long as the client's rebirth timer.
    const int MAX_HP = 1000, REBIRTH_WAIT = 6;
    // The kill streaks of the game's KillStreak sheet (PVPSkill_KillStreak): id, the kills that earn it, and whether they
    // count in one life (combo) or in the whole match (accumulate).
    static readonly (int Id, int Kills, bool Combo)[] KillStreakKills = { (1, 3, true), (2, 5, false) };
    public const int SUCCESS = 0, REFUSED = 1;
    const int ANNOUNCEMENT_ID = 1;
    const byte SURVIVAL = 2, GIANT_BETRAYAL = 13;
    // King of the hill and domination: a held control point earns its team this score each second, as the client's mode logic adds it.
    const int POINT_SCORE = 5;
    // Giant betrayal's boss: the enemy type the chosen player turns into (the slasher, whose skills the Mutant_Skill sheet
    // holds), the skill score it may spend on its skill page, the wait in seconds before it is chosen (at the match's opening
    // and after each round) and the time it must live to win its round (the client's PLAYER_BOSS_TIME_TO_WIN).
    const byte BOSS_TYPE = 9;
    const int BOSS_SKILL_SCORE = 30, BOSS_CHOOSE_WAIT = 10, BOSS_TIME_TO_WIN = 120;
    static readonly Random random = new Random();
    const string RECORD_VERSION = "120";

    // In-match requests relayed as they are; those whose response starts with the sender's channel get it put in front;
    // the targeted ones start with the channel of the one player they are meant for.
    static readonly HashSet<short> Relayed = new HashSet<short> { 100, 101, 102, 107, 108, 109, 110, 111, 113, 115, 122, 123, 138, 140 };
    static readonly HashSet<short> FromSender = new HashSet<short> { 117, 118, 124, 137, 139, 142, 153, 169, 209, 210 };
    static readonly HashSet<short> Targeted = new HashSet<short> { 131, 136, 151 };

    static readonly object gate = new object();
    static TcpListener listener;
    static readonly List<GameClient> clients = new List<GameClient>();
    static readonly Dictionary<int, GamePlayer> players = new Dictionary<int, GamePlayer>();
    static readonly Dictionary<short, GameRoom> rooms = new Dictionary<short, GameRoom>();
    static DateTime started;
    static int nextChannel = 1001;
    static short nextRoom = 1;
    public static int Port;

    public static void Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        started = DateTime.UtcNow;
        TcpListener l = listener;
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient tcp = l.AcceptTcpClient();
                    lock (gate)
                    {
                        if (l == listener) clients.Add(new GameClient(tcp, nextChannel++));
                        else tcp.Close();
                    }
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
    }

    public static void Stop()
    {
        lock (gate)
        {
            if (listener != null) listener.Stop();
            listener = null;
            foreach (GameClient c in clients.ToArray()) c.Tcp.Close();
            clients.Clear();
            players.Clear();
            rooms.Clear();
        }
    }

    public static void Drop(GameClient c)
    {
        lock (gate)
        {
            if (!clients.Remove(c)) return;
            Leave(c);
            c.Tcp.Close();
        }
    }

    public static void Handle(GameClient c, short id, ServerBuffer body)
    {
        lock (gate)
        {
            if (!clients.Contains(c)) return;
            try { Dispatch(c, id, body); }
            catch (Exception e) { c.Send(SERVER_EXCEPTION, new ServerBuffer().LongString("packet " + id).LongString(e.Message)); }
        }
    }

    static void Dispatch(GameClient c, short id, ServerBuffer body)
    {
        if (id == LOGIN) { Login(c, body); return; }
        if (id == TEST) { c.Send(TEST, new ServerBuffer().Bytes(body.ReadBytes(body.Remaining))); return; }
        if (id == TIME)
        {
            byte timeId = body.ReadByte();
            c.Send(TIME, new ServerBuffer().Byte(timeId).Int((int)(DateTime.UtcNow - started).TotalMilliseconds).Long(body.ReadLong()));
            return;
        }
        if (id == ROOM_TIME) { c.Send(ROOM_TIME, new ServerBuffer().Byte(body.ReadByte())); return; }
        GamePlayer p = c.Player;
        if (p == null) return;
        DateTime today = DateTime.Today;
        p.NewDay(today);
        switch (id)
        {
            case UPLOAD_DATA:
                p.Save = body.ReadBytes(body.Remaining - 1);
                p.SaveNum = c.LoginSaveNum;
                c.Send(UPLOAD_DATA, new ServerBuffer().Bool(body.ReadBool()));
                break;
            case PLAYER_NAME: p.Name = body.ReadString(); break;
            case SYNC_MITHRIL: p.Mithril = body.ReadInt(); break;
            case SYNC_CASH: p.Cash = body.ReadInt(); break;
            case UPLOAD_LOADOUT:
                p.Loadouts = body.ReadBytes(body.Remaining);
                c.Send(UPLOAD_LOADOUT, new ServerBuffer().Bytes(p.Loadouts));
                break;
            case CREATE_ROOM:
                Leave(c);
                GameRoom room = new GameRoom(nextRoom++, body.ReadByte()) { Map = body.ReadByte(), WinCondition = body.ReadByte(), WinValue = body.ReadShort(), Diff = body.ReadByte(), Master = c };
                rooms[room.Id] = room;
                room.Seats[0] = c;
                c.Room = room;
                c.Send(CREATE_ROOM, new ServerBuffer().Bool(true).Short(room.Id).Byte(room.Mode).Byte(room.WinCondition).Short(room.WinValue).Byte(room.Diff));
                PushRoom(room);
                break;
            case JOIN_ROOM: Join(c, Find(body.ReadShort())); break;
            case ROOM_DATA:
                GameRoom asked = Find(body.ReadShort());
                c.Send(ROOM_DATA, asked == null ? new ServerBuffer().Bool(false) : RoomData(asked));
                break;
            case ROOM_LIST: SendList(c, r => true); break;
            case SEARCH_ROOM:
                string text = body.ReadString();
                SendList(c, r => r.Id.ToString() == text || r.Master.Player.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
                break;
            case QUICK_JOIN: Join(c, rooms.Values.FirstOrDefault(r => !r.Started && r.FreeSeat() >= 0)); break;
            case QUICK_JOIN_ADVANCED: QuickJoinAdvanced(c, body); break;
            case CHANGE_SEAT:
                byte seat = body.ReadByte();
                bool moved = c.Room != null && seat < c.Room.Seats.Length && c.Room.Seats[seat] == null;
                if (moved)
                {
                    c.Room.Seats[c.Room.SeatOf(c)] = null;
                    c.Room.Seats[seat] = c;
                }
                c.Send(CHANGE_SEAT, new ServerBuffer().Byte(moved ? 1 : 0));
                if (moved) PushRoom(c.Room);
                break;
            case LEAVE_ROOM:
                if (body.ReadByte() == 0) { Leave(c); break; }
                int kicked = body.ReadInt();
                GameClient target = c.Room != null && c.Room.Master == c ? c.Room.Seats.FirstOrDefault(s => s != null && s.Channel == kicked) : null;
                if (target == null) break;
                Leave(target);
                target.Send(LEAVE_ROOM, new ServerBuffer().Byte(1));
                break;
            case START_GAME:
                if (c.Room == null || c.Room.Master != c) break;
                c.Room.Started = true;
                c.Room.Scores = new int[c.Room.Seats.Length];
                foreach (GameClient s in c.Room.Seats) if (s != null) { s.Hp = MAX_HP; s.Kills = s.Combo = s.BossDamage = s.BossScore = 0; s.KillStreaks.Clear(); s.Point = -1; }
                c.Room.Boss = null;
                c.Room.BossFighting = false;
                c.Room.PointTeams.Clear();
                c.Room.PointsSince = DateTime.UtcNow;
                PushRoom(c.Room);
                if (c.Room.Mode == GIANT_BETRAYAL) ChooseBoss(c.Room);
                // A point mode's round starts its points' capture and scoring on every client.
                if (c.Room.PointMode) ToRoom(c.Room, RE_START_GAME, new ServerBuffer());
                break;
            case PLAYER_HIT_PLAYER:
                int hit = body.ReadInt();
                GameClient victim = c.Room == null || !c.Room.Started ? null : c.Room.Seats.FirstOrDefault(s => s != null && s.Channel == hit);
                if (victim == null || victim.Hp <= 0) break;
                int hp = victim.Hp;
                victim.Hp = Math.Max(0, victim.Hp - body.ReadInt());
                ToRoom(c.Room, PLAYER_ON_HIT, new ServerBuffer().Int(victim.Channel).Int(victim.Hp));
                if (c.Room.BossFighting && (c == c.Room.Boss || victim == c.Room.Boss)) c.BossDamage += hp - victim.Hp;
                if (victim.Hp > 0) break;
                if (c.Room.BossFighting && victim == c.Room.Boss) EndBossRound(c.Room, c.Channel, false, false);
                ToRoom(c.Room, PLAYER_KILLED, new ServerBuffer().Int(victim.Channel).Int(c.Channel));
                victim.Combo = 0;
                c.Kills++;
                c.Combo++;
                foreach (var streak in KillStreakKills)
                    if ((streak.Combo ? c.Combo : c.Kills) == streak.Kills)
                    {
                        c.KillStreaks.Add(streak.Id);
                        c.Send(KILL_STREAK_ACTIVE, new ServerBuffer().Int(streak.Id));
                    }
                int side = c.Room.ScoreSide(c);
                if (c.Room.PointMode) break;
                c.Room.Scores[side]++;
                // Free-for-all's score goes out as the top seat's, the one the clients show.
                if (c.Room.FreeForAll) side = Array.IndexOf(c.Room.Scores, c.Room.Scores.Max());
                ToRoom(c.Room, VS_SCORE, new ServerBuffer().Byte(side).Int(c.Room.Scores[side]));
                break;
            case PLAYER_IN_OUT_POINT:
                bool isIn = body.ReadBool();
                byte inOut = body.ReadByte();
                if (isIn) c.Point = inOut;
                else if (c.Point == inOut) c.Point = -1;
                break;
            case CHANGE_POINT_CONTROLLER:
                // The master's capture stands when a player of the attacking team is on the point, by the players' own word, and goes
                // to the room with the master's list of the players who took it; otherwise the master is told the point's state as it was.
                GameRoom held = c.Room;
                if (held == null || !held.Started || held.Master != c || !held.PointMode) break;
                byte point = body.ReadByte(), team = body.ReadByte();
                if (held.Seats.Any(s => s != null && s.Point == point && held.ScoreSide(s) == team))
                {
                    SettlePoints(held);
                    held.PointTeams[point] = team;
                    ToRoom(held, CHANGE_POINT_CONTROLLER, new ServerBuffer().Byte(point).Byte(team).Bool(false).Bytes(body.ReadBytes(body.Remaining)));
                }
                else
                {
                    int owner;
                    bool neutral = !held.PointTeams.TryGetValue(point, out owner);
                    c.Send(CHANGE_POINT_CONTROLLER, new ServerBuffer().Byte(point).Byte(owner).Bool(neutral).Byte(0));
                }
                break;
            case VS_GAME_END:
                if (c.Room == null || c.Room.Master != c || !c.Room.Started) break;
                // The match's end turns a giant betrayal boss back into a player, to end the match as one.
                if (c.Room.Boss != null) ToRoom(c.Room, PLAYER_BOSS_CHANGE_TO_PLAYER, new ServerBuffer().Int(c.Room.Boss.Channel));
                c.Room.Boss = null;
                c.Room.BossFighting = false;
                if (c.Room.PointMode) SettlePoints(c.Room);
                int winner = Array.IndexOf(c.Room.Scores, c.Room.Scores.Max());
                ToRoom(c.Room, VS_GAME_END, new ServerBuffer().Byte(winner).Int(c.Room.Scores[winner]));
                c.Room.Started = false;
                break;
            case WAIT_VS_REBIRTH:
                GameRoom deadIn = c.Room;
                if (deadIn == null || !deadIn.Started || c.Hp > 0) break;
                c.Send(S_WAIT_VS_REBIRTH, new ServerBuffer().Int(REBIRTH_WAIT));
                int life = c.Rebirths;
                Task.Delay(REBIRTH_WAIT * 1000).ContinueWith(t =>
                {
                    lock (gate) if (c.Room == deadIn && deadIn.Started && c.Rebirths == life) c.Send(VS_CAN_REBIRTH, new ServerBuffer());
                });
                break;
            case REBIRTH:
                if (c.Room == null || !c.Room.Started) break;
                c.Hp = MAX_HP;
                c.Rebirths++;
                ToOthers(c, REBIRTH, new ServerBuffer().Int(c.Channel));
                break;
            case PLAYER_BOSS_CHOOSE_SKILL:
                if (c.Room == null || c.Room.Boss != c || c.Room.BossFighting) break;
                c.Room.BossFighting = true;
                c.Send(PLAYER_BOSS_CHOOSE_SKILL, new ServerBuffer().Bytes(body.ReadBytes(body.Remaining)));
                ToRoom(c.Room, PLAYER_CHANGE_TO_BOSS, new ServerBuffer().Int(c.Channel).Byte(BOSS_TYPE).Bool(true));
                GameRoom fought = c.Room;
                int round = ++fought.BossRound;
                Task.Delay(BOSS_TIME_TO_WIN * 1000).ContinueWith(t =>
                {
                    lock (gate) if (fought.Started && fought.BossFighting && fought.BossRound == round) EndBossRound(fought, 0, true, false);
                });
                break;
            case KILL_STREAK_GET:
                ServerBuffer streaks = new ServerBuffer().Byte(c.KillStreaks.Count);
                foreach (int streak in c.KillStreaks) streaks.Int(streak);
                c.Send(KILL_STREAK_GET, streaks);
                break;
            case ENEMY_ON_HIT:
                if (c.Room != null) ToRoom(c.Room, ENEMY_ON_HIT, new ServerBuffer().Int(c.Channel).Bytes(body.ReadBytes(body.Remaining)));
                break;
            case DAILY_LOGIN_REWARD:
                if (p.RewardDay == today) { c.Send(DAILY_LOGIN_REWARD, new ServerBuffer().Int(REFUSED)); break; }
                p.RewardDay = today;
                c.Send(DAILY_LOGIN_REWARD, Reward(new ServerBuffer().Int(SUCCESS).Byte(p.LoginDays).Byte(1).Byte(1), p.LoginDays));
                break;
            case QUEST_GOLD:
                GamePlayer.DailyQuest quest = p.Quests[body.ReadByte()];
                if (quest.Done == 0 || quest.Received == 1) { c.Send(QUEST_GOLD, new ServerBuffer().Int(REFUSED)); break; }
                quest.Received = 1;
                ServerBuffer gold = new ServerBuffer().Int(SUCCESS).Int(quest.RewardPoint * 500);
                quest.Write(gold);
                c.Send(QUEST_GOLD, gold);
                break;
            case DAILY_QUEST_FINAL:
                if (p.QuestFinalReceived || p.Quests.Any(q => q.Received == 0)) { c.Send(DAILY_QUEST_FINAL, new ServerBuffer().Int(REFUSED)); break; }
                p.QuestFinalReceived = true;
                c.Send(DAILY_QUEST_FINAL, new ServerBuffer().Int(SUCCESS).Byte(1).Byte(2).Short(0).Int(5));
                break;
            case QUEST_INFO:
                GamePlayer.DailyQuest boss = p.Quests[body.ReadByte()];
                if (boss.Type == 1 && boss.Done == 0 && boss.QuestId == body.ReadByte() && boss.IsHeroic == body.ReadByte()) Progress(c, boss, boss.Value);
                break;
            case VS_STATISTICS: Progress(c, p.Quests[2], body.ReadShort()); break;
            case BATTLE_STATE:
                if (c.Room != null && c.Room.Started && c.Room.Mode == SURVIVAL) Progress(c, p.Quests[1], 1);
                break;
            case PLAYER_BUFF:
                int buffCount = body.ReadByte();
                int[] channels = Enumerable.Range(0, buffCount).Select(i => body.ReadInt()).ToArray();
                int skill = body.ReadInt();
                foreach (int ch in channels) ToOthers(c, PLAYER_BUFF, new ServerBuffer().Int(ch).Int(skill));
                break;
            case NEIGHBOR_PLAYER:
                int neighbors = body.ReadByte();
                for (int i = 0; i < neighbors; i++) ToOthers(c, NEIGHBOR_PLAYER, new ServerBuffer().Int(c.Channel).Int(body.ReadInt()));
                break;
            case SW_VOID_SPAWN:
                if (c.Room != null) c.Send(SW_VOID_SPAWN, new ServerBuffer().Int(c.Channel).Bytes(body.ReadBytes(body.Remaining)));
                break;
            case ITEM_SPAWN:
                if (c.Room == null) break;
                ServerBuffer spawn = new ServerBuffer().Short(++c.Room.PickUpSequence).Byte(body.ReadByte()).Byte(body.ReadByte());
                ToRoom(c.Room, ITEM_SPAWN, spawn);
                break;
            default:
                if (!GameVoids.Handle(c, p, id, body)) Relay(c, id, body);
                break;
        }
    }

    static void Login(GameClient c, ServerBuffer body)
    {
        int userId = body.ReadInt();
        string name = body.ReadString();
        body.ReadString();
        byte userType = body.ReadByte();
        bool isRegist = body.ReadBool();
        int saveNum = body.ReadInt();
        body.ReadString();
        int lastAnnouncement = body.ReadInt();
        GameClient old = clients.FirstOrDefault(o => o != c && o.Player != null && o.Player.UserId == userId);
        if (old != null)
        {
            old.Send(LOGOUT, new ServerBuffer());
            Leave(old);
            old.Player = null;
        }
        GamePlayer p;
        if (!players.TryGetValue(userId, out p)) players[userId] = p = new GamePlayer { UserId = userId, Name = "Player" + userId };
        if (name.Length > 0) p.Name = name;
        p.Registered |= isRegist;
        p.NewDay(DateTime.Today);
        c.Player = p;
        c.LoginSaveNum = saveNum;
        ServerBuffer reply = new ServerBuffer().Bool(true).Int(c.Channel).Bool(isRegist).Byte(userType).Bool(false).Bool(WebUser.Find(u => u.Id == userId && u.Voids.Count > 0) == null).Bool(true)
            .String(p.Name).Int(p.Exp).Byte(p.Prestige).Byte(p.Loadouts[0]).Byte(3).Byte(0).Bytes(p.Loadouts.Skip(1).ToArray());
        if (userType == 0 || userType == 1)
        {
            bool download = p.Save != null && p.SaveNum > saveNum;
            reply.Int(p.SaveNum).Bool(download).Bool(true);
            if (download) reply.String(RECORD_VERSION).Bytes(p.Save);
        }
        c.Send(LOGIN, reply);
        ServerBuffer info = new ServerBuffer().Byte(p.LoginDays).Byte(p.RewardDay == DateTime.Today ? 1 : 0).Byte(7);
        for (int day = 1; day <= 7; day++) Reward(info, day);
        info.Byte(p.Quests.Length);
        foreach (GamePlayer.DailyQuest q in p.Quests) q.Write(info);
        c.Send(DAILY_REWARD_INFO, info);
        if (lastAnnouncement != ANNOUNCEMENT_ID) c.Send(ANNOUNCEMENT, new ServerBuffer().Int(ANNOUNCEMENT_ID).LongString("Welcome to the stand-in game server."));
    }

    // The login reward of a day of the week's streak: gold growing by the day, mithril on the seventh.
    static ServerBuffer Reward(ServerBuffer b, int day)
    {
        return day < 7 ? b.Byte(1).Short(0).Int(1000 * day) : b.Byte(2).Short(0).Int(10);
    }

    static void Progress(GameClient c, GamePlayer.DailyQuest quest, int value)
    {
        if (quest.Done == 1) return;
        quest.Got = Math.Min(quest.Value, quest.Got + value);
        if (quest.Got >= quest.Value) quest.Done = 1;
        ServerBuffer b = new ServerBuffer();
        quest.Write(b);
        c.Send(QUEST_INFO, b);
    }

    static GameRoom Find(short id)
    {
        GameRoom room;
        return rooms.TryGetValue(id, out room) ? room : null;
    }

    static ServerBuffer RoomData(GameRoom room)
    {
        ServerBuffer b = new ServerBuffer().Bool(true);
        room.Write(b);
        return b;
    }

    static void PushRoom(GameRoom room)
    {
        ToRoom(room, ROOM_DATA, RoomData(room));
    }

    static void SendList(GameClient c, Func<GameRoom, bool> match)
    {
        List<GameRoom> list = rooms.Values.Where(r => !r.Started && match(r)).Take(255).ToList();
        ServerBuffer b = new ServerBuffer().Byte(list.Count);
        foreach (GameRoom r in list) r.Write(b);
        c.Send(ROOM_LIST, b);
    }

    static void Join(GameClient c, GameRoom room)
    {
        if (room == c.Room && room != null) { PushRoom(room); return; }
        if (room == null || room.Started || room.FreeSeat() < 0) { c.Send(ROOM_DATA, new ServerBuffer().Bool(false)); return; }
        Leave(c);
        room.Seats[room.FreeSeat()] = c;
        c.Room = room;
        PushRoom(room);
    }

    static void QuickJoinAdvanced(GameClient c, ServerBuffer body)
    {
        byte onlineMode = body.ReadByte();
        body.ReadBytes(3);
        byte mode = body.ReadByte(), map = body.ReadByte(), winCondition = body.ReadByte();
        short winValue = body.ReadShort();
        body.ReadBytes(4);
        byte randomCondition = body.ReadByte();
        short randomValue = body.ReadShort();
        byte diff = body.ReadByte();
        GameRoom room = rooms.Values.FirstOrDefault(r => !r.Started && r.FreeSeat() >= 0 && r.Mode == mode && r.Diff == diff && (map == 0 || r.Map == map));
        if (room != null) { Join(c, room); return; }
        c.Send(QUICK_JOIN_ADVANCED, new ServerBuffer().Byte(mode).Byte(map).Byte(winCondition).Short(winValue).Byte(onlineMode).Byte(randomCondition).Short(randomValue).Byte(diff));
    }

    // Giant betrayal: after the wait, one of the room's players, drawn at random, turns mutant.
    static void ChooseBoss(GameRoom room)
    {
        Task.Delay(BOSS_CHOOSE_WAIT * 1000).ContinueWith(t =>
        {
            lock (gate)
            {
                if (!room.Started || room.Boss != null || room.Empty) return;
                room.Boss = room.Seats.Where(s => s != null).OrderBy(s => random.Next()).First();
                room.Boss.Send(PLAYER_READY_TO_MUTANT, new ServerBuffer().Int(BOSS_SKILL_SCORE).Byte(BOSS_TYPE));
            }
        });
    }

    // A boss round ends by the boss's death, its win or its leaving: everyone gets the round's damage dealt to or by the boss,
    // most first, as the round's score and the match's total, the boss turns back into a player, and the next boss is chosen.
    static void EndBossRound(GameRoom room, int killer, bool bossWin, bool bossLeft)
    {
        List<GameClient> ranked = room.Seats.Where(s => s != null).OrderByDescending(s => s.BossDamage).ToList();
        ServerBuffer b = new ServerBuffer().Int(killer).Bool(bossWin).Bool(bossLeft).Byte(ranked.Count);
        foreach (GameClient s in ranked)
        {
            s.BossScore += s.BossDamage;
            b.Int(s.Channel).Int(s.BossDamage).Int(s.BossScore).Int(s.BossDamage).Int(s.BossScore);
            s.BossDamage = 0;
        }
        ToRoom(room, PLAYER_BOSS_DEAD, b);
        if (!bossLeft) ToRoom(room, PLAYER_BOSS_CHANGE_TO_PLAYER, new ServerBuffer().Int(room.Boss.Channel));
        room.Boss.Hp = MAX_HP;
        room.Boss = null;
        room.BossFighting = false;
        ChooseBoss(room);
    }

    // The held points' score of the whole seconds since the last count goes to their teams.
    static void SettlePoints(GameRoom room)
    {
        int seconds = (int)(DateTime.UtcNow - room.PointsSince).TotalSeconds;
        room.PointsSince = room.PointsSince.AddSeconds(seconds);
        foreach (int team in room.PointTeams.Values) room.Scores[team] += POINT_SCORE * seconds;
    }

    static void Leave(GameClient c)
    {
        GameRoom room = c.Room;
        if (room == null) return;
        if (room.Started && room.Boss == c)
        {
            if (room.BossFighting) EndBossRound(room, 0, false, true);
            else { room.Boss = null; ChooseBoss(room); }
        }
        room.Seats[room.SeatOf(c)] = null;
        c.Room = null;
        if (room.Empty) { rooms.Remove(room.Id); return; }
        if (room.Started) ToRoom(room, PLAYER_LEAVE_GAME, new ServerBuffer().Int(c.Channel));
        if (room.Master == c)
        {
            room.Master = room.Seats.First(s => s != null);
            ToRoom(room, SET_MASTER, new ServerBuffer().Int(room.Master.Channel));
        }
        PushRoom(room);
    }

    static void ToRoom(GameRoom room, short id, ServerBuffer b)
    {
        foreach (GameClient s in room.Seats) if (s != null) s.Send(id, b);
    }

    static void ToOthers(GameClient c, short id, ServerBuffer b)
    {
        if (c.Room == null) return;
        foreach (GameClient s in c.Room.Seats) if (s != null && s != c) s.Send(id, b);
    }

    static void Relay(GameClient c, short id, ServerBuffer body)
    {
        if (c.Room == null) return;
        if (Targeted.Contains(id))
        {
            int to = body.ReadInt();
            GameClient target = c.Room.Seats.FirstOrDefault(s => s != null && s.Channel == to);
            if (target != null) target.Send(id, new ServerBuffer().Bytes(body.ReadBytes(body.Remaining)));
        }
        else if (FromSender.Contains(id)) ToOthers(c, id, new ServerBuffer().Int(c.Channel).Bytes(body.ReadBytes(body.Remaining)));
        else if (Relayed.Contains(id)) ToOthers(c, id, new ServerBuffer().Bytes(body.ReadBytes(body.Remaining)));
    }
}
