/*
 * A room a UIRobot opened: its id and whether a game is being played in it.
 */
public class RobotRoom
{
	public short roomID;
	public RobotRoomState rrState;
}
