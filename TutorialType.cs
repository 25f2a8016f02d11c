/// <summary>
/// Tutorial kinds: TEXTURE at 0 and DIALOG at 1.
/// </summary>
public enum TutorialType
{
	TEXTURE,
	DIALOG
}
