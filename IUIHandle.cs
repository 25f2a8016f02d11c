/// <summary>
/// UI handle with Init, Close, and an Update that returns a bool.
/// </summary>
public interface IUIHandle
{
	void Init();

	void Close();

	bool Update();
}
