/*
 * Runs a three-point capture mode in which each point not marked neutral earns its holding team
 * score once per second until a team passes the cap. Init builds per-point arrays, all neutral,
 * indexed by point id, and FindPoints binds each scene point to this logic and to the id it
 * reports back. Capture results come in through SetPointController or ChangeMainPointController,
 * which update both the arrays here and the matching PointScript. Update then reads those arrays
 * to add score. A joining player gets the whole state from SendBattleInfoToNewPlayer.
 */
using UnityEngine;

public class DominationModeLogic : VsModeLogic
{
    PointScript[] mPoints;

    /// <summary>
    /// Added per held point, so a team holding all three points gains 15 per tick and reaches the
    /// cap in about 267 ticks.
    /// </summary>
    public static float pointBaseSpeed = 5.0f;          //每一秒得分(一個旗的得分)

    public byte PointCount { get; set; }

    /// <summary>
    /// A neutral point earns nothing, whatever its entry in mPointControllers says.
    /// </summary>
    bool[] isNeutrals;
    /// <summary>
    /// Entries start as Blue, but they have no effect while the matching isNeutrals entry is true.
    /// </summary>
    TeamName[] mPointControllers;
    Timer addScoreTimer;
    /// <summary>
    /// Together with a bound first point, this stops FindPoints from searching the scene again.
    /// </summary>
    bool findSuccess;

    public override void Init()
    {
        // Fires once per second and drives the score tick in Update.
        addScoreTimer = new Timer(1, true);

        PointCount = 3;

        Scores = new float[2];

        isNeutrals = new bool[PointCount];
        for (int i = 0; i < PointCount; i++)
        {
            isNeutrals[i] = true;
        }

        mPointControllers = new TeamName[PointCount];
        for (int i = 0; i < PointCount; i++)
        {
            mPointControllers[i] = TeamName.Blue;
        }

        mPoints = new PointScript[PointCount];

        FindPoints();
    }

    /// <summary>
    /// Ids outside 0..PointCount-1 are ignored. The controller is recorded even when the scene
    /// point is missing, but the neutral flag and point reset are applied only when it exists.
    /// </summary>
    public override void SetPointController(byte pointID, TeamName teamName, bool isNeutral = false)
    {
        if (pointID >= 0 && pointID < PointCount)
        {
            mPointControllers[pointID] = teamName;
            if (mPoints[pointID] != null)
            {
                // Set before SetController, because the point picks its effect colour from
                // isNeutral.
                isNeutrals[pointID] = isNeutral;

                mPoints[pointID].mBalance = 0;
                mPoints[pointID].isNeutral = isNeutral;
                // Resets capture progress and the member list so that the next capture starts from
                // zero.
                mPoints[pointID].ClearCatchPointMenber();

                mPoints[pointID].SetController(teamName);
                // Re-arms the point so that it may send another capture request.
                mPoints[pointID].SetTimeRun();
            }
        }
    }

    public override void Update()
    {
        // isTimeRun goes false through StopTime once a team hits the cap, which ends scoring for
        // both teams.
        if (isTimeRun && addScoreTimer.Ready())
        {
            addScoreTimer.Do();

            for (int i = 0; i < PointCount; i++)
            {
                if (!isNeutrals[i])
                {
                    // The team enum value is used as the score index, with Blue at 0 and Red at 1,
                    // matching SetInfo.
                    Scores[(int)mPointControllers[i]] += pointBaseSpeed;
                    GameApp.GetInstance().GetGameWorld().BattleInfo.TeamScores[(int)mPointControllers[i]] = GetScore((byte)mPointControllers[i]);

                    // With steps of 5 the score first lands on exactly 4000, which does not pass
                    // the test. The next tick reaches 4005, which is clamped back to 4000 and
                    // stops the clock.
                    if (Scores[(int)mPointControllers[i]] > 4000f)
                    {
                        Scores[(int)mPointControllers[i]] = 4000f;
                        StopTime();
                    }
                }
            }
        }
    }

