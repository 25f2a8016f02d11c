// Stand-in for TellarenPlugin, the ads SDK bridge (AppsFlyer, SponsorPay, NativeX, Chartboost, AdColony): each start is logged; no ad shows and nothing is rewarded.
using UnityEngine;

public class TellarenPlugin
{
	public static void InitAppsFlyer() { Debug.Log("TellarenPlugin.InitAppsFlyer"); }
	public static void InitSponsorPay() { Debug.Log("TellarenPlugin.InitSponsorPay"); }
	public static void InitNativeX() { Debug.Log("TellarenPlugin.InitNativeX"); }
	public static void InitChartboost() { Debug.Log("TellarenPlugin.InitChartboost"); }
	public static void InitAdColony() { Debug.Log("TellarenPlugin.InitAdColony"); }
}
