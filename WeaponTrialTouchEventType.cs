/// <summary>
/// One touch event code, 120, named for a close action.
/// </summary>
public enum WeaponTrialTouchEventType
{
	WEAPON_TRIAL_TOUCH_EVENT_TYPE_CLOSE = 120
}
