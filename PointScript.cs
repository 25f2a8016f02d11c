/*
 * Simulates one capture point. Every CheckTimeInterval it counts the playing players of each team
 * within range, and each frame it moves mBalance toward 0 or toward PointControlNeedValue at a
 * rate that grows with the number of players. The effect is tinted to show progress. When mBalance
 * reaches the full value, the master client sends one capture request and pauses further requests.
 * The mode logic then applies the result through SetController and SetTimeRun. The local player's
 * entry and exit are reported separately, and each player's presence is tracked for the capture
 * request.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointScript : MonoBehaviour
{
    public enum EPlayerCacthPointState
    {
        NOT_YET_IN = 0,
        HAD_IN = 1,
        NOW_IN = 2,
    }
    public byte Id;
    /// <summary>
    /// Compared with squared distance, so 25 means a radius of 5 world units.
    /// </summary>
    public int SqrDistance = 25;
    /// <summary>
    /// Player counts are refreshed at this interval, but the balance moves every frame using the
    /// last counts.
    /// </summary>
    public float CheckTimeInterval = 0.1f;
    /// <summary>
    /// Progress from 0 to PointControlNeedValue. When a neutral point changes attacker, the value
    /// is negated, so the new attacker must first undo the old attacker's progress.
    /// </summary>
    public float mBalance;
    /// <summary>
    /// Indexed by team value, with Blue at 0 and Red at 1.
    /// </summary>
    byte[] playerCount;
    static float PointControllerBaseSpeed = 1;      //旗子上升的值的數度，普通速度
    public static float PointControlNeedValue = 10;        //旗子改變的值
    TeamName mController;
    public bool isNeutral;
    byte attackNeutralTeam;               //攻打中立的隊伍 0->藍 1->紅 2->中立
    Timer mCheckTimer = new Timer();
    VsModeLogic mModeLogic;
    bool inlocalPlayerIn;
    /// <summary>
    /// Keyed by channel id. It moves from NOT_YET_IN to NOW_IN while a player is in range, and to
    /// HAD_IN after they leave. It is sent with the capture request.
    /// </summary>
    Dictionary<int, EPlayerCacthPointState> catchPointMenber = new Dictionary<int, EPlayerCacthPointState>();
    bool timeRun;//目前能不能計算分數
    /// <summary>
    /// Set when the local player's team is losing its point. It is cleared, with a defence
    /// credited, when the balance decays back to 0.
    /// </summary>
    bool isDanger;
    GameObject mEffect;

    void Awake()
    {
        mBalance = 0;
        playerCount = new byte[2];
        isNeutral = true;
        attackNeutralTeam = 2;
    }

    void Start()
    {
        mCheckTimer.SetTimer(CheckTimeInterval, false);
        catchPointMenber = new Dictionary<int, EPlayerCacthPointState>();
        timeRun = true;

        Object effectObject = Resources.Load(EffectName.CTF_HIGH_TOWER);
        // The effect is spawned at the point's position and starts white, as a neutral point.
        mEffect = Instantiate(effectObject, transform.position, Quaternion.identity) as GameObject;
        ResetEffectColor();
    }

    void Update()
    {
        if (mModeLogic != null && mModeLogic.isTimeRun)
        {
            if (mCheckTimer.Ready())
            {
                mCheckTimer.Do();
                // Counts are rebuilt from zero at each check, so a player who leaves stops
                // counting within one interval.
                playerCount[0] = 0;
                playerCount[1] = 0;

                GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
                if (gameWorld != null)
                {
                    Player localPlayer = gameWorld.GetLocalPlayer();
                    if (localPlayer != null && localPlayer.GetTransform() != null && localPlayer.State != null && localPlayer.InPlayingState())
                    {
                        if ((localPlayer.GetTransform().position - transform.position).sqrMagnitude < SqrDistance)
                        {
                            playerCount[(int)localPlayer.Team]++;
                            MenberCatchPoint(localPlayer.GetChannelID());
                            // The in/out request and the skill hooks are handled for the local
                            // player alone. Remote players get presence tracking but no
                            // notification from this client.
                            CheckLocalPlayerInOut(true);
                        }
						else
						{
							MenberNotCatchPoint(localPlayer.GetChannelID());
	                        CheckLocalPlayerInOut(false);
						}
                    }
                    else if (localPlayer != null)
                    {
                        MenberNotCatchPoint(localPlayer.GetChannelID());
                        CheckLocalPlayerInOut(false);
                    }

                    foreach (RemotePlayer remotePlayer in gameWorld.GetRemotePlayers())
                    {
                        if (remotePlayer != null && remotePlayer.GetTransform() != null && remotePlayer.State != null && remotePlayer.InPlayingState())
                        {
                            if ((remotePlayer.GetTransform().position - transform.position).sqrMagnitude < SqrDistance)
                            {
                                playerCount[(int)remotePlayer.Team]++;
                                MenberCatchPoint(remotePlayer.GetChannelID());
                            }
                            else
                            {
                                MenberNotCatchPoint(remotePlayer.GetChannelID());
                            }
                        }
                        // Players who are missing a transform or not playing are marked as out
                        // even when they were never counted.
                        if (remotePlayer != null && (remotePlayer.GetTransform() == null || remotePlayer.State == null || remotePlayer.InPlayingState() == false))
                        {
                            MenberNotCatchPoint(remotePlayer.GetChannelID());
                        }
                    }
                }
            }
            UpdateBalance();
        }
    }

    private void UpdateBalance()
    {
        // Assumes a local player exists, because Team is read without a null check.
        if (playerCount[(int)GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Team] >= 6)
        {
            GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_6InPoint();
        }

        if (isNeutral)
        {
            if (playerCount[0] == 0)//目前場上沒有藍隊玩家
            {
                // No one is on the neutral point, so progress decays at 0.5 per second.
                if (playerCount[1] == 0)//目前場上沒有紅隊玩家；減少攻打中立時藍隊的百分比
                {
                    BalanceTo(0, PointControllerBaseSpeed * 0.5f);
                }
                else                    //場上只有紅隊玩家；增加攻打中立時藍隊的百分比
                {
                    if (attackNeutralTeam == (byte)TeamName.Blue)
                    {
                        // Red takes over from Blue. For example, Blue's progress of 4 becomes -4,
                        // so one red player, moving at 1 per second, needs 14 seconds to reach 10.
                        mBalance = -mBalance;
                    }
                    //在點裡面為 10
                    BalanceTo(PointControlNeedValue, PointControllerBaseSpeed * (playerCount[1] * 0.5f + 0.5f));
                    attackNeutralTeam = (byte)TeamName.Red;
                    CheckChangeController(TeamName.Red);
                    // A negative or zero balance gives plain white, because Color.Lerp clamps its
                    // factor.
                    SetEffectColor(TeamName.Red, mBalance / 10);
                }
            }
            else if (playerCount[1] == 0)//目前場上有藍隊玩家但沒有紅隊玩家
            {
                if (attackNeutralTeam == (byte)TeamName.Red)
                {
                    mBalance = -mBalance;
                }
                BalanceTo(PointControlNeedValue, PointControllerBaseSpeed * (playerCount[0] * 0.5f + 0.5f));
                attackNeutralTeam = (byte)TeamName.Blue;
                CheckChangeController(TeamName.Blue);
                SetEffectColor(TeamName.Blue, mBalance / 10);
            }
        }
        else
        {
            if (playerCount[1 - (int)mController] == 0)//目前場上沒有敵隊的玩家；減少目前擁有點的隊伍的百分比
            {
                BalanceTo(0, PointControllerBaseSpeed * 0.5f);

                if (isDanger && mBalance == 0 && mController == GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Team)
                {
                    GameApp.GetInstance().GetUserState().Achievement.AddDefenceNum();
                    isDanger = false;
                }
            }
            else if (playerCount[(int)mController] == 0)//目前場上有敵隊的玩家，但是我們自己的玩家沒有；提高敵隊的百分比
            {
                // Attackers move progress toward 10 when no defenders are present. If both teams
                // are present, nothing changes.
                BalanceTo(PointControlNeedValue, PointControllerBaseSpeed * (playerCount[1 - (int)mController] * 0.5f + 0.5f));
                CheckChangeController((TeamName)(1 - (int)mController));

                if (mController == GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Team)
                {
                    isDanger = true;
                }
            }

            //在點裡面為 10

            if ((int)mController == 0)
            {
                // For a blue controller, a balance of 0 shows full blue and 10 shows full red. A
                // red controller uses the opposite mapping below.
                SetEffectColor(1 - (mBalance / 10));
            }
            else
            {
                SetEffectColor((mBalance / 10));
            }
        }
    }

    /// <summary>
    /// Steps mBalance by speed times frame time and clamps it at the target. The clamp lets the
    /// balance equal the target exactly, which the exact comparison in CheckChangeController
    /// depends on.
    /// </summary>
    private void BalanceTo(float targetNumber, float speed)
    {
        speed *= Time.deltaTime;
        if (mBalance > targetNumber)
        {
            mBalance -= speed;
            if (mBalance < targetNumber)
            {
                mBalance = targetNumber;
            }
        }
        else if (mBalance < targetNumber)
        {
            mBalance += speed;
            if (mBalance > targetNumber)
            {
                mBalance = targetNumber;
            }
        }

        // Once progress has fully decayed, the record of who took part is dropped.
        if (targetNumber == 0 && mBalance == 0)
        {
            ClearCatchPointMenber();
        }
    }

    private void CheckChangeController(TeamName attackTeam)
    {
        //只能Master判斷改變旗子顏色的可能性
        if (mBalance.Equals(PointControlNeedValue) && timeRun && Lobby.GetInstance().IsMasterPlayer)
        {
            // The request carries the member list so that the capture can be credited to the
            // players involved.
            ChangePointControllerRequest request = new ChangePointControllerRequest(Id, (byte)attackTeam, catchPointMenber);
            NetworkManager networkManager = GameApp.GetInstance().GetNetworkManager();
            networkManager.SendRequest(request);
            // Blocks repeat requests on later frames until SetTimeRun is called after the
            // controller change is applied.
            timeRun = false;
        }
    }

    public void SetModeLogic(VsModeLogic modeLogic)
    {
        mModeLogic = modeLogic;
    }

    private void MenberCatchPoint(int playerId)
    {
        if (!catchPointMenber.ContainsKey(playerId))
        {
            catchPointMenber.Add(playerId, EPlayerCacthPointState.NOW_IN);
        }
        else
        {
            catchPointMenber[playerId] = EPlayerCacthPointState.NOW_IN;
        }
    }

    private void MenberNotCatchPoint(int playerId)
    {
        if (!catchPointMenber.ContainsKey(playerId))
        {
            catchPointMenber.Add(playerId, EPlayerCacthPointState.NOT_YET_IN);
        }
        else
        {
            // A NOT_YET_IN report never overwrites HAD_IN, so a past visit is kept until the list
            // is cleared.
            if (catchPointMenber[playerId] == EPlayerCacthPointState.NOW_IN)
            {
                catchPointMenber[playerId] = EPlayerCacthPointState.HAD_IN;
            }
        }
    }

    public void ClearCatchPointMenber()
    {
        catchPointMenber.Clear();
    }

    private void CheckLocalPlayerInOut(bool isIn)
    {
        // Edge-triggered, so the request and skill hooks fire once per entry or exit, not on every
        // check.
        if (inlocalPlayerIn != isIn)
        {
            SendPlayerInOutPointRequest request = new SendPlayerInOutPointRequest(isIn, Id);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);

            // Player is in or out point.
            if (isIn)
            {
                GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetSkills().PlayerInPoint();
            }
            else
            {
                GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetSkills().PlayerOutPoint();
            }

            // 目前人物剛好佔領敵人的旗子，扣錢旗幟
            if (isIn && mController != GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Team)
            {
                GameApp.GetInstance().GetGameWorld().GetLocalPlayer().InEnemyPoint = true;
            }
            else
            {
                GameApp.GetInstance().GetGameWorld().GetLocalPlayer().InEnemyPoint = false;
            }

            inlocalPlayerIn = isIn;
        }
    }

    public void SetController(TeamName team)
    {
        // ResetEffectColor reads isNeutral, so callers set isNeutral before this call.
        mController = team;
        ResetEffectColor(team);
    }

    /// <summary>
    /// Returns 2 when no team has started attacking the neutral point.
    /// </summary>
    public byte GetAttackNetualTeam()
    {
        return attackNeutralTeam;
    }

    public TeamName GetController()
    {
        return mController;
    }

    public void SetTimeRun()
    {
        timeRun = true;
    }

    public void SetEffectColor(float blueRate)
    {
        if (mEffect != null)
        {
            // A factor of 0 gives red and 1 gives blue.
            mEffect.transform.FindChild("ctf_hightower_fx").renderer.material.SetColor("_Color",
                Color.Lerp(Color.red, Color.blue, blueRate));
        }
    }

    public void SetEffectColor(TeamName team, float rate)
    {
        if (mEffect != null)
        {
            if ((int)team == 0)
            {
                mEffect.transform.FindChild("ctf_hightower_fx").renderer.material.SetColor("_Color",
                Color.Lerp(Color.white, Color.blue, rate));
            }
            else if (team == TeamName.Red)
            {
                mEffect.transform.FindChild("ctf_hightower_fx").renderer.material.SetColor("_Color",
                Color.Lerp(Color.white, Color.red, rate));
            }
        }
    }

    public void ResetEffectColor()
    {
        if (mEffect != null)
        {
            mEffect.transform.FindChild("ctf_hightower_fx").renderer.material.SetColor("_Color",
            Color.white);
        }
    }

    public void ResetEffectColor(TeamName team)
    {
        if (!isNeutral)
        {
            if (mEffect != null)
            {
                if ((int)team == 0)
                {
                    mEffect.transform.FindChild("ctf_hightower_fx").renderer.material.SetColor("_Color",
                    Color.blue);
                }
                else if (team == TeamName.Red)
                {
                    mEffect.transform.FindChild("ctf_hightower_fx").renderer.material.SetColor("_Color",
                    Color.red);
                }
            }
        }
        else
        {
            if (mEffect != null)
            {
                mEffect.transform.FindChild("ctf_hightower_fx").renderer.material.SetColor("_Color",
                Color.white);;
            }
        }
    }

    /// <summary>
    /// A neutral point with any player on it, including one that both teams contest, counts as
    /// being captured. A held point counts as being captured when any enemy is present.
    /// </summary>
    public bool IsCapturing()
    {
        if (isNeutral)
        {
            if (playerCount[0] > 0 || playerCount[1] > 0)
            {
                return true;
            }
        }
        else if (playerCount[1 - (int)mController] != 0)
        {
            return true;
        }
        return false;
    }

    public TeamName GetCapturingTeam()
    {
        if (IsCapturing())
        {
            if (isNeutral)
            {
                return (TeamName)attackNeutralTeam;
            }
            else
            {
                return (TeamName)(1 - (int)mController);
            }
        }
        // TeamCount stands for no capturing team.
        return TeamName.TeamCount;
    }
}
