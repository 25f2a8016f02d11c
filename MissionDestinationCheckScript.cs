/*
 * One waypoint of a go-to-destination mission, chained to the next one through Next. On a check
 * every 0.1 s it tests whether the local player is within Distance, accumulates a stay time shown
 * on the mission HUD's progress bar, and resets when the player leaves. When the stay exceeds Time
 * it marks itself arrived and tells its MissionDestination to count the arrival and run its
 * action. It then activates Next, moves the radar marker and the current-point reference to it,
 * and shuts itself. SetMissionDestination must be called on each point before it can complete.
 */
using UnityEngine;

public class MissionDestinationCheckScript : MonoBehaviour
{
    /*
     * 前往目的地的Prefab丟進去即可
    **********************/
    public GameObject Next;
    public bool NeedShowProcessBar;

    private bool mArrived;
    private bool mStay;
    private float mStayTime;
    private MissionDestination mMissionDestination;
    public int Distance = 5;
    public float Time = 1f;


    private Timer mCheckTimer = new Timer();

    #region public properties

    /// <summary>
    /// Once true it stays true, and Update stops checking entirely.
    /// </summary>
    public bool Arrived
    {
        get
        {
            return this.mArrived;
        }
    }
    public int Id { get; set; }

    #endregion

    // Use this for initialization
    void Start()
    {
        this.mCheckTimer.SetTimer(0.1f, false);

        this.mArrived = false;
        this.mStay = false;
        this.mStayTime = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Arrived points do no further checks, so a point completes at most once.
        if (!this.mArrived && this.mCheckTimer.Ready())
        {
            this.mCheckTimer.Do();

            GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
            if (null != gameWorld)
            {
                Player localPlayer = gameWorld.GetLocalPlayer();
                if (null != localPlayer && localPlayer.InPlayingState() && null != localPlayer.GetTransform())
                {
                    if ((localPlayer.GetTransform().position - this.gameObject.transform.position).sqrMagnitude < this.Distance * this.Distance)
                    {
                        if (this.mStay)
                        {
                            // Each in-range check adds the timer interval, and the stay must
                            // strictly exceed Time, so reaching exactly Time is not enough.
                            this.mStayTime += this.mCheckTimer.GetInterval();
                            MissionDetailsHUD.m_Instance.SetProgressBar(this.mStayTime / this.Time);
                        }
                        else
                        {
                            this.mStay = true;
                            MissionDetailsHUD.m_Instance.SetProgressBarActive(true);
                            MissionDetailsHUD.m_Instance.SetProgressBar(0.0f);
                        }

                        if (this.mStayTime > this.Time)
                        {
                            // 完成這個點
                            this.mArrived = true;
                            this.mMissionDestination.IncreaseArrivedNumber();
                            this.mMissionDestination.TriggerAction();
                            // 更新任務
                            MissionManager.GetInstance().SetLastRefreshTime();

                            // 將下個點打開            
                            if (null != this.Next)
                            {
                                MissionManager.SetMissionGameObjectState(this.Next, true);
                                this.Next.SetActive(true);
                                MissionDestinationCheckScript nextPointScript = this.Next.GetComponent<MissionDestinationCheckScript>();
                                if (null != nextPointScript)
                                {
                                    this.mMissionDestination.AddRadarPoint(nextPointScript);
                                    this.mMissionDestination.mCurrentPointScript = nextPointScript;
                                }
                                this.mMissionDestination.RemoveRadarPoint(this);
                            }
                            // 關閉現在的點
                            MissionManager.SetMissionGameObjectState(this.gameObject, false);

                            if (null != MissionDetailsHUD.m_Instance)
                            {
                                MissionDetailsHUD.m_Instance.SetProgressBarActive(false);
                            }
                        }
                        // Skips the reset below so an ongoing or just-finished stay is not cleared
                        // in the same check.
                        return;
                    }
                }
                // Reached when the player is missing, not playing or out of range.
                this.mStay = false;
                this.mStayTime = 0.0f;
                if (null != MissionDetailsHUD.m_Instance)
                {
                    MissionDetailsHUD.m_Instance.SetProgressBarActive(false);
                }
            }
        }
    }

    public void SetMissionDestination(MissionDestination missionDestination)
    {
        this.mMissionDestination = missionDestination;
    }
}
