/*
 * Message types of the in-battle messages: an invitation asks yes or no.
 */
public enum UIMessageListType
{
	INVIGATION_EVENT = UIMsg.TYPE_OK_CANCEL
}
