public enum EPlayerVehicleState
{
    NONE = 0,

    // <<关尬机
    CANNON,

    // <<运输机
    CARRIER,
}
