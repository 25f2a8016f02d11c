/// <summary>
/// Two menu tabs, with MAKE_TAB at 0 and VOID_TAB at 1.
/// </summary>
public enum ESwVoidMenuTabState
{
	MAKE_TAB,
	VOID_TAB
}
