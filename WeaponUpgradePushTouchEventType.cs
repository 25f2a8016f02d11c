/// <summary>
/// One touch event code, 121, named for a close action.
/// </summary>
public enum WeaponUpgradePushTouchEventType
{
	WEAPON_UPGRADE_PUSH_TOUCH_EVENT_TYPE_CLOSE = 121
}
