/// <summary>
/// Battle state kinds for three modes; GM_Count equals three.
/// </summary>
public enum GMBattleState
{
	GM_COOP_STATE,
	GM_TDM_STATE,
	GM_FFA_STATE,
	GM_Count
}
