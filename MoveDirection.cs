/// <summary>
/// Four movement directions: Forward 0, Backward 1, Left 2, Right 3.
/// </summary>
public enum MoveDirection
{
	Forward,
	Backward,
	Left,
	Right
}
