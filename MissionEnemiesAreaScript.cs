/*
 * Marks whether the local player and the defended robot are inside a circle of Distance units
 * around this object. Every half second it finds a DEFENDER robot if none is cached, then writes
 * each one's StayInEnemiesArea flag from a squared-distance test.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionEnemiesAreaScript : MonoBehaviour
{
    /*
     * 防守區域的保護、破壞目標、NPC、Enemy都要掛這個，請放在最容易理解的地方。
     * 改了Enemy拿進入區域的流程這邊不用掛了
    **********************/
    private Robot NPC; // 要被保護的NPC
    public int Distance = 10;

    private Timer mCheckTimer = new Timer();

    // Use this for initialization
    void Start()
    {
        this.mCheckTimer.SetTimer(0.5f, false);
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

                // The search runs only until a defender is cached; the loop has no break, so the
                // last DEFENDER in the list is the one chosen.
                if (null == this.NPC)
                {
                    List<Robot> mRobotList = gameWorld.GetRobotList();
                    foreach (Robot mRobot in mRobotList)
                    {
                        if (mRobot.GetRobotType() == ERobotType.DEFENDER)
                        {
                            this.NPC = mRobot;
                        }
                    }
                }

                if (null != this.NPC && (null != this.NPC.GetTransform()))
                {
                    // With Distance 10 the threshold is 100 squared units, so a robot 9 units away
                    // counts as inside and one 11 units away does not.
                    this.NPC.StayInEnemiesArea = ((this.NPC.GetTransform().position - this.gameObject.transform.position).sqrMagnitude < this.Distance * this.Distance) ? true : false;
                }

                Player localPlayer = gameWorld.GetLocalPlayer();
                if (null != localPlayer && (null != localPlayer.GetTransform()))
                {
                    localPlayer.StayInEnemiesArea = ((localPlayer.GetTransform().position - this.gameObject.transform.position).sqrMagnitude < this.Distance * this.Distance) ? true : false;
                }
            }
        }
    }
}
