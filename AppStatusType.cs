/*
 * Values of GameApp.AppStatus, the app status byte the ad server sends: 0 keeps the ads and the
 * free mithril offers off, ReadyForPurchase turns them on.
 */
public class AppStatusType
{
	public const byte Closed = 0;
	public const byte ReadyForPurchase = 1;
}
