/*
 * The game's hub, one instance for the whole run. It owns the user state, the game mode, the world
 * of the current level, the links to the game server and the web servers and the UI phase, and it
 * keeps the device ids and the ad and app switches the start-up scripts fetch. The save file is
 * SAVE_FILE_NAME under Application.persistentDataPath: the record version string, then the bytes
 * of the newest record. Load returns 0 when the save was read, 1 when there is none, 2 when its
 * version is unknown and 3 when it is damaged. Mithril granted by an offer before the user state is
 * loaded waits in Loop until the game has started.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class GameApp
{
	public static string SAVE_FILE_NAME = "UserState.dat";

	protected static GameApp instance;

	public static bool IsVideo;

	protected UserState mUserState;
	protected GameMode mGameMode = new GameMode();
	protected GameWorld mGameWorld;
	protected NetworkManager mNetworkManager;
	protected WWWManager mWWWManager;
	protected UIStateManager mUIStateManager;
	protected LevelManager mLevelManager;
	protected GameAppScript mGameAppScript;
	protected int mMithrilFromTapjoy;

	public string UUID = string.Empty;
	public string ADSUUID = string.Empty;
	public string IDFA = string.Empty;
	public string MacAddress = string.Empty;
	public string DataPath = string.Empty;

	public byte AppStatus;
	public int Base64MinLength;
	public bool isAdCodeDownloaded;
	public bool isAdInitFinished;
	public bool isMainMenuLoaded;
	public bool httpRequestSent;

	public byte IapColorPackStatus;
	public byte FlurryStatus;
	public byte FlurrySize;
	public byte SponsorPayStatus;
	public byte SponsorPaySize;
	public byte CharBoostStatus;
	public byte CharBoostSize;
	public byte TapJoyStatus;
	public byte TapJoySize;
	public byte AdcolonyStatus;
	public byte AdcolonySize;
	public byte RushStatus;
	public byte RushSize;
	public byte MovieStatus;
	public byte MovieSize;
	public byte COAStatus;
	public byte COASize;
	public byte AppLovinStatus;
	public byte AppLovinSize;
	public byte BHStatus;
	public byte BHSize;
	public byte YouMiStatus;
	public byte YouMiSize;
	public byte NativeXStatus;
	public byte NativeXSize;
	public byte NativeXVideoStatus;
	public byte NativeXVideoSize;

	public static GameApp GetInstance()
	{
		if (instance == null)
		{
			instance = new GameApp();
		}
		return instance;
	}

	public UserState GetUserState()
	{
		if (mUserState == null)
		{
			mUserState = new UserState();
		}
		return mUserState;
	}

	public GameMode GetGameMode()
	{
		return mGameMode;
	}

	public GameWorld GetGameWorld()
	{
		return mGameWorld;
	}

	public void CreateGameWorld()
	{
		mGameWorld = new GameWorld();
		mGameWorld.Init();
	}

	public void ClearGameWorld()
	{
		mGameWorld = null;
	}

	public bool IsInGameScene()
	{
		return mGameWorld != null;
	}

	public NetworkManager GetNetworkManager()
	{
		return mNetworkManager;
	}

	public void CreateNetwork(string ip, int port)
	{
		mNetworkManager = new NetworkManager(ip, port);
	}

	public void DestoryNetWork()
	{
		if (mNetworkManager != null)
		{
			mNetworkManager.CloseConnection();
			mNetworkManager = null;
		}
	}

	public bool IsConnectedToServer()
	{
		return mNetworkManager != null && mNetworkManager.IsConnected();
	}

	public bool IsConnectedToInternet()
	{
		return true;
	}

	public WWWManager GetWWWManager()
	{
		if (mWWWManager == null)
		{
			mWWWManager = new WWWManager();
		}
		return mWWWManager;
	}

	public UIStateManager GetUIStateManager()
	{
		if (mUIStateManager == null)
		{
			mUIStateManager = new UIStateManager();
		}
		return mUIStateManager;
	}

	public LevelManager GetLevelManager()
	{
		if (mLevelManager == null)
		{
			mLevelManager = new LevelManager();
		}
		return mLevelManager;
	}

	public void CreateGameAppScript()
	{
		if (mGameAppScript == null)
		{
			GameObject obj = new GameObject("GameApp");
			UnityEngine.Object.DontDestroyOnLoad(obj);
			mGameAppScript = obj.AddComponent<GameAppScript>();
		}
	}

	public void Loop(float deltaTime)
	{
		if (mMithrilFromTapjoy > 0 && isGameStart())
		{
			int mithril = mMithrilFromTapjoy;
			mMithrilFromTapjoy = 0;
			mUserState.AddMithril(mithril);
			mUserState.AnalysisManager.AddADMithrilAnalysis(mithril);
			Save();
		}
	}

	public void LateLoop(float deltaTime)
	{
	}

	public bool isGameStart()
	{
		return mUserState != null && mUserState.bInit;
	}

	public void SetMithrilFromTapjoy(int mithril)
	{
		mMithrilFromTapjoy += mithril;
	}

	public void StartHttpRequestThread()
	{
		if (httpRequestSent)
		{
			return;
		}
		httpRequestSent = true;
		CreateGameAppScript();
		mGameAppScript.StartCoroutine(RequestOfferReward());
	}

	protected IEnumerator RequestOfferReward()
	{
		WWW www = new WWW("http://ads.example:8088/AdvertServer/GetOfferReward?appcode=ag006&udid=" + UUID);
		yield return www;
		if (www.error == null)
		{
			BytesBuffer bb = new BytesBuffer(www.bytes);
			if (bb.ReadShort() == 0)
			{
				int mithril = bb.ReadInt();
				Debug.Log("offer reward for " + UUID + ": " + mithril);
				SetMithrilFromTapjoy(mithril);
			}
		}
	}

	public string GetSavePath()
	{
		return Application.persistentDataPath + "/" + SAVE_FILE_NAME;
	}

	public void Save()
	{
		try
		{
			BytesBuffer bb = new BytesBuffer(4096);
			bb.AddString(Record120.mVersion);
			bb.AddBytes(RecordFactory.CreateRecord(Record120.mVersion, GetUserState()).SaveBytesBuffer().GetBytes());
			File.WriteAllBytes(GetSavePath(), bb.GetBytes());
		}
		catch (Exception e)
		{
			Debug.LogError("Save failed: " + e.Message);
		}
	}

	public byte Load()
	{
		string path = GetSavePath();
		if (!File.Exists(path))
		{
			return 1;
		}
		try
		{
			BytesBuffer bb = new BytesBuffer(File.ReadAllBytes(path));
			string version = bb.ReadString();
			IRecordset record = RecordFactory.CreateRecord(version, GetUserState());
			if (record == null)
			{
				Debug.LogError("Unknown save version " + version);
				return 2;
			}
			record.LoadBytesBuffer(bb);
			return 0;
		}
		catch (Exception e)
		{
			Debug.LogError("Load failed: " + e.Message);
			return 3;
		}
	}
}
