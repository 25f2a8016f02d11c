// Stand-in game server's room: mode, map, win rule, difficulty, seats, master, a match's scores, its control points' teams and its giant betrayal boss; written in the layout the client's RoomData reads.
using System;
using System.Collections.Generic;

public class GameRoom
{
    public short Id;
    public byte Mode, Map, WinCondition, Diff;
    public short WinValue;
    public GameClient Master;
    public GameClient[] Seats;
    public bool Started;
    public short PickUpSequence;
    public int[] Scores;
    public GameClient Boss;
    public bool BossFighting;
    public int BossRound;
    public Dictionary<int, int> PointTeams = new Dictionary<int, int>();
    public DateTime PointsSince;

    // Versus modes (free-for-all, team, flag, king of the hill, domination, giant betrayal) seat eight, co-op rooms four.
    public GameRoom(short id, byte mode)
    {
        Id = id;
        Mode = mode;
        Seats = new GameClient[Array.IndexOf(new byte[] { 4, 5, 6, 7, 9, 12, 13 }, mode) >= 0 ? 8 : 4];
    }

    public int SeatOf(GameClient c) { return Array.IndexOf(Seats, c); }
    public int FreeSeat() { return Array.IndexOf(Seats, null); }
    public bool Empty { get { return Array.TrueForAll(Seats, s => s == null); } }
    public bool PointMode { get { return Mode == 9 || Mode == 12; } }
    // A kill scores for the killer's team (by seat, alternating) in team modes, for the killer's seat in free-for-all.
    public bool FreeForAll { get { return Mode == 4 || Mode == 7; } }
    public int ScoreSide(GameClient c) { return FreeForAll ? SeatOf(c) : SeatOf(c) % 2; }

    public void Write(ServerBuffer b)
    {
        b.Short(Id).Byte(Mode).Byte(Map).Byte(WinCondition).Short(WinValue).Byte(Diff).Int(Master.Channel).Bool(Started).Byte(Seats.Length);
        foreach (GameClient s in Seats)
        {
            b.Bool(s != null);
            if (s != null) b.Int(s.Channel).String(s.Player.Name).Int(s.Player.Exp).Byte(s.Player.Prestige).Int(s.Player.UserId).Bool(s.Player.Registered);
        }
    }
}
