/*
 * Base of every packet the game server sends: ReadData parses the body, ProcessLogic applies it on
 * the game loop, and ProcessRobotLogic applies it to a UIRobot's own lobby instead.
 */
using UnityEngine;

public class Response
{
	public Response()
	{
	}

	public virtual void ReadData(byte[] data)
	{
	}

	public virtual void ProcessLogic()
	{
	}

	public virtual void ProcessRobotLogic(UIRobot robot)
	{
	}
}
