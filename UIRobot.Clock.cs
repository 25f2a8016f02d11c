/*
 * The UIRobot's own clock of the game server, which TimeSynchronizeResponse sets.
 */
using UnityEngine;

public partial class UIRobot
{
	public TimeManager timeMgr = new TimeManager();
}
