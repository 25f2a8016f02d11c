/*
 * Power charger for a charge-and-destroy mission: standing within Distance of it for longer than
 * Time makes the local player powerful. It checks every half second, tracking the stay on the
 * mission HUD's progress bar and resetting when the player leaves. On completion it adds a
 * destructible point to the mission, removes the charger's radar marker, shuts itself and runs the
 * mission action. SetMission must be called first.
 */
using UnityEngine;

public class MissionPowerScript : MonoBehaviour
{
    /*
     * 開啟道具的Prefab丟進去即可
    **********************/
    public int Distance = 2; // this.transform.position 到要檢查的物件(NPC, Player)的距離
    public float Time = 3.0f; // 停留時間

    private bool mStay;
    private float mStayTime;
    private MissionChargeDestroy mMission;

    #region public properties

    public int Id { get; set; }

    #endregion

    private Timer mCheckTimer = new Timer();

    // Use this for initialization
    void Start()
    {
        this.mCheckTimer.SetTimer(0.5f, false);

        this.mStay = false;
        this.mStayTime = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Without the mission HUD the script does nothing at all, not even resetting the stay.
        if (null == MissionDetailsHUD.m_Instance)
        {
            return;
        }

        if (this.mCheckTimer.Ready())
        {
            this.mCheckTimer.Do();

            GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
            if (null != gameWorld)
            {
                Player localPlayer = gameWorld.GetLocalPlayer();
                // Unlike the other stay checks, the player's playing state is not tested here.
                if (null != localPlayer && null != localPlayer.GetTransform())
                {
                    if ((localPlayer.GetTransform().position - this.gameObject.transform.position).sqrMagnitude < this.Distance * this.Distance)
                    {
                        if (this.mStay)
                        {
                            this.mStayTime += this.mCheckTimer.GetInterval();
                            MissionDetailsHUD.m_Instance.SetProgressBar(this.mStayTime / this.Time);
                        }
                        else
                        {
                            this.mStay = true;
                            MissionDetailsHUD.m_Instance.SetProgressBarActive(true);
                            MissionDetailsHUD.m_Instance.SetProgressBar(0.0f);
                        }
                        // The stay must strictly exceed Time; with Time 3 and a 0.5 interval, a
                        // stay of 3.0 is not enough and 3.5 completes it.
                        if (this.mStayTime > this.Time)
                        {
                            localPlayer.isPowerful = true;
                            this.mMission.AddMissionDestructiblePoint();
                            gameWorld.RemoveRadarPointByKey(RadarPointKeyName.POWER_CHARGER);
                            MissionDetailsHUD.m_Instance.SetProgressBarActive(false);
                            // close this script

                            MissionManager.SetMissionGameObjectState(this.gameObject, false);

                            // The mission action runs last, after this charger has been switched
                            // off.
                            this.mMission.TriggerAction();
                        }
                        return;
                    }
                }
                // Reached when the player is missing or out of range.
                this.mStay = false;
                this.mStayTime = 0.0f;
                MissionDetailsHUD.m_Instance.SetProgressBarActive(false);
            }
        }
    }

    public void SetMission(MissionChargeDestroy mission)
    {
        this.mMission = mission;
    }
}
