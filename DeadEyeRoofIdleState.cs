/*
 * Waits on the roof for a chosen time. Start picks 0.2 s with chance ROOF_IDLE_TIME_SHORT_CHANCE;
 * otherwise it picks ROOF_IDLE_TIME[0] in the NORMAL mind state or [1] in RAGE1.
 */
using UnityEngine;
public class DeadEyeRoofIdleState : EnemyState
{
    public class MyData : GameUnitStateData
    {
        public float time;
    }


    public override void Start(Enemy enemy)
    {
        DeadEye boss = enemy as DeadEye;
        if (!enemy.StateData.ContainsKey(this))//add
        {
            enemy.StateData.Add(this, new DeadEyeRoofIdleState.MyData());
        }
        DeadEyeRoofIdleState.MyData data = enemy.StateData[this] as DeadEyeRoofIdleState.MyData;

        enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_IDLE, WrapMode.Loop);
        if (Random.value <= DeadEyeParameter.ROOF_IDLE_TIME_SHORT_CHANCE)
            data.time = 0.2f;
        else if (boss.GetMindState() == EnemyBoss.MindState.NORMAL)
            data.time = DeadEyeParameter.ROOF_IDLE_TIME[0];
        else if (boss.GetMindState() == EnemyBoss.MindState.RAGE1)
            data.time = DeadEyeParameter.ROOF_IDLE_TIME[1];
        else
            Debug.LogError("No time for roof idle");
    }

    public override bool IsFinish(GameUnit gameUnit)
    {
        DeadEyeRoofIdleState.MyData data = gameUnit.StateData[this] as DeadEyeRoofIdleState.MyData;
        // Elapsed game time is measured from StateStartTime, so a 0.2 s pick ends on the first
        // check at or past 0.2 s.
        return Time.time - gameUnit.StateStartTime >= data.time;
    }
}
