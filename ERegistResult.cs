/// <summary>
/// Registration outcomes: SUCCESS is zero, then EXIST is one and FAIL is two.
/// </summary>
public enum ERegistResult
{
    SUCCESS = 0,
    EXIST,
    FAIL,
}
