/// <summary>
/// Room pages numbered by position, from PageSelect 0 to RoomSetPage 11.
/// </summary>
public enum RoomPage
{
	PageSelect,
	ListPage,
	SearchPage,
	ModeSelectPage,
	MapSelectPage,
	WinConditionSelectPage,
	PasswordCreatePage,
	WaitParnterPage,
	PasswordJoinPage,
	QuickJoinPVPPage,
	QuickJoinPVEPage,
	RoomSetPage
}
