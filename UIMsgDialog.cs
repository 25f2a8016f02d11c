/*
 * Each time the dialog is enabled, it appends the message's information text to the text list.
 */
using UnityEngine;

public class UIMsgDialog : MonoBehaviour
{
	public UIMsg		msg;
	public UITextList	textList;
	
	void  OnEnable()
	{
		textList.Add( msg.m_Information.text );
	}
}
