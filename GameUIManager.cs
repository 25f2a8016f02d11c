/*
 * Keeps a stack of open screens, with the last element of mUiList topmost, and applies queued
 * requests once per frame. LoadUI, HideUI and RemoveUI only append to lists. Update then hides,
 * then destroys, then loads, in that order, and clears every queue. Loading creates a screen from
 * a Resources prefab if none with that status exists. Otherwise it moves the existing screen to
 * the top, reactivates it and gives it the new bundle.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIManager : MonoBehaviour 
{
	private static GameUIManager Instance;
	
	/// <summary>
	/// Open screens in stacking order, at most one per status, since loading reuses an existing
	/// entry instead of adding another.
	/// </summary>
	private List<GameUI> mUiList;

	/// <summary>
	/// Parallel queues filled together by LoadUI, so index i in each list belongs to the same
	/// request.
	/// </summary>
	private List<GameUIStatus> mNextStatusList = new List<GameUIStatus>();
	private List<GameUIStatus> mRemovedStatusList = new List<GameUIStatus>();
	private List<GameUIStatus> mHiddenStatusList = new List<GameUIStatus>();

	private List<GameUIBundle> mNextGameUIBundleList = new List<GameUIBundle>();

	private List<GameUIListener> mNextGameUIListenerList = new List<GameUIListener>();

	void Awake()
	{
		mUiList = new List<GameUI>();
		Instance = this;
	}

	public static GameUIManager GetInstance()
	{
		return Instance;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	// Update is called once per frame
	void Update()
	{
		// 隐藏
		foreach (GameUIStatus status in mHiddenStatusList)
		{
			if (status != GameUIStatus.None)
			{
				GameUI uiExsit = GetUI(mUiList, status);
				if (uiExsit != null)
				{
					// Hidden screens stay in mUiList, so a later LoadUI of the same status
					// reactivates the object instead of creating a new one.
					uiExsit.gameObject.SetActive(false);
				}
			}
		}
		mHiddenStatusList.Clear();

		// 删除
		foreach (GameUIStatus status in mRemovedStatusList)
		{
			if (status != GameUIStatus.None)
			{
				GameUI uiExsit = GetUI(mUiList, status);
				if (uiExsit != null)
				{
					mUiList.Remove(uiExsit);
					UnityEngine.Object.Destroy(uiExsit.gameObject);
				}
			}
		}
		mRemovedStatusList.Clear();

		for (int i = 0; i < mNextStatusList.Count; i++)
		{
			GameUIStatus nextStatus = mNextStatusList[i];
			GameUIBundle nextGameUIBundle = mNextGameUIBundleList[i];
			GameUIListener nextGameUIListener = mNextGameUIListenerList[i];
			if (nextStatus != GameUIStatus.None)
			{
				GameUI uiExsit = GetUI(mUiList, nextStatus);
				
				// 只允许创建在当前最上层的界面
				if (mUiList.Count < 1 || !mUiList[mUiList.Count - 1].Equals(uiExsit) || !uiExsit.gameObject.activeSelf)
				{
					if (uiExsit == null)
					{
						uiExsit = CreateUI(nextStatus);
						uiExsit.InitUI(nextStatus);
						uiExsit.SetGameUIBundle(nextGameUIBundle);
						uiExsit.SetListener(nextGameUIListener);
						mUiList.Add(uiExsit);
					}
					else
					{
						mUiList.Remove(uiExsit);
						
						if (!uiExsit.gameObject.activeSelf)
						{
							uiExsit.gameObject.SetActive(true);
						}
						
						// Only the bundle is refreshed for an existing screen; the listener it was
						// created with is kept.
						uiExsit.SetGameUIBundle(nextGameUIBundle);
						mUiList.Add(uiExsit);
					}
				}
			}
		}
		mNextStatusList.Clear();
		mNextGameUIBundleList.Clear();
		mNextGameUIListenerList.Clear();
	}
	
	private GameUI CreateUI(GameUIStatus gameUIStatus)
	{
		GameObject item = null;
		GameObject uiObject = null;

		switch (gameUIStatus)
		{
			case GameUIStatus.UIRader:
			{
				if (GameApp.GetInstance().GetGameMode().IsVSMode())
				{
					item = Resources.Load("UI/HUD/MiniMap/Prefab/PVPRadar") as GameObject;
				}
				else
				{
					item = Resources.Load("UI/HUD/MiniMap/Prefab/UIDemoMap") as GameObject;
				}
				// Radar prefabs and the VS HUD are spawned at y = -1000 rather than at the origin.
				uiObject = UnityEngine.Object.Instantiate(item, Vector3.up * -1000, Quaternion.identity) as GameObject;
				break;
			}
			case GameUIStatus.HUD:
			{
				bool isPad = false;
				float ratio = (float)Screen.width / Screen.height;
				// Aspect ratios up to 12/9 + 0.05 (about 1.383) pick the pad layout; for example
				// 2048x1536 gives 1.333 and uses it, while 1920x1080 gives 1.778 and does not.
				if (ratio <= 12f/9f + 0.05f)
				{
					isPad = true;
				}

				if (GameApp.GetInstance().GetGameMode().IsSingle() || GameApp.GetInstance().GetGameMode().IsCoopMode())
				{
					if (isPad)
					{
						item = Resources.Load("UI/HUD/BattleHUD/Prefab/BattleHUD_Pad") as GameObject;
					}
					else
					{
						item = Resources.Load("UI/HUD/BattleHUD/Prefab/BattleHUD") as GameObject;
					}
					uiObject = UnityEngine.Object.Instantiate(item) as GameObject;
				}
				else if (GameApp.GetInstance().GetGameMode().IsVSMode())
				{
					if (isPad)
					{
						item = Resources.Load("UI/HUD/OnlineHUD/Prefab/OnlineHUD_Pad") as GameObject;
					}
					else
					{
						item = Resources.Load("UI/HUD/OnlineHUD/Prefab/OnlineHUD") as GameObject;
					}
					uiObject = UnityEngine.Object.Instantiate(item, Vector3.up * -1000, Quaternion.identity) as GameObject;
				}
				break;
			}
			case GameUIStatus.StoryDialog:
			{
				item = Resources.Load("UI/HUD/FightDialog/Prefab/UIStoryDialog") as GameObject;
				uiObject = UnityEngine.Object.Instantiate(item) as GameObject;
				break;
			}
		}
		
		// Any other status, or a HUD in a mode that is neither single, coop nor VS, leaves
		// uiObject null, so an error is logged.
		if (uiObject == null)
		{
			Debug.LogError("Can't find UI '" + gameUIStatus + "'");
			return null;
		}
		
		return uiObject.GetComponent<GameUI>();
	}
	
	private GameUI GetUI(List<GameUI> list, GameUIStatus status)
	{
		foreach (GameUI ui in list)
		{
			if (status == ui.UIStatus)
				return ui;
		}
		return null;
	}

	public void LoadUI(GameUIStatus status, GameUIBundle bundle, GameUIListener listener)
	{
		mNextStatusList.Add(status);
		mNextGameUIBundleList.Add(bundle);
		mNextGameUIListenerList.Add(listener);
	}

	public void LoadUI(GameUIStatus status, GameUIBundle bundle)
	{
		LoadUI(status, bundle, null);
	}
	
	public void LoadUI(GameUIStatus status)
	{
		LoadUI(status, null);
	}
	
	public void RemoveUI(GameUIStatus status)
	{
		mRemovedStatusList.Add(status);
	}

	public void RemoveUI(GameUI gameUI)
	{
		RemoveUI(gameUI.UIStatus);
	}
	
	public void HideUI(GameUIStatus status)
	{
		mHiddenStatusList.Add(status);
	}
	
	public void HideUI(GameUI gameUI)
	{
		HideUI(gameUI.UIStatus);
	}
	
	public GameUI GetGameUI(GameUIStatus status)
	{
		return GetUI(mUiList, status);
	}

	public void LoadHUD(HUDBase.HUDType hudType)
	{
		GameUIBundle bunlde = new GameUIBundle();
		bunlde.Add("HUDType", hudType);
		LoadUI(GameUIStatus.HUD, bunlde);
	}

	public void LoadStoryDialog(List<UIDialogData> list)
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		UserState userState = GameApp.GetInstance().GetUserState();
		// Defaults to true when there is no game world, so in that case the skip setting cannot
		// suppress the dialog.
		bool firstComplete = true;
		if (gameWorld != null)
		{
			firstComplete = gameWorld.GetFirstComplete();
		}
		bool skipDialog = userState.GetSkipDialog();
		// The dialog is queued only when it is not being skipped and the game is in single mode on
		// Easy difficulty; otherwise the call does nothing.
		if (firstComplete || !skipDialog)
		{
			if (userState.GetSelectedDifficultMode() == EDifficultMode.ROOKIE &&
			    GameApp.GetInstance().GetGameMode().IsSingle())
			{
				GameUIBundle bunlde = new GameUIBundle();
				bunlde.Add(UIStoryDialog.BUNDLE_KEY_STORY_DIALOG, list);
				LoadUI(GameUIStatus.StoryDialog, bunlde);
			}
		}
	}
}
