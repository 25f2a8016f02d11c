/// <summary>
/// Tutorial entry holding a kind, a string ID, a texture path and an int index.
/// </summary>
public struct TutorialData
{
	public TutorialType type;

	public string ID;

	public string texturePath;

	public int index;
}
