/// <summary>
/// The enum of the game unit type values.
/// </summary>
public enum EGameUnitType
{
    NONE,
    REMOTE_PLAYER,
    LOCAL_PLAYER,
    ENEMY,
    VEHICLE,    //20120621
    ROBOT
}
