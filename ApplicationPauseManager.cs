/*
 * Lives across levels and carries the sharing that leaves the game. A Facebook post waits for the
 * login: the page sets IsPostingToFacebook and currentType, and when the game comes back from the
 * login the post goes on. postToFacebook posts the message of its type through FacebookTools, which
 * shows how it went; postToTwitter posts that message to Twitter and shows how it went.
 * FacebookClicked and TwitterClicked mark a visit to the studio's pages, ended when the game
 * comes back.
 */
using System.Collections;
using UnityEngine;

public class ApplicationPauseManager : MonoBehaviour
{
	public enum EPostingType
	{
		CUSTOMIZE,
		PVE_SCORE,
		PVP_SCORE
	}

	public static ApplicationPauseManager mInstance;

	public bool IsPostingToFacebook;
	public bool FacebookClicked;
	public bool TwitterClicked;
	public EPostingType currentType;

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			return;
		}
		FacebookClicked = false;
		TwitterClicked = false;
		if (IsPostingToFacebook)
		{
			StartCoroutine(postToFacebook(currentType));
		}
	}

	protected string GetPostMessage(EPostingType type)
	{
		return LocalizationManager.GetInstance().GetString("SNS_" + type);
	}

	public IEnumerator postToFacebook(EPostingType type)
	{
		IsPostingToFacebook = false;
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, string.Empty, UIMsg.TYPE_BUSY);
		yield return null;
		WWWForm form = new WWWForm();
		form.AddField("message", GetPostMessage(type));
		FacebookTools.Feed(form);
	}

	public IEnumerator postToTwitter(EPostingType type)
	{
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, string.Empty, UIMsg.TYPE_BUSY);
		WWWForm form = new WWWForm();
		form.AddField("status", GetPostMessage(type));
		WWW www = new WWW("https://api.twitter.com/1.1/statuses/update.json", form);
		yield return www;
		UIMsgBox.instance.CloseMessage();
		if (!string.IsNullOrEmpty(www.error))
		{
			UIMsgBox.instance.ShowMessage(UIMsgBox.instance, LocalizationManager.GetInstance().GetString("SNS_Post2") + ": " + www.error, UIMsg.TYPE_HAS_ONE_BUTTON);
		}
		else
		{
			UIMsgBox.instance.ShowMessage(UIMsgBox.instance, LocalizationManager.GetInstance().GetString("SNS_Post1"), UIMsg.TYPE_HAS_ONE_BUTTON);
		}
	}
}
