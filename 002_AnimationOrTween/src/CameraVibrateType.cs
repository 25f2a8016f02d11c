public enum CameraVibrateType
{
	NORMAL
}
