/*
 * One frame's input: the normalized move vector, the fire flag and the last pressed direction.
 */
using UnityEngine;

public class InputInfo
{
	public enum InputEventType
	{
		Fire_Press,
		Fire_Shut
	}

	public Vector3 moveDirection = Vector3.zero;
	public bool fire;
	public MoveDirection dir = MoveDirection.Forward;

	public bool IsMoving()
	{
		return moveDirection != Vector3.zero;
	}
}
