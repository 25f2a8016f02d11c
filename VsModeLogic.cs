/*
 * Defines the base for versus mode rules. It holds the two team scores, indexed by team value with
 * Blue at 0 and Red at 1, and the isTimeRun flag that gates scoring in each mode's Update and
 * capture in PointScript. Subclasses allocate Scores in Init, so the score methods need Init to
 * have run first.
 */
using UnityEngine;

public abstract class VsModeLogic
{
    protected float[] Scores;
    public bool isTimeRun;//是否再計算分數(或是改旗都在這裡計算)

    public virtual void Init()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void SetPointController(byte pointID, TeamName teamName, bool isNeutral = false)
    {

    }

    public virtual void SetScore(int blueScore, int redScore)
    {
        Scores[0] = blueScore;
        Scores[1] = redScore;
    }

    //結束清空
    public virtual void ClearAll()
    {

    }

    public virtual void Restart()
    {
        // Scoring stays stopped until something sets isTimeRun again, as ClearAll does in the
        // point modes.
        isTimeRun = false;

        Scores[0] = 0;
        Scores[1] = 0;
    }

    public virtual void SendBattleInfoToNewPlayer(int newPlayerId)
    {

    }

    public virtual void ChangeMainPointController(byte id, TeamName team, bool neutral, float balance)
    {

    }

    public virtual void SetInfo(float blueScore, float redScore)
    {

    }

    public int GetScore(byte teamID)
    {
        // Truncates toward zero, so 12.7 becomes 12. GetScoreInFloat keeps the fraction for
        // network sync.
        return (int)Scores[teamID];
    }

    public float GetScoreInFloat(byte teamID)
    {
        return Scores[teamID];
    }

    public void StopTime()
    {
        isTimeRun = false;
    }

    public virtual byte GetPointCountForecast(TeamName team, int pointId, TeamName newTeam)
    {
        return 0;
    }
}
