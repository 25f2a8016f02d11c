/*
 * Death state that plays the clamped death animation and sound and halts navigation. For
 * XIAOHUOBAN robots, Update sends EGoneTeleport once the layer-1 StateStartTime is more than
 * ROBOT_DISAPPEAR_AFTER_DEAD seconds old. It does this only while the object is still active, so
 * once the robot is deactivated it never repeats.
 */
using UnityEngine;

public class RobotDeadState : GameUnitState
{

    public RobotDeadState()
    {

    }

    public override void Start(GameUnit gameUnit)
    {
        Debug.Log("Dead");
        var robot = (Robot)gameUnit;
        robot.PlayAnimationAllLayers(AnimationString.Dead01, WrapMode.ClampForever);
        AudioManager.GetInstance().PlaySoundAt(AudioName.PLAYER_DEAD, robot.GetPosition());
        robot.StopNavMesh();
    }

    public override void Update(GameUnit gameUnit)
    {
        Robot svrobot = (Robot)gameUnit;
        if (svrobot.GetRobotType() == ERobotType.XIAOHUOBAN
            && Time.time - svrobot.StateStartTime > Robot.ROBOT_DISAPPEAR_AFTER_DEAD && svrobot.GetObject().activeSelf)
        {
            svrobot.HandleMessage(EConditionMessage.EGoneTeleport);
        }
    }

    public override void End(GameUnit gameUnit)
    {

    }
}
