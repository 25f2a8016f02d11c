/*
 * A start-up coroutine that fills shared GameApp settings in a fixed order. It sets the device id,
 * the save path and default status and size pairs for each ad network, then reads the app status
 * from the server. Per-network ad settings are read only when that status is nonzero. It then
 * reads a minimum verify length, creates the save folder, and finally sends the install check and
 * report requests. Each request is polled every half second, and any parse failure is only logged,
 * so the defaults set earlier stay in effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class ProgramsRunAtStartScript : MonoBehaviour 
{
	/// <summary>
	/// Holds the ad code strings that DownLoadAdCode compares each server entry against, along with
	/// a status and size pair for each code.
	/// </summary>
	public class AdCode
	{
		public const string FlurryCode = "ad001";
		public const string SponsorPayCode = "ad002";
		public const string ChartboostCode = "ad003";
		public const string TapjoyCode = "ad004";

		public string Code
		{
			get;
			set;
		}

		public byte Status
		{
			get;
			set;
		}

		public byte Size
		{
			get;
			set;
		}
	};
		
	public bool tokenSent;
	private Dictionary<string,AdCode> adCodeDic = new Dictionary<string, AdCode>();
	private byte scale;

	/// <summary>
	/// Because it returns IEnumerator, Unity runs Start as a coroutine, which lets each yield
	/// spread the waiting for requests across frames.
	/// </summary>
	IEnumerator Start() {

		GameApp.GetInstance().UUID = AndroidPluginScript.GetAndroidId();

		// The save folder sits two directory levels above the data folder, under Documents, and is
		// created further down if it is missing.
		GameApp.GetInstance().DataPath = Application.dataPath + "/../../Documents/";  
		// Zero is the value that makes the later ad-control block skip, unless the server returns
		// a nonzero status.
		GameApp.GetInstance().AppStatus = 0;

		//默认参数
		GameApp.GetInstance().FlurrySize = 8;
		GameApp.GetInstance().FlurryStatus = 0;

		GameApp.GetInstance().SponsorPaySize = 0;
		GameApp.GetInstance().SponsorPayStatus = 0;

		GameApp.GetInstance().CharBoostSize = 2;
		GameApp.GetInstance().CharBoostStatus = 0;

		GameApp.GetInstance().TapJoyStatus = 0;
		GameApp.GetInstance().TapJoySize = 0;

		GameApp.GetInstance().AdcolonyStatus = 0;
		GameApp.GetInstance().AdcolonySize = 0;

		GameApp.GetInstance().RushStatus = 0;
		GameApp.GetInstance().RushSize = 0;

		GameApp.GetInstance().MovieStatus = 0;
		GameApp.GetInstance().MovieSize = 0;

		adCodeDic.Add(AdCode.FlurryCode,new AdCode());
		adCodeDic.Add(AdCode.SponsorPayCode,new AdCode());
		adCodeDic.Add(AdCode.ChartboostCode,new AdCode());
			
		// Both requests start at the same moment, so the ad-control download runs in parallel even
		// when its result is never read.
		WWW getAppStatusWWW = new WWW("http://sw1.game-server.example:8088/AdvertServer/GetAppStatus?appcode=g001&v=127");
		WWW getAdControlWWW = new WWW("http://sw1.game-server.example:8088/AdvertServer/GetAdvertControl?appcode=g001&v=127&adcodes=ad001,ad002,ad003,ad004,ad005,ad006,ad007");

		while (!getAppStatusWWW.isDone) 
		{
			yield return new WaitForSeconds(0.5f);
		}
		try {
			byte[] appStatusBytes = getAppStatusWWW.bytes;

			BytesBuffer bb = new BytesBuffer(appStatusBytes);
			// The expected reply is a short error code followed by a single status byte, and the
			// status is read only when the error code is 0.
			short errorCode = bb.ReadShort();
			if(errorCode == 0)
			{
				byte status = bb.ReadByte();
				GameApp.GetInstance().AppStatus = status;
				Debug.Log("appstatus:"+status);
			}

		} catch (Exception ex) {
			Debug.Log(ex.Message);	
		}

		// A nonzero app status is the only thing that lets the per-network settings overwrite the
		// defaults.
		if (GameApp.GetInstance().AppStatus != 0) {
			while (!getAdControlWWW.isDone) {
				yield return new WaitForSeconds (0.5f);
			}
			try {
				byte[] adControlBytes = getAdControlWWW.bytes;

				BytesBuffer bb = new BytesBuffer(adControlBytes);
				DownLoadAdCode(bb);
			} catch (Exception ex) {
				Debug.Log (ex.Message);
			}



		}
				
		WWW getBase64MinLengthWWW = new WWW("http://sw1.game-server.example:7671/IapStatServer/GetVerifyLen?appcode=g001");
		while (!getBase64MinLengthWWW.isDone) 
		{
			yield return new WaitForSeconds(0.5f);
		}

		try {
			// The text is parsed only when the request reports no error; non-numeric text makes
			// int.Parse throw, which is logged and leaves Base64MinLength unchanged.
			if (getBase64MinLengthWWW.error == null) 
			{
				GameApp.GetInstance().Base64MinLength = int.Parse(getBase64MinLengthWWW.text);
				Debug.Log("Base64MinLength:"+GameApp.GetInstance().Base64MinLength);
			}
		} catch (Exception ex) {
			Debug.Log(ex.Message);	
		}

		string path = GameApp.GetInstance().DataPath;  
		if (!(Directory.Exists (path)))  
		{      
			Directory.CreateDirectory (path);       
		}  

		string deviceid = GameApp.GetInstance().UUID;
		string productid = "YOUR_PRODUCT_ID";
		string apikey = "YOUR_API_KEY";
		// The device id is put into the query string exactly as it is, without URL escaping.
		string checkurl = "http://cpa.adtilt.com/has_user_action?api_key=" + apikey + "&product_id=" + productid + "&device_id=" + deviceid;
		string checking = string.Empty;
		WWW checkingad = new WWW(checkurl);
		while (!checkingad.isDone) {
			yield return new WaitForSeconds (0.5f);
		}
		if (checkingad.error == null) {
			checking = checkingad.text;
		}
		if (!checking.Equals("True")) {
			string reporturl = "http://cpa.adtilt.com/on_user_action?api_key=" + apikey + "&product_id=" + productid + "&raw_udid=" + deviceid + "&odin1=" + deviceid;

			// The program waits for this report to finish, but never reads its response.
			WWW reportingad = new WWW(reporturl);
			while (!reportingad.isDone) {
				yield return new WaitForSeconds (0.5f);
			}
		}
	}
		
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Expected layout: a short error code, a byte count, then for each entry a string with a short
	/// length prefix, a status byte and a size byte. For example, a count of 2 runs the loop twice,
	/// and each known code consumes two bytes after its string.
	/// </summary>
	public void DownLoadAdCode(BytesBuffer bb) {
		short errorCode = bb.ReadShort();
		if (errorCode == 0) {
			byte len = bb.ReadByte();
			// Because len is a byte, a reply can carry at most 255 entries.
			for (int i = 0; i < len; i++) {
				// A code that matches none of the branches reads no status or size bytes, so any
				// entries after it are read from the wrong offset.
				string code = bb.ReadStringShortLength();
				if (code.Equals (AdCode.FlurryCode)) {
					GameApp.GetInstance ().FlurryStatus = bb.ReadByte ();
					GameApp.GetInstance ().FlurrySize = bb.ReadByte ();
				} else if (code.Equals (AdCode.SponsorPayCode)) {
					GameApp.GetInstance ().SponsorPayStatus = bb.ReadByte ();
					GameApp.GetInstance ().SponsorPaySize = bb.ReadByte ();
				} else if (code.Equals (AdCode.ChartboostCode)) {
					GameApp.GetInstance ().CharBoostStatus = bb.ReadByte ();
					GameApp.GetInstance ().CharBoostSize = bb.ReadByte ();
				} else if (code.Equals (AdCode.TapjoyCode)) {
					GameApp.GetInstance ().TapJoyStatus = bb.ReadByte ();
					GameApp.GetInstance ().TapJoySize = bb.ReadByte ();
				} else if (code.Equals ("ad005")) {
					GameApp.GetInstance ().AdcolonyStatus = bb.ReadByte ();
					GameApp.GetInstance ().AdcolonySize = bb.ReadByte ();
				} else if (code.Equals ("ad006")) {
					GameApp.GetInstance ().RushStatus = bb.ReadByte ();
					GameApp.GetInstance ().RushSize = bb.ReadByte ();
				} else if (code.Equals ("ad007")) {
					GameApp.GetInstance ().MovieStatus = bb.ReadByte ();
					GameApp.GetInstance ().MovieSize = bb.ReadByte ();
				}
			}
		}
		// This is logged even when the error code is nonzero and no entries were read.
		Debug.Log ("AdCode Finish");
	}
}
