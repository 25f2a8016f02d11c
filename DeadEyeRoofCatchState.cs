/*
 * Chases the target on the roof at ROOF_RUN_SPEED with the looping run animation. Start begins
 * catching and opens the dash with true, Update keeps calling the dash with false, and End stops
 * the agent.
 */
using UnityEngine;
public class DeadEyeRoofCatchState : EnemyState
{

    public override void Start(Enemy enemy)
    {
        enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_RUN, WrapMode.Loop);
        enemy.StartCatching();
        enemy.UpdateNavMeshInDash(true, DeadEyeParameter.ROOF_RUN_SPEED);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        enemy.UpdateNavMeshInDash(false, DeadEyeParameter.ROOF_RUN_SPEED);

        // In co-op multiplayer only the master enemy rebroadcasts its condition state, at most
        // once per update interval.
        if (enemy.IsMasterPlayer && GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
        {
            if (enemy.GetUpdatePosTimeDuration() > enemy.GetUpdatePosInterval())
            {
                enemy.SetUpdatePosTimeNow();
                enemy.SendStateChangeRequest(enemy.mConditionState);
            }
        }
    }
    public override void End(Enemy enemy)
    {
        enemy.StopNavMesh();
    }

}
