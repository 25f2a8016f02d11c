/*
 * Static helpers around the Facebook SDK's FB class: they initialise it, report whether a
 * logged-in session exists, start a login with fixed permissions, and post a form to the user's
 * photos, then show a localized message box with the result. A lazily created singleton instance
 * also offers a coroutine that downloads an image and hands the texture, or null on error, to a
 * callback.
 */
using UnityEngine;
using System.Collections;
using Facebook;
internal class FacebookTools 
{
	
	// アプリケーション一つに対し、管理クラスは１つだけ
	private static FacebookTools _instance;
	
	
	/// <summary>
	/// インスタンスを返す。もしまだ未作成であれば、新たに作成して返す。
	/// </summary>
	public static FacebookTools instance
	{
		get
		{
			if(_instance == null){
				_instance = new FacebookTools();
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Returns true only when the SDK is both initialised and logged in; when it is not yet
	/// initialised it starts FB.Init and returns false, so the caller has to ask again later.
	/// </summary>
	public static bool isSessionValid(){
		if(FB.IsInitialized){
			Debug.Log("FB is inited");
			if(FB.IsLoggedIn){
				return true;
			}else{
				Debug.Log("FB start to login");
				return false;
			}
		}else{
			Debug.Log("FB start to init");
			FB.Init(OnInitComplete, OnHideUnity);
			return false;
		}
	}
	
	
	public static void Init(){
		FB.Init(OnInitComplete, OnHideUnity);
	}
	
	
	private static void OnInitComplete()
	{
		Debug.Log(
			"FB.Init completed: Is user logged in? " 
			+ FB.IsLoggedIn);
	}
	
	private static void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}
	
	public static void CallFBLogin()
	{
		Debug.Log("CallFBLogin");
		FB.Login("user_about_me,user_friends,publish_actions", null);
	}
	
	public static void Feed(WWWForm wwwForm){

		FB.API ("/me/photos", Facebook.HttpMethod.POST, FeedCallback,wwwForm);

	}
	
	private static void FeedCallback(FBResult result)
	{
		Debug.Log("FeedCallback over.");
		
		if (result.Error != null)
		{
			Debug.LogError(result.Error);
			UIMsgBox.instance.CloseMessage();
			UIMsgBox.instance.ShowMessage(UIMsgBox.instance,LocalizationManager.GetInstance().GetString("SNS_Post2")+": "+result.Error,1,9);
		}
		else
		{
			Debug.Log(result);
			UIMsgBox.instance.CloseMessage();
			UIMsgBox.instance.ShowMessage(UIMsgBox.instance,LocalizationManager.GetInstance().GetString("SNS_Post1"),1,9);
		}
	}
	
	/// <summary>
	/// Must run as a coroutine, since it yields on the download; the callback gets null when the
	/// download reports an error.
	/// </summary>
	public IEnumerator fetchImageAtUrl(string url, System.Action<Texture2D> completionHandler)
	{
		WWW www = new WWW(url);
			
		yield return www;
		
		if(!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("Error attempting to load profile image: " + www.error);
			if(completionHandler != null)
			{
				completionHandler(null);
			}
		}
		else if(completionHandler != null)
		{
			completionHandler(www.texture);
		}
	}
}
