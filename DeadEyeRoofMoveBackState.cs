/*
 * Retreats the boss from its target on the roof with the looping run animation and lets it turn.
 * In co-op the master periodically rebroadcasts its state. End stops the agent and plays the
 * roof-down sound.
 */
using UnityEngine;
public class DeadEyeRoofMoveBackState : EnemyState
{

    public override void Start(Enemy enemy)
    {
        enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_RUN, WrapMode.Loop);
        // This points from the target to the boss and is not normalized, so the retreat grows with
        // the gap: a 4-unit gap with ROOF_RUN_BACK_TIME 1.5 gives 4 × 2.25 = 9 units.
        Vector3 directionToTarget = enemy.GetPosition() - enemy.GetTargetPosition();
        directionToTarget.y = 0;
        Vector3 dodgePosition = enemy.GetPosition() + directionToTarget * DeadEyeParameter.ROOF_RUN_BACK_TIME * DeadEyeParameter.ROOF_RUN_BACK_TIME;

        enemy.MoveToward(dodgePosition, DeadEyeParameter.ROOF_RUN_BACK_TIME);
        enemy.SetCanTurn(true);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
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
        enemy.PlaySound(AudioName.DEADEYE_ROOF_DOWN);
    }
}
