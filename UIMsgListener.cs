/// <summary>
/// Told which UIMsg was shown and which of its buttons was clicked.
/// </summary>
public interface UIMsgListener
{
	void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId);
}
