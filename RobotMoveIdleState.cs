/*
 * Makes a robot pause between moves: Start stores the time and a random stop length within
 * ROBOT_STOP_TIME, and Update zeroes the move direction.
 */
using UnityEngine;

public class RobotMoveIdleState : GameUnitState
{

	public override void Start (GameUnit gameUnit) 
	{
        Robot robot = (Robot)gameUnit;

        robot.MoveStateStartTime = Time.time;
        robot.MoveIdleDuration = Random.Range(Robot.ROBOT_STOP_TIME.x, Robot.ROBOT_STOP_TIME.y);
	}
	
	public override void Update (GameUnit gameUnit)
	{
        Robot robot = (Robot)gameUnit;

        robot.inputController.inputInfo.moveDirection = Vector3.zero;
	}
	
	public override void End (GameUnit gameUnit)
	{
		
	}
}
