/*
 * The list of rooms a UIRobot has opened, as its debug UI shows them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRobotScript
{
	public List<RobotRoom> rooms = new List<RobotRoom>();

	public void AddRoom(RobotRoom room)
	{
		rooms.Add(room);
	}
}
