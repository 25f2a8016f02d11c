/*
 * Remembers when one enemy id was last hit, so that repeated hits on it can be throttled.
 */
using UnityEngine;

public class PenerateHitInfo
{
    public int enemyID;
    public float lastHitTime;

    public PenerateHitInfo(int id, float time)
    {
        enemyID = id;
        lastHitTime = time;
    }

    /// <summary>
    /// Returns true and restarts the timer only after more than 0.3 s; for example, last hit at
    /// 1.0, asking at 1.2 gives false and at 1.35 gives true.
    /// </summary>
    public bool CouldHit()
    {
        if (Time.time - lastHitTime > 0.3f)
        {
            lastHitTime = Time.time;
            return true;
        }
        else
        {
            return false;
        }
    }
}
