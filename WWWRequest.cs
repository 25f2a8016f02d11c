/*
 * Base of every HTTP request to the account, void and friend servers. Send runs as a coroutine on
 * WWWBehaviorScript: it fetches GetUrl() through WWW, checks the reply's signature and hands the
 * request to WWWManager, which calls ReadData and ProcessLogic (or OnTimeOut / OnResponseError) on
 * the game loop. A request is signed with test=Hash(...) into mSign; the server signs its reply with
 * Hash(mSign + the reply's bytes in base64), sent as the last 32 bytes.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class WWWRequest
{
	public const float TIME_OUT = 20f;
	public const int SIGN_LENGTH = 32;

	protected string mSign;
	protected bool mHasVerified;
	protected int mReceiveErrorCode;

	protected bool mTimeOut;
	protected byte[] mReceiveBytes;

	public static string Hash(string text)
	{
		byte[] hashBytes = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text == null ? "" : text));
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hashBytes.Length; i++)
		{
			sb.Append(hashBytes[i].ToString("X2"));
		}
		return sb.ToString();
	}

	public static string ToBase64String(string text)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text == null ? "" : text));
	}

	public static string SignResponse(string requestSign, byte[] data)
	{
		return Hash(requestSign + Convert.ToBase64String(data));
	}

	protected virtual string GetUrl()
	{
		return string.Empty;
	}

	protected virtual void ReadData(BytesBuffer bb)
	{
	}

	public virtual void ProcessLogic()
	{
	}

	public virtual void OnTimeOut()
	{
	}

	public virtual void OnResponseError()
	{
	}

	public virtual void OnVerifyResponseError()
	{
	}

	public virtual void OnVerifyFail(int errorCode)
	{
	}

	public IEnumerator Send()
	{
		mTimeOut = false;
		mReceiveBytes = null;
		WWW www = new WWW(GetUrl());
		float startTime = Time.realtimeSinceStartup;
		while (!www.isDone)
		{
			if (Time.realtimeSinceStartup - startTime > TIME_OUT)
			{
				mTimeOut = true;
				break;
			}
			yield return null;
		}
		if (!mTimeOut && www.error == null)
		{
			byte[] bytes = www.bytes;
			if (bytes.Length >= SIGN_LENGTH)
			{
				byte[] data = new byte[bytes.Length - SIGN_LENGTH];
				Array.Copy(bytes, data, data.Length);
				if (Encoding.ASCII.GetString(bytes, data.Length, SIGN_LENGTH) == SignResponse(mSign, data))
				{
					mReceiveBytes = data;
				}
				else
				{
					Debug.Log("WWWRequest: reply signature refused " + GetType().Name);
				}
			}
		}
		else if (!mTimeOut)
		{
			Debug.Log("WWWRequest: " + GetType().Name + " " + www.error);
		}
		GameApp.GetInstance().GetWWWManager().AddReceivedRequest(this);
	}

	public void ProcessResponse()
	{
		if (mTimeOut)
		{
			OnTimeOut();
			return;
		}
		if (mReceiveBytes == null)
		{
			OnResponseError();
			return;
		}
		try
		{
			ReadData(new BytesBuffer(mReceiveBytes));
		}
		catch (Exception e)
		{
			Debug.Log("WWWRequest: " + GetType().Name + " " + e.Message);
			OnResponseError();
			return;
		}
		ProcessLogic();
	}
}
