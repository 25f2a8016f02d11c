/// <summary>
/// Differnet platform
/// </summary>
public enum EDevicePlatform
{
    UNKNOWN = 0,
    IOS = 1,
    ANDROID = 2,
    WP8 = 3
}
