/*
 * Route data for a moving enemy or NPC: parallel lists of path points, speeds and wait times, all
 * read at currentIndex.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionEnemyRouteScript : MonoBehaviour
{
    /*
     * 敵人(Enemy或NPC)要走的移動路線都要揉進這個Script，敵人會依照這個script走
     * 改寫了Enemy拿路線的流程所以只要揉Route PathPoints、SpeedValues、WaitTime三個陣列就好
    **********************/
    public List<GameObject> PathPoints = new List<GameObject>(); // 輸入敵人的位置
    public List<float> SpeedValues = new List<float>();
    public List<float> WaitTime = new List<float>();
    public int currentIndex;

    public Vector3 GetNextPointPosition()
    {
        return this.PathPoints[currentIndex].transform.position;
    }

    public float GetWaitTime()
    {
        return this.WaitTime[this.currentIndex];
    }

    public float GetSpeed()
    {
        return this.SpeedValues[this.currentIndex];
    }

    /// <summary>
    /// The getters index all three lists at currentIndex without bounds checks, so they only work
    /// while this is false; with three points, index 3 is the end. Nothing shown here advances
    /// currentIndex.
    /// </summary>
    public bool isTheLastPoint()
    {
        return this.currentIndex >= this.PathPoints.Count;
    }
}
