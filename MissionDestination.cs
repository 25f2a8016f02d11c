/*
 * Runs a route mission in which the player must reach a configured sequence of destination points.
 * LoadConfig reads the ordered list of point ids. LevelStart hides every tagged destination,
 * activates only the first configured point, and chains each point to the next through its Next
 * field. CheckIfComplete succeeds once the last point reports Arrived, and ReFreshMissionTarget
 * re-marks the current point on the radar and the mission HUD. On one rookie stage an instruction
 * marker travels with the player and is aimed at the current point.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionDestination : Mission
{
    /// <summary>
    /// Final point of the route; completion depends only on its Arrived flag.
    /// </summary>
    MissionDestinationCheckScript mLastPointScript;
    /// <summary>
    /// Public field read by CheckIfComplete and ReFreshMissionTarget, which act on whatever point
    /// it holds when called.
    /// </summary>
    public MissionDestinationCheckScript mCurrentPointScript;
    List<byte> mIdList;
    List<MissionDestinationCheckScript> mScriptList;
    int mTotalNumber;
    int mArrivedNumber;
    GameObject instructObject;
    public MissionDestination()
    {

    }

    public override void LoadConfig(int i)
    {
        base.LoadConfig(i);
        GameDataTable tb = GetDataTable();
        mIdList = new List<byte>();
        for (int row = 0; row < tb.Count; ++row)
        {
            int rowId = tb.GetInt(row, 0);
            if (rowId == ID)
            {
                // Column 1 holds the id count, followed by the ids from column 2 on. Their order
                // is the route order, and a repeated id keeps only its first position.
                int idCount = tb.GetInt(row, 1);
                for (int k = 0; k < idCount; ++k)
                {
                    byte id = (byte)tb.GetInt(row, 2 + k);
                    if (!mIdList.Contains(id))
                    {
                        mIdList.Add(id);
                    }
                }
                break;
            }
        }
    }

    public override void LevelStart()
    {
        base.LevelStart();
        mProcess = EMissionProcess.NORMAL;
        mTotalNumber = 0;
        mArrivedNumber = 0;

        // Scene points are indexed by the number after the name prefix; when numbers repeat, the
        // first object found is kept and the rest are logged.
        Dictionary<byte, GameObject> pointsById = new Dictionary<byte, GameObject>();
        GameObject[] missionPointList = GameObject.FindGameObjectsWithTag(TagName.MISSION_DESTINATION);
        GameObject lastPointGameObject = null;
        mScriptList = new List<MissionDestinationCheckScript>();
        foreach (GameObject go in missionPointList)
        {
            int id = 0;
            string goName = go.name.Replace(MissionNamePrefix.DESTINATION, string.Empty);
            if (int.TryParse(goName, out id))
            {
                // Every point starts hidden; only the first route point is shown below.
                MissionManager.SetMissionGameObjectState(go, false);
                if (!pointsById.ContainsKey((byte)id))
                {
                    pointsById.Add((byte)id, go);
                }
                else
                {
                    Debug.LogError("Duplicated Destination ID = " + id);
                }
            }
            else
            {
                Debug.LogError("Failed to parse id. p = " + goName);
            }
        }

        for (int i = 0; i < mIdList.Count; ++i)
        {
            byte id = mIdList[i];
            if (pointsById.ContainsKey(id))
            {
                MissionDestinationCheckScript pointScript = pointsById[id].GetComponent<MissionDestinationCheckScript>();
                // Ids are renumbered 0, 1, 2 in route order, skipping configured ids with no scene
                // object, so mTotalNumber counts only the points actually found.
                pointScript.Id = mTotalNumber;
                pointScript.SetMissionDestination(this);

                mTotalNumber++;

                // The first point found is shown, marked on the radar and made current; each later
                // point becomes the Next of the previous point found.
                if (null == lastPointGameObject)
                {
                    MissionManager.SetMissionGameObjectState(pointsById[id], true);
                    AddRadarPoint(pointScript);
                    mCurrentPointScript = pointScript;
                }
                else
                {
                    MissionDestinationCheckScript lastPointScript = lastPointGameObject.GetComponent<MissionDestinationCheckScript>();
                    if (null != lastPointScript)
                    {
                        lastPointScript.Next = pointsById[id];
                    }
                }

                // mLastPointScript is set only when the last configured id exists in the scene.
                if (i == mIdList.Count - 1)
                {
                    mLastPointScript = pointScript;
                }

                lastPointGameObject = pointsById[mIdList[i]];
            }
            else
            {
                Debug.LogError("Failed to find Destination GameObject ID = " + mIdList[i]);
            }
        }

        // Splits the time limit evenly across the points, e.g. 120 over 4 points gives an interval
        // of 30.
        mMissionRefreshInterval = (float)TimeLimitation / (float)mTotalNumber;

        instructObject = null;
        // The instruction marker is created only for stage index 0, sub-stage 1, on rookie
        // difficulty.
        if (GameApp.GetInstance().GetUserState().GetSelectedStageIndexGeneral() == 0 &&
            GameApp.GetInstance().GetUserState().GetSelectedSubStageIndexGeneral() == 1 &&
            GameApp.GetInstance().GetUserState().GetSelectedDifficultMode() == EDifficultMode.ROOKIE)
        {
            Object effect = Resources.Load(EffectName.MISSION_INSTRUCTION);

            LocalPlayer lPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            // Spawned 2.5 units above the player and parented to them so it moves along; it stays
            // hidden until the first ReFreshMissionTarget.
            instructObject = GameObject.Instantiate(effect, lPlayer.GetPosition() + Vector3.up * 2.5f, Quaternion.identity) as GameObject;
            instructObject.transform.parent = lPlayer.GetTransform();
            lPlayer.InstructionObject = instructObject.transform;
            lPlayer.InstructionTarget = mCurrentPointScript.transform;

            instructObject.SetActive(false);
        }
    }

    public override EMissionProcess CheckIfComplete()
    {
        if (EMissionProcess.NORMAL == mProcess)
        {
            if (null != mLastPointScript &&
                mLastPointScript.Arrived)
            {
                mProcess = EMissionProcess.SUCCESS;

                if (null != instructObject)
                {
                    Object.Destroy(instructObject);
                }
            }
            else
            {
                // While the route is unfinished, each check re-aims the marker at
                // mCurrentPointScript, which may have changed since the last call.
                if (null != instructObject)
                {
                    GameApp.GetInstance().GetGameWorld().GetLocalPlayer().InstructionTarget = mCurrentPointScript.transform;
                }
            }
        }

        return mProcess;
    }

    public override float GetProgressPercentage()
    {
        // Fraction of points reached, e.g. 2 of 5 gives 0.4.
        return (float)mArrivedNumber / mTotalNumber;
    }

    public override string GetProgressText()
    {
        return SummaryText + " [e4ce00](" + mArrivedNumber + " / " + mTotalNumber + ")[-]";
    }

    public void IncreaseArrivedNumber()
    {
        mArrivedNumber += 1;
    }

    public void AddRadarPoint(MissionDestinationCheckScript missionDestinationCheckScript)
    {
        // The key "Destination" + Id matches the one ReFreshMissionTarget uses for the target
        // effect.
        GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_DESTINATION, "Destination" + missionDestinationCheckScript.Id, missionDestinationCheckScript.gameObject.transform, true);
    }

    public void RemoveRadarPoint(MissionDestinationCheckScript missionDestinationCheckScript)
    {
        GameApp.GetInstance().GetGameWorld().RemoveRadarPointByTransform(missionDestinationCheckScript.transform);

    }

    public override void ReFreshMissionTarget()
    {
        base.ReFreshMissionTarget();
        // The UI refresh is skipped when either the radar or the mission details HUD instance is
        // absent.
        if (UIRadar.mInstance != null && MissionDetailsHUD.m_Instance != null)
        {
            UIRadar.mInstance.RefreshTargetEffect("Destination" + mCurrentPointScript.Id, mCurrentPointScript.gameObject.transform.position);
            MissionDetailsHUD.m_Instance.RefreshMission();
        }

        if (null != instructObject)
        {
            instructObject.SetActive(true);
        }
    }
}
