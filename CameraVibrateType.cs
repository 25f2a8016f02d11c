/// <summary>
/// Kinds of camera shake; NORMAL is the only kind.
/// </summary>
public enum CameraVibrateType
{
	NORMAL
}
