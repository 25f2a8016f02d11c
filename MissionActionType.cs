/// <summary>
/// Mission action kinds from NONE 0 to ACT_RADAR 12; NUM is 13.
/// </summary>
public enum MissionActionType
{
	NONE,
	ACT_CAMERA,
	ACT_VFX,
	ACT_OBJECT,
	ACT_PICKUP,
	ACT_SPAWN,
	ACT_SPAWN_PARAM,
	ACT_DIALOG,
	ACT_BOSS,
	ACT_DESTROY,
	ACT_VEHICLE,
	ACT_ROUTEENEMY,
	ACT_RADAR,
	NUM
}
