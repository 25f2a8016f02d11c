/// <summary>
/// Implemented by objects that are told which GameUIStatus menu has closed.
/// </summary>
public interface GameUIListener
{
	void OnMenuClose(GameUIStatus ui);
}
