/*
 * Movement state that follows the target position. Start stamps MoveStateStartTime and forces a
 * nav re-path, Update steers input toward the target, and End stops navigation.
 */
using System;

public class RobotCatchState : GameUnitState
{

    public override void Start(GameUnit gameUnit)
    {
        Robot svrobot = (Robot)gameUnit;
        svrobot.MoveStateStartTime = UnityEngine.Time.time;

        svrobot.UpdateNavMeshInCatching(true);
    }
    public override void Update(GameUnit gameUnit)
    {
        Robot svrobot = (Robot)gameUnit;
        // A zero offset normalizes to a zero vector, so input stops when the robot is already on
        // the target.
        svrobot.inputController.inputInfo.moveDirection = UnityEngine.Vector3.Normalize(svrobot.GetTargetPosition()
                                                     - svrobot.GetPosition());
    }
    public override void End(GameUnit gameUnit)
    {
        gameUnit.StopNavMesh();
    }
}
