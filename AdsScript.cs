/*
 * Fills device ids at startup, fetches ad and purchase switches from a remote server, then starts
 * the ad networks; it also takes reward and purchase-restore calls by method name. Start picks a
 * request path by AndroidConstant.version and stores the parsed bytes on the GameApp singleton.
 * Only when its branch finishes without an exception does it set isAdCodeDownloaded and call
 * InitAds. InitAds checks several GameApp flags, so a call made before the main menu is loaded
 * does nothing and another call is needed later.
 */
using UnityEngine;
using System.Collections;
using MainMenu2DScript = MainMenuScript;

public class AdsScript : MonoBehaviour
{
	/// <summary>
	/// This is set in Awake and cleared in OnDestroy, so it is null before this object wakes and
	/// after it is destroyed.
	/// </summary>
	public static AdsScript mInstance=null;
	
	private bool initAdsSuccessCalled = false;
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}
	
	// Use this for initialization
	IEnumerator Start () 
	{
		// Keeps this object, and the coroutines it runs, alive across scene loads.
		DontDestroyOnLoad(gameObject);
		
		// Ids are filled only while UUID is empty. UUID gets a prefix, so an id of abc gives
		// android:abc, while ADSUUID and IDFA get the bare id.
		if( string.IsNullOrEmpty(GameApp.GetInstance().UUID) )
		{
			GameApp.GetInstance().UUID = "android:" + AndroidPluginScript.GetAndroidId();
			GameApp.GetInstance().ADSUUID = AndroidPluginScript.GetAndroidId();
			GameApp.GetInstance().IDFA = AndroidPluginScript.GetAndroidId();
		}
		
		if( string.IsNullOrEmpty(GameApp.GetInstance().MacAddress) )
		{
			GameApp.GetInstance().MacAddress = AndroidPluginScript.GetMacAddress();
			Debug.Log("MacAddress = " + GameApp.GetInstance().MacAddress);
			// A null from the Java side becomes an empty string, so later code always sees a
			// string here.
			if (GameApp.GetInstance ().MacAddress == null) {
				GameApp.GetInstance ().MacAddress = "";
			}
		}
		
		if(GameApp.GetInstance().IsConnectedToInternet())
		{
			if(AndroidConstant.version == AndroidConstant.Version.Kindle)
			{
				WWW getAdControlWWW = new WWW("http://ads.example:8088/AdvertServer/GetAdvertControl?appcode=ag006&v=127&adcodes=iap003");
				
				// Polls every half second, keeping the coroutine parked until the request is done.
				while(!getAdControlWWW.isDone)
				{
					yield return new WaitForSeconds(0.5f);
				}
				
				try
				{
					// The response starts with a short error code; only a code of 0 is parsed.
					// After it come a byte entry count and, per entry, a short-length string code.
					byte[] adControlBytes = getAdControlWWW.bytes;
					BytesBuffer bb = new BytesBuffer(adControlBytes);
					short errorCode = bb.ReadShort();
					
					if (errorCode == 0)
					{
						byte ad_num = bb.ReadByte();
						for(int i = 0; i < ad_num; i++)
						{
							string code = bb.ReadStringShortLength();
							if(code.Equals("iap003"))
							{
								GameApp.GetInstance().IapColorPackStatus = bb.ReadByte();
								// The entry's second byte is read and dropped so the buffer moves
								// past the whole two-byte entry.
								bb.ReadByte();
								Debug.Log("IapColorPackStatus = " + GameApp.GetInstance().IapColorPackStatus);
							}
						}
					}
				}
                catch(System.Exception e)
                {
                    // Any exception ends Start here, so isAdCodeDownloaded stays false and Start
                    // never reaches InitAds.
                    Debug.Log(e.Message);
					yield break;
                }
			}
			else if(AndroidConstant.version == AndroidConstant.Version.GooglePlay)
			{
				// Both requests start together. The status response is awaited first, and the ad
				// control response may already be finished when it is needed.
				WWW getAppStatusWWW = new WWW("http://ads.example:8088/AdvertServer/GetAppStatus?appcode=ag006&v=127");
				WWW getAdControlWWW = new WWW("http://ads.example:8088/AdvertServer/GetAdvertControl?appcode=ag006&v=127&adcodes=ad001,ad002,ad003,ad004,ad005,ad011,ad012,ad013");
				
				while(!getAppStatusWWW.isDone)
				{
					yield return new WaitForSeconds(0.5f);
				}
				
				try
				{
					byte[] appStatusBytes = getAppStatusWWW.bytes;
					BytesBuffer bb = new BytesBuffer(appStatusBytes);
					short errorCode = bb.ReadShort();
					
					if (errorCode == 0)
					{
						byte status = bb.ReadByte();
						GameApp.GetInstance().AppStatus = status;
						Debug.Log("appstatus:" + status);
					}
				}
                catch(System.Exception e)
                {
                    Debug.Log(e.Message);
					yield break;
                }
				// An AppStatus of 0 stops Start before ad setup, and InitAds also refuses to run
				// while it is 0.
				if (GameApp.GetInstance().AppStatus != 0) 
				{
					while(!getAdControlWWW.isDone)
					{
						yield return new WaitForSeconds(0.5f);
					}
					
					try{
						byte[] adControlBytes = getAdControlWWW.bytes;
						BytesBuffer bb = new BytesBuffer(adControlBytes);
						DownLoadAdCode(bb);
					}
	                catch(System.Exception e)
	                {
	                    Debug.Log(e.Message);
						yield break;
	                }
				}
				else
				{
					yield break;
				}
			}
		}
		else
		{
			// With no connection, Start ends without setting isAdCodeDownloaded.
			yield break;
		}
		
		// In the Kindle branch, AppStatus is not set by this method, so InitAds goes ahead only if
		// it is already nonzero.
		GameApp.GetInstance().isAdCodeDownloaded = true;
		InitAds();
	}
	
	public void InitAds()
	{
		// All five conditions must hold. initAdsSuccessCalled makes this instance start the
		// coroutines at most once, even if isAdInitFinished never becomes true.
		if( GameApp.GetInstance().isAdCodeDownloaded && GameApp.GetInstance().isMainMenuLoaded && GameApp.GetInstance().AppStatus != 0 && !GameApp.GetInstance().isAdInitFinished && !initAdsSuccessCalled)
		{
			// Both coroutines are started by name so _InitAdsTimer can stop _InitAds with the same
			// string.
			StartCoroutine("_InitAdsTimer");
			StartCoroutine("_InitAds");
			initAdsSuccessCalled = true;
		}
	}
	
	IEnumerator _InitAdsTimer()
	{
		// After three seconds, _InitAds is stopped wherever it is; if it already ended, the stop
		// does nothing. If it is stopped early, isAdInitFinished stays false, and since
		// initAdsSuccessCalled is set, InitAds will not start it again.
		yield return new WaitForSeconds(3);
		StopCoroutine("_InitAds");
		Debug.Log("Time out, Stop AdInit Coroutine");
	}
	
	IEnumerator _InitAds()
	{
		// Each step starts one network through TellarenPlugin, records a label through
		// MainMenu2DScript, then waits a frame, so the watchdog can cut in between steps.
		// MainMenu2DScript.mInstance must already be set.
		MainMenu2DScript.mInstance.SetInitAdTime("Start");
		
		TellarenPlugin.InitAppsFlyer();
		MainMenu2DScript.mInstance.SetInitAdTime("InitAppsFlyer");
		yield return null;

		TellarenPlugin.InitSponsorPay();
		MainMenu2DScript.mInstance.SetInitAdTime("SponsorPay");
		yield return null;
		
		TellarenPlugin.InitNativeX();
		MainMenu2DScript.mInstance.SetInitAdTime("InitNativeX");
		yield return null;

		TellarenPlugin.InitChartboost();
		MainMenu2DScript.mInstance.SetInitAdTime("InitChartboost");
		yield return null;
		
		TellarenPlugin.InitAdColony();
		MainMenu2DScript.mInstance.SetInitAdTime("InitAdColony");
		AndroidPluginScript.GetTapJoyPoints();
		yield return null;
	
		// Reached only if every step ran inside the three-second window.
		GameApp.GetInstance().isAdInitFinished = true;
		Debug.Log("AD Init Finished!" );
		yield return null;
	}
	
	public void TrackAppFlyer()
	{
		AndroidPluginScript.AppsFlyerTracker();
	}
	
	public void ShowAds()
	{
		Debug.Log("ShowAds");
		AndroidPluginScript.GetTapJoyPoints();
	}
	
	//Get Mithril from TapJoy or NativeX
	private void RewardMithril(string mithril)
	{
		// Expects count:source, so 2000:x splits into 2000 and x, and the cap turns 2000 into
		// 1500. A non-number throws in int.Parse, and a string without a colon throws on the
		// second index.
		string[] mithrilInfo = new string[2];
		mithrilInfo = mithril.Split(':');
		int mithrilCount = int.Parse(mithrilInfo[0]);
		string mithrilfrom = mithrilInfo[1];
		if (mithrilCount > 1500) {
				mithrilCount = 1500;
		}
		// Currency is added, recorded and saved before any dialog. The grant therefore stays even
		// when the source matches neither literal and no dialog is shown.
		GameApp.GetInstance().GetUserState().AddMithril(mithrilCount);
		GameApp.GetInstance().GetUserState().AnalysisManager.AddADMithrilAnalysis(mithrilCount);
		GameApp.GetInstance().Save();
		
		if(mithrilfrom.Equals("tapjoy"))
		{
			Debug.Log("show tapjoy Dialog!");
			AndroidPluginScript.ShowTapjoyDialog(mithrilCount);
		}
		if(mithrilfrom.Equals("nativex"))
		{
			Debug.Log("Show NativeX Dialog!");
			AndroidPluginScript.ShowNativeXDialog(mithrilCount);
		}
	}
	//Get Cash from Flurry or SponsorPay
	private void RewardCash(string cash)
	{
		// There is no cap here, unlike the cap in RewardMithril. Non-numeric input throws in
		// int.Parse before anything is granted.
		int cashCount = int.Parse(cash);
		GameApp.GetInstance ().GetUserState ().AddCash (cashCount);
		GameApp.GetInstance().GetUserState().AnalysisManager.AddADCashAnalysis(cashCount);
		GameApp.GetInstance().Save();
	}
	
	public void PlayerVideoRebirth()
	{
		GameApp.IsVideo = true;
	}
	
	/// <summary>
	/// Sets Time.timeScale back to 1 so the game runs at normal speed again; the string argument is
	/// not read.
	/// </summary>
	public void NativeXVideoCancel(string str)
	{
		//Time timeScale setting
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Uses the same layout as the purchase response: short error code, byte count, then entries of
	/// a short-length code plus a status byte and a size byte. Each entry's bytes go into one
	/// GameApp status and size pair.
	/// </summary>
	public void DownLoadAdCode(BytesBuffer bb)
	{
		short errorCode = bb.ReadShort();
		
		if(errorCode == 0)
		{
			byte ad_num = bb.ReadByte();
			for(int i = 0; i < ad_num; i++)
			{
				string code = bb.ReadStringShortLength();
				if(code.Equals("ad001"))
				{
					GameApp.GetInstance().FlurryStatus = bb.ReadByte();
					GameApp.GetInstance().FlurrySize = bb.ReadByte();
				}
				else if(code.Equals("ad002"))
				{
					GameApp.GetInstance().SponsorPayStatus = bb.ReadByte();
					GameApp.GetInstance().SponsorPaySize = bb.ReadByte();
				}
				else if(code.Equals("ad003"))
				{
					GameApp.GetInstance().CharBoostStatus = bb.ReadByte();
					GameApp.GetInstance().CharBoostSize = bb.ReadByte();
				}
				else if(code.Equals("ad004"))
				{
					GameApp.GetInstance().TapJoyStatus = bb.ReadByte();
					GameApp.GetInstance().TapJoySize = bb.ReadByte();
				}
				else if(code.Equals("ad005"))
				{
					GameApp.GetInstance().AdcolonyStatus = bb.ReadByte();
					GameApp.GetInstance().AdcolonySize = bb.ReadByte();
				}
				else if(code.Equals("ad006"))
				{
					GameApp.GetInstance().RushStatus = bb.ReadByte();
					GameApp.GetInstance().RushSize = bb.ReadByte();
				}
				else if(code.Equals("ad007"))
				{
					GameApp.GetInstance().MovieStatus = bb.ReadByte();
					GameApp.GetInstance().MovieSize = bb.ReadByte();
				}
				else if(code.Equals("ad008"))
				{
					GameApp.GetInstance().COAStatus = bb.ReadByte();
					GameApp.GetInstance().COASize = bb.ReadByte();
				}
				else if(code.Equals("ad009"))
				{
					GameApp.GetInstance().AppLovinStatus = bb.ReadByte();
					GameApp.GetInstance().AppLovinSize = bb.ReadByte();
				}
				else if(code.Equals("ad010"))
				{
					GameApp.GetInstance().BHStatus = bb.ReadByte();
					GameApp.GetInstance().BHSize = bb.ReadByte();
				}
				else if(code.Equals("ad011"))
				{
					GameApp.GetInstance().YouMiStatus = bb.ReadByte();
					GameApp.GetInstance().YouMiSize = bb.ReadByte();
				}
				else if(code.Equals("ad012"))
				{
					GameApp.GetInstance().NativeXStatus = bb.ReadByte();
					GameApp.GetInstance().NativeXSize = bb.ReadByte();
				}
				else if(code.Equals("ad013"))
				{
					GameApp.GetInstance().NativeXVideoStatus = bb.ReadByte();
					GameApp.GetInstance().NativeXVideoSize = bb.ReadByte();
					Debug.Log("NativeXVideoStatus = " + GameApp.GetInstance().NativeXVideoStatus);
					Debug.Log("NativeXVideoSize = " + GameApp.GetInstance().NativeXVideoSize);
					// On Kindle, the video status is zeroed after being logged, while the size is
					// kept.
					if(AndroidConstant.version == AndroidConstant.Version.Kindle)
					{
						GameApp.GetInstance().NativeXVideoStatus =0;
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Adds each restored product id to MithrilRewardsScript's list. If that script or its list is
	/// absent, the id is only logged.
	/// </summary>
	public void RestorePurchase(string s)
	{
		Debug.Log("get RestorePurchase " + s);
		
		if( MithrilRewardsScript.Instance != null && MithrilRewardsScript.Instance.mProductIdList != null )
		{
			MithrilRewardsScript.Instance.mProductIdList.Add(s);
		}
	}
}

public class AndroidConstant
{
	public enum Version
	{
		GooglePlay = 0, UNITY = GooglePlay,
		Kindle = 1, AMAZON = Kindle, EUROPEAN
	}
	
	/// <summary>
	/// Evaluated once, when AndroidConstant is first used, through a Java call. On PC,
	/// GetVersionType returns 1, so editor runs take the Kindle branch in Start.
	/// </summary>
	public static AndroidConstant.Version version = (AndroidConstant.Version)AndroidPluginScript.GetVersionType();
	
	public static bool isFacebook()
	{
		// True only for GooglePlay.
		if(version == Version.GooglePlay)
			return true;
		else
			return false;
	}
}
