/*
 * A scripted client for load tests: it keeps its own lobby and clock, a state, and the UI that lists
 * the rooms it made. The responses drive it through ProcessRobotLogic.
 */
using UnityEngine;

public partial class UIRobot
{
	public enum RobotState
	{
		Idle,
		MasterInRoom
	}

	public static bool sShowLog = false;

	public Lobby lobby = new Lobby();
	public UIRobotScript uiScript = new UIRobotScript();
	public bool sendingCreatingRoomRequest;
	public RobotState IdleState = RobotState.Idle;
	public RobotState MasterInRoomState = RobotState.MasterInRoom;
	public RobotState State = RobotState.Idle;

	public void SetState(RobotState state)
	{
		State = state;
	}
}
