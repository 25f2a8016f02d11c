/// <summary>
/// Five action kinds, ESpawn through ESpawnTrackingRPG, valued zero to four in order.
/// </summary>
public enum EFunnelActionType
{
    ESpawn,
    ERespawn,
    EOnhit,
    EFire,
    ESpawnTrackingRPG,
}
