/*
 * Base of the account server's requests (/Sw2/SwAccount*): the server's address and the device
 * facts the requests send.
 */
using UnityEngine;

public class SwLoginRequest : WWWRequest
{
	public static string LOGIN_SERVER_ADDRESS = "sw1.game-server.example:8080";

	/// <summary>
	/// Maps the running Unity platform to the value sent to the account server. iPhone, Android and
	/// WP8 players get their own values; every other platform, the editor included, gets UNKNOWN.
	/// </summary>
	public static EDevicePlatform Platform
	{
		get
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return EDevicePlatform.IOS;
			}
			if (Application.platform == RuntimePlatform.Android)
			{
				return EDevicePlatform.ANDROID;
			}
			if (Application.platform == RuntimePlatform.WP8Player)
			{
				return EDevicePlatform.WP8;
			}
			return EDevicePlatform.UNKNOWN;
		}
	}

	public static string Device
	{
		get { return SystemInfo.deviceModel; }
	}

	public static string OS
	{
		get { return SystemInfo.operatingSystem; }
	}

	/// <summary>
	/// Timeouts and response errors both show the same localized confirm message.
	/// </summary>
	public override void OnTimeOut()
	{
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
	}

	public override void OnResponseError()
	{
		UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_7"));
	}
}
