/*
 * Bridges C# to the Android activity. Off PC, each method calls a method on CurrentActivity's Java
 * object by name through JNI. On PC, as decided by IsPC, it instead returns a fixed value or logs
 * the method name, so runs work without Android. Java method names are matched as strings, so
 * renaming either side breaks the call at run time, not at compile time. Some Java names differ
 * from the C# ones in case.
 */
using UnityEngine;


public class AndroidPluginScript
{
	public static int GetLanguage()
	{
		if(!IsPC())
		{
			return CurrentActivity.getInstance().JavaObject.Call<int>("GetLanguage");
		}
		else
		{
			return 6;
		}
	}
	
	public static string GetMacAddress()
	{
		if(!IsPC())
		{
			return CurrentActivity.getInstance().JavaObject.Call<string>("GetMacAddress");
		}
		else
		{
			return "";
		}
	}
	
	public static string GetAndroidId()
	{
		if(!IsPC())
		{
			return CurrentActivity.getInstance().JavaObject.Call<string>("GetAndroidId");
		}
		else
		{
			// A fixed id, so every PC run gets the UUID android:1234556.
			return "1234556";
		}
	}
	
	public static void GetIsVideoRebirth(bool VideoRebirth)
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("GetIsVideoRebirth",VideoRebirth);
		}
		else
		{
			Debug.Log("GetIsVideoRebirth");
		}
	}
	
	public static bool IsReadyAdcolony()
	{
		if(!IsPC())
		{
			return CurrentActivity.getInstance().JavaObject.Call<bool>("IsReadyAdcolony");
		}
		else
		{
			// On PC, the ad is always reported ready.
			return true;
		}
	}
	
	public static void InitAds()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("InitAds");
		}
		else
		{
			Debug.Log("InitAds");
		}
	}
	
	public static void AppsFlyerTracker()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("AppsFlyerTracker");
		}
		else
		{
			Debug.Log("AppsFlyerTracker");
		}
	}
	
	public static void appsflyertackRegistration()
	{
		if(!IsPC())
		{
			// The Java name starts with a capital A, unlike the C# method name.
			CurrentActivity.getInstance().JavaObject.Call("AppsflyertackRegistration");
		}
		else
		{
			Debug.Log("AppsflyertackRegistration");
		}
	}
	
	//tapjoy
	public static void CallTapjoyOfferWall()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("CallTapjoyOfferWall");
		}
		else
		{
			Debug.Log("CallTapjoyOfferWall");
		}
	}
	
	public static void GetTapJoyPoints()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("GetTapJoyPoints");
		}
		else
		{
			Debug.Log("GetTapJoyPoints");
		}
	}
	
	public static void ShowTapjoyDialog(int mithrilCount)
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("ShowTapjoyDialog",mithrilCount);
		}
		else
		{
			Debug.Log("ShowTapjoyDialog");
		}
	}
	
	//NativeX
	public static void ShowNativeXDialog(int mithrilCount)
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("ShowNativeXDialog",mithrilCount);
		}
		else
		{
			Debug.Log("ShowNativeXDialog");
		}
	}
	
	//Flurry
	public static void CallFlurryAds()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("CallFlurryAds");
		}
		else
		{
			Debug.Log("CallFlurryAds");
		}
	}
	
	//Sponsorpay
	public static void CallSponsorPayOfferWall()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("CallSponsorPayOfferWall");
		}
		else
		{
			Debug.Log("CallSponsorPayOfferWall");
		}
	}
	
	//Adcolony
	public static void CallAdcolonyVideo()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("CallAdcolonyVideo");
		}
		else
		{
			Debug.Log("CallAdcolonyVideo");
		}
	}
	
	public static void CallAdcolonyRewardVideo()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("CallAdcolonyRewardVideo");
		}
		else
		{
			Debug.Log("CallAdcolonyRewardVideo");
		}
	}
	
	public static void CallNativeXAds()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("CallNativeXAds");
		}
		else
		{
			Debug.Log("CallNativeXAds");
		}
	}
	
	public static string GetCurrentLanguage()
	{
		if(!IsPC())
		{
			// The Java name is getCurrentLanguage, starting lowercase.
			return CurrentActivity.getInstance().JavaObject.Call<string>("getCurrentLanguage");
		}
		else
		{
			return "en";
		}
	}
	
	public static bool IsPC()
	{
		// Only the Windows and macOS editors and the Windows player count as PC. Every other
		// platform, including the macOS and Linux players, takes the Java path.
		if(Application.platform == RuntimePlatform.WindowsEditor ||
		   Application.platform == RuntimePlatform.OSXEditor ||
		   Application.platform == RuntimePlatform.WindowsPlayer)
		{
			return true;
		}
		return false;
	}
	
	public static int GetRandom(int randomMax)
	{
		// The integer Range excludes its maximum, so GetRandom(5) yields a value from 0 to 4.
		int Random_num = UnityEngine.Random.Range(0,randomMax);
		Debug.Log("Random Count = "+Random_num);
		return Random_num;
	}

	public static int CheckDevice()
	{
		if(!IsPC())
		{
			return CurrentActivity.getInstance().JavaObject.Call<int>("CheckDevice");
		}
		else
		{
			return 1;
		}
	}

	public static bool isCheckNvsyscaps()
	{
		if(!IsPC())
		{
			return CurrentActivity.getInstance().JavaObject.Call<bool>("isCheckNvsyscaps");
		}
		else
		{
			return true;
		}
	}
	
	public static int GetVersionType()
	{
		if(!IsPC())
		{
			return CurrentActivity.getInstance().JavaObject.Call<int>("GetVersionType");
		}
		else
		{
			// 1 casts to AndroidConstant.Version.Kindle, so PC runs behave as the Kindle version.
			return 1;
		}
	}
	
	public static void ShowAppUrl(int type)
	{
		if(!IsPC())
		{
			// The Java side is called ShowAPPUrl, spelled differently from this method.
			CurrentActivity.getInstance().JavaObject.Call("ShowAPPUrl",type);
		}
		else
		{
			Debug.Log("ShowAppUrl");
		}
	}
	
	//Init Ads
	public static void initNativeX()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("initNativeX");
		}
		else
		{
			Debug.Log("initNativeX");
		}
	}
	
	public static void initAdColony()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("initAdColony");
		}
		else
		{
			Debug.Log("initAdColony");
		}
	}
	
	public static void initChartboost()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("initChartboost");
		}
		else
		{
			Debug.Log("initChartboost");
		}
	}
	
	public static void initAppsFlyer()
	{
		if(!IsPC())
		{
			CurrentActivity.getInstance().JavaObject.Call("initAppsFlyer");
		}
		else
		{
			Debug.Log("initAppsFlyer");
		}
	}
}
