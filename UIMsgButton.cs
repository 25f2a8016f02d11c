/*
 * Plays the confirm sound for Confirm, the cancel sound for Cancel or Never, then forwards the
 * event to the linked message box if one is set.
 */
using UnityEngine;

public class UIMsgButton : MonoBehaviour
{
	public UIMsg.UIMsgButton	eventID;
	public UIMsg				m_UIMsg;
	
	void OnClick()
	{
		if( eventID == UIMsg.UIMsgButton.Confirm )
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		}
		else if( eventID == UIMsg.UIMsgButton.Cancel || eventID == UIMsg.UIMsgButton.Never )
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
		}
		
		if( m_UIMsg != null ) m_UIMsg.HandleEvent( eventID );
	}
}
