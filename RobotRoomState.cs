/// <summary>
/// Robot room states: Idle at 0 and Playing at 1.
/// </summary>
public enum RobotRoomState
{
	Idle,
	Playing
}
