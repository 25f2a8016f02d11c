/*
 * Handles a knocked-out robot. It waits until the leader hits a target more than a second after
 * entry, then waits ROBOT_BACK_DURATION more. After that it resets the robot, refills HP if it had
 * died, places it beside the leader and restores its move-idle and idle states. Per-unit progress
 * lives in MyData, which is kept in StateData under this state object.
 */
using UnityEngine;

public class RobotInvalidState : GameUnitState
{
    /// <summary>
    /// Created on the first Start for a unit and reused on later entries, so Start resets IsDead,
    /// IsHit and EnterTime each time.
    /// </summary>
    public class MyData : GameUnitStateData
    {
        public bool IsDead = false;
        public float EnterTime = 0.0f;
        public float HitTime = 0.0f;
        public bool IsHit = false;
    }

	public override void Start (GameUnit gameUnit) 
	{
        if (gameUnit.StateData.ContainsKey(this) == false)
        {
            gameUnit.StateData.Add(this, new MyData());
        }

        MyData data = gameUnit.StateData[this] as MyData;

        data.IsDead = gameUnit.Hp == 0;
        data.IsHit = false;

        data.EnterTime = Time.time;

	}
	
	public override void Update (GameUnit gameUnit)
	{
        MyData data = gameUnit.StateData[this] as MyData;

        Robot robot = gameUnit as Robot;

        if (data.IsHit == false)
        {
            // Hits in the first second after entering are ignored. For example, entering at 10.0
            // needs LastHitTargetTime above 11.0.
            if (robot.GetLeader().LastHitTargetTime > data.EnterTime + 1.0f) //如果主角打人
            {
                data.IsHit = true;
                data.HitTime = Time.time;
            }
        }
        else
        {
            if (Time.time - data.HitTime > Robot.ROBOT_BACK_DURATION)
            {
                robot.Reset();

                if (data.IsDead == true)
                {
                    robot.IsJustReturnedToGame = true;
                    robot.Hp = robot.MaxHp;
                }

                //处理位置
                robot.GetTransform().position = robot.GetLeader().GetPosition() +
                    robot.GetLeader().GetTransform().TransformDirection(new Vector3(2, 0, 2));

                // The offset (2,0,2) is in the leader's local axes, so the robot reappears ahead
                // and to the right of the leader, whichever way it faces.
                robot.GetObject().SetActive(true);

                robot.SetState(Robot.RobotMoveIdleState, UnitLayer.UPPER);
                robot.SetState(Robot.RobotIdleState, UnitLayer.BOTTOM);
            }

        }

	}
}
