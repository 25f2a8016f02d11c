/// <summary>
/// Room request kinds: Create at 0 and Join at 1.
/// </summary>
public enum RoomRequestType
{
	Create,
	Join
}
