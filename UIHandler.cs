/// <summary>
/// Handles a control event that carries an int command and two floats.
/// </summary>
public interface UIHandler
{
	void HandleEvent(UIControl control, int command, float wparam, float lparam);
}
