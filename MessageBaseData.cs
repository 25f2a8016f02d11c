/// <summary>
/// Empty base class that the dialog and fire message data extend.
/// </summary>
public class MessageBaseData
{
}
