/*
 * Runs a single-point capture mode. While the one point is held and not neutral, its team gains
 * score once per second until it passes 1500. FindMainPoint binds the scene point to this logic.
 * SetPointController and ChangeMainPointController apply capture results to both the fields here
 * and the point, and Update turns the controller and neutral flag into score.
 */
using UnityEngine;

public class KOTHModeLogic : VsModeLogic
{
    /// <summary>
    /// At 5 per tick a team needs 300 seconds of holding to reach the cap.
    /// </summary>
    public static float pointBaseSpeed = 5.0f;          //每一秒得分

    bool isNeutral;
    TeamName mPointController;
    PointScript mMainPoint;
    Timer addScoreTimer;
    bool findSuccess;

    public override void Init()
    {
        addScoreTimer = new Timer(1, true);

        Scores = new float[2];

        isNeutral = true;

        FindMainPoint();
    }

    /// <summary>
    /// Any id other than 0 is ignored, since there is one point.
    /// </summary>
    public override void SetPointController(byte pointID, TeamName teamName, bool isNeutral = false)
    {
        if (pointID == 0)
        {
            mPointController = teamName;
            if (mMainPoint != null)
            {
                // The local flag takes the argument, while the point's own flag is set to false on
                // the next lines. SetController therefore colours the point by team.
                this.isNeutral = isNeutral;

                mMainPoint.mBalance = 0;
                mMainPoint.isNeutral = false;
                mMainPoint.ClearCatchPointMenber();

                mMainPoint.SetController(mPointController);
                // Lets the point send a new capture request.
                mMainPoint.SetTimeRun();
            }
        }
    }

    public override void Update()
    {
        if (isTimeRun && addScoreTimer.Ready())
        {
            addScoreTimer.Do();

            if (!isNeutral)
            {
                Scores[(int)mPointController] += pointBaseSpeed;
                GameApp.GetInstance().GetGameWorld().BattleInfo.TeamScores[(int)mPointController] = GetScore((byte)mPointController);

                // Like the three-point mode, the score reaches exactly 1500 first. The following
                // tick goes to 1505, which is clamped to 1500 and stops the clock.
                if (Scores[(int)mPointController] > 1500f)//如果最大分數改了，這裡也要修改
                {
                    Scores[(int)mPointController] = 1500f;
                    StopTime();
                }
            }
        }
    }

    void FindMainPoint()
    {
        GameObject hillObject = GameObject.Find("__KingOfTheHill");

        // The trigger child is named Cube and the marker child is named Point, under the same root
        // used by the three-point mode.
        Transform pointTransform = (hillObject != null) ? hillObject.transform.FindChild("Cube") : null;
        GameObject pointObject = (pointTransform != null) ? pointTransform.gameObject : null;

        if (mMainPoint != null && findSuccess)
            return;

        if (pointObject != null)
        {
            Debug.Log("has point");
            findSuccess = true;

            mMainPoint = pointObject.GetComponent<PointScript>();
            mMainPoint.enabled = true;
            mMainPoint.SetModeLogic(this);

            (hillObject.transform.FindChild("Point").gameObject).renderer.enabled = true;
            GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.PVP_DOMINATION_POINT, "Point0", mMainPoint.transform);
        }
        else
        {
            Debug.Log("No point");
            findSuccess = false;
        }
    }

    public override void ChangeMainPointController(byte id, TeamName team, bool neutral, float balance)
    {
        if (id == 0)
        {
            // The controller and neutral flag are stored before the point lookup, so scoring
            // follows the received state even if the scene point is not found.
            mPointController = team;
            isNeutral = neutral;
            if (mMainPoint == null)
            {
                FindMainPoint();
            }

            if (mMainPoint != null)
            {
                // Restores partial capture progress received from the network.
                mMainPoint.mBalance = balance;
                mMainPoint.isNeutral = isNeutral;
                mMainPoint.SetController(team);
            }
        }
    }

    public override void SetInfo(float blueScore, float redScore)
    {
        Scores[0] = blueScore;
        Scores[1] = redScore;
        GameApp.GetInstance().GetGameWorld().BattleInfo.TeamScores[0] = GetScore(0);
        GameApp.GetInstance().GetGameWorld().BattleInfo.TeamScores[1] = GetScore(1);
    }

    //結束清空
    public override void ClearAll()
    {
        isNeutral = true;
        mMainPoint.mBalance = 0;
        mMainPoint.isNeutral = true;

        Scores[0] = 0;
        Scores[1] = 0;

        isTimeRun = true;
    }

    public override void Restart()
    {
        // The base call stops scoring and zeroes both scores. Marking the point neutral keeps
        // Update from adding score after the clock is restarted.
        base.Restart();
        isNeutral = true;
    }

    public override void SendBattleInfoToNewPlayer(int newPlayerId)
    {
        // Includes the point's current balance, so a joining player sees a capture that is partly
        // done.
        SendPointInfoRequest request = new SendPointInfoRequest(newPlayerId, isNeutral, mPointController, GetScoreInFloat(0), GetScoreInFloat(1), mMainPoint.mBalance);
        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
    }

    public PointScript GetPoint()
    {
        return mMainPoint;
    }

    public override byte GetPointCountForecast(TeamName team, int pointId, TeamName newTeam)
    {
        // With one point, pointId is irrelevant: the team will hold 1 point if newTeam is that
        // team and 0 otherwise.
        return (team == newTeam? (byte)1 : (byte)0);
    }
}
