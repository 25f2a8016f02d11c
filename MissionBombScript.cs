/*
 * Bomb site that the local player must stand near for a set time to plant a bomb against an enemy
 * base. A check every half second measures the player's distance, grows a stay timer and drives
 * the mission HUD's progress bar, and leaving the radius resets it. Once the stay exceeds Time,
 * the base in BaseScript at the mission's current base number is switched on and handed to the
 * owning MissionBaseDestruction. This site is then shut and removed from radar, and the mission's
 * bomb count and action are advanced. SetMissionBaseDestruction must be called before a stay can
 * complete.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionBombScript : MonoBehaviour
{
    /*
     * 炸彈釋放Prefab丟進去即可
    **********************/
    public int Distance = 2; // this.transform.position 到要檢查的物件(NPC, Player)的距離
    public float Time = 3.0f; // 停留時間

    private bool mStay;
    private float mStayTime;
    private MissionBaseDestruction mMissionBaseDestruction;

    /// <summary>
    /// Indexed by the mission's current base number, so it needs an entry for every base number
    /// that can be reached.
    /// </summary>
    public List<MissionEnemyBaseScript> BaseScript = new List<MissionEnemyBaseScript>();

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
        if (this.mCheckTimer.Ready())
        {
            this.mCheckTimer.Do();

            GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
            if (null != gameWorld)
            {
                if (null != MissionDetailsHUD.m_Instance)
                {
                    Player localPlayer = gameWorld.GetLocalPlayer();
                    if (null != localPlayer && localPlayer.InPlayingState() && null != localPlayer.GetTransform())
                    {
                        // Squared distances avoid a square root; with Distance 2 the player must
                        // be within 2 units, compared as 4 squared units.
                        if ((localPlayer.GetTransform().position - this.gameObject.transform.position).sqrMagnitude < this.Distance * this.Distance)
                        {
                            if (this.mStay)
                            {
                                // Stay time grows by the timer interval on each in-range check,
                                // not by frame time. If that interval is the 0.5 set in Start and
                                // Time is 3, the first check only starts the bar, and the eighth
                                // check brings the stay to 3.5, the first value above 3.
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
                                if (this.BaseScript[mMissionBaseDestruction.GetBaseNumber()]!=null)
                                {
                                    MissionManager.SetMissionGameObjectState(this.BaseScript[mMissionBaseDestruction.GetBaseNumber()].gameObject, true);
                                    this.mMissionBaseDestruction.AddMissionEnemyBasePoint(this.BaseScript[this.mMissionBaseDestruction.GetBaseNumber()].gameObject);
                                    this.mMissionBaseDestruction.mEffectPosition =
                                            this.BaseScript[this.mMissionBaseDestruction.GetBaseNumber()].transform.position;
                                }
                                // close this script
                                MissionManager.SetMissionGameObjectState(this.gameObject, false);

                                // 移除檢查雷達
                                gameWorld.RemoveRadarPointByTransform(this.gameObject.transform);

                                MissionDetailsHUD.m_Instance.SetProgressBarActive(false);

                                this.mMissionBaseDestruction.IncreaseBombNumber();

                                mMissionBaseDestruction.TriggerAction();

                                MissionManager.GetInstance().SetLastRefreshTime();
                            }
                            // Returning here keeps the reset below from clearing a stay that is in
                            // progress.
                            return;
                        }
                    }
                    // Reached when the player is missing, not playing or out of range, so the stay
                    // restarts from zero; nothing is reset while the mission HUD is absent.
                    this.mStay = false;
                    this.mStayTime = 0.0f;
                    if (null != MissionDetailsHUD.m_Instance)
                    {
                        MissionDetailsHUD.m_Instance.SetProgressBarActive(false);
                    }
                }
            }
        }
    }

    public void SetMissionBaseDestruction(MissionBaseDestruction missionBaseDestruction)
    {
        this.mMissionBaseDestruction = missionBaseDestruction;
    }
}
