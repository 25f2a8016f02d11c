/*
 * One dialog entry: avatar, its side (default "Left"), speaker and lines of text.
 */
using System.Collections.Generic;

public class UIDialogData
{
	public string AvatarName = string.Empty;
	public string AvatarPos = "Left";
	public string SpeakerName = string.Empty;
	public List<string> DialogTextList = new List<string>();
}