    //結束清空
    public override void ClearAll()
    {
        for (int i = 0; i < PointCount; i++)
        {
            isNeutrals[i] = true;
        }

        mPointControllers = new TeamName[PointCount];
        for (int i = 0; i < PointCount; i++)
        {
            mPointControllers[i] = TeamName.Blue;
        }

        for (int i = 0; i < PointCount; i++)
        {
            if (mPoints[i] != null)
            {
                mPoints[i].mBalance = 0;
                mPoints[i].isNeutral = true;
            }
        }    

        Scores[0] = 0;
        Scores[1] = 0;

        // Scoring resumes at once with both scores at zero and every point neutral.
        isTimeRun = true;
    }

    public void FindPoints()
    {
        // Points are children of this object, named Cube1..Cube3 for the trigger and
        // Point1..Point3 for the marker, with numbers one higher than the zero-based ids.
        GameObject hillObject = GameObject.Find("__KingOfTheHill");

        if (mPoints[0] != null && findSuccess)
            return;

        for (int i = 0; i < PointCount; ++i)
        {
            Transform pointTransform = (hillObject != null) ? hillObject.transform.FindChild("Cube" + (i + 1).ToString()) : null;
            GameObject pointObject = (pointTransform != null) ? pointTransform.gameObject : null;

            if (pointObject != null)
            {
                Debug.Log("has point");
                findSuccess = true;

                mPoints[i] = pointObject.GetComponent<PointScript>();
                mPoints[i].enabled = true;
                mPoints[i].SetModeLogic(this);
                // The id lets the point tell this logic which slot its capture requests refer to.
                mPoints[i].Id = (byte)i;

                (hillObject.transform.FindChild("Point" + (i + 1).ToString()).gameObject).renderer.enabled = true;
                // The radar entries are named from zero, so Cube1 appears as Point0.
                GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.PVP_DOMINATION_POINT, "Point" + i, mPoints[i].transform);
            }
            else
            {
                Debug.Log("No Point");
                findSuccess = false;
                break;
            }
        }
    }

    public override void SendBattleInfoToNewPlayer(int newPlayerId)
    {
        // Sends the neutral flags, controllers, unrounded scores and point objects in one request,
        // so the new player sees the same board.
        SendPointInfoRequest request = new SendPointInfoRequest(PointCount, newPlayerId, isNeutrals, mPointControllers, GetScoreInFloat(0), GetScoreInFloat(1), mPoints);
        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
    }

    /// <summary>
    /// Applies a state received over the network, including partial capture progress in balance. It
    /// tries to bind the scene points again when the target point has not been found yet.
    /// </summary>
    public override void ChangeMainPointController(byte id, TeamName team, bool neutral, float balance)
    {
        if (PointCount == 0)
        {
            FindPoints();
        }

        if (id >= 0 && id < PointCount)
        {
            mPointControllers[id] = team;
            isNeutrals[id] = neutral;
            if (mPoints[id] == null)
            {
                FindPoints();
            }

            if (mPoints[id] != null)
            {

                mPoints[id].mBalance = balance;
                mPoints[id].isNeutral = neutral;
                mPoints[id].SetController(team);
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

    /// <summary>
    /// Returns null for an index past the array end.
    /// </summary>
    public PointScript GetPoint(int index)
    {
        if (index < mPoints.Length)
        {
            return mPoints[index];
        }
        return null;
    } 

    /// <summary>
    /// Counts the points that team would hold if pointId went to newTeam. For example, with Blue
    /// holding point 0, Red holding point 1 and point 2 neutral, the call (Blue, 1, Blue) gives 2,
    /// and the call (Blue, 1, Red) gives 1.
    /// </summary>
    public override byte GetPointCountForecast(TeamName team, int pointId, TeamName newTeam)
    {
        byte count = 0;
        for (int id = 0; id < PointCount; id++)
        {
            if (id == pointId)
            {
                if (newTeam == team)
                {
                    count++;
                }
            }
            else if (!isNeutrals[id] && team == mPointControllers[id])
            {
                count++;
            }
        }
        return count;
    }
}
