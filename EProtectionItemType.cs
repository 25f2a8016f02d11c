/// <summary>
/// Protection item kinds with explicit codes: NONE is zero, TANK is one.
/// </summary>
public enum EProtectionItemType
{ 
    NONE = 0,
    TANK = 1,
}
