/// <summary>
/// Bind outcomes with explicit codes zero to three, success codes before failures.
/// </summary>
public enum EBindResult
{
    SUCCESS = 0,
    SUCCESS_RELOGIN = 1,
    FAIL = 2,
    FAIL_INVALID_ACCOUNT = 3
}
