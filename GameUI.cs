/*
 * Base class for in-game menus, which subclasses extend through the OnInit, OnUIUpdate, OnShow,
 * OnHide and OnClickThumb hooks. Sub-panels registered with LoadSubUI are created against this
 * menu and then follow its lifecycle. They are updated every frame, shown and hidden on enable and
 * disable, and destroyed with the menu. On destroy the listener, if one is set, is told which
 * status closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI : MonoBehaviour
{
	private GameUIStatus mUIStatus = GameUIStatus.None;
	private GameUIBundle mGameUIBundle;
	private GameUIListener mGameUIListener;
	private List<GameSubUI> mSubUIList = new List<GameSubUI>();

	public GameUIStatus UIStatus
	{
		get { return mUIStatus; }
	}

	public void InitUI(GameUIStatus status)
	{
		mUIStatus = status;
	}

	public void SetGameUIBundle(GameUIBundle bundle)
	{
		// OnInit runs each time a bundle is set, so setting a bundle twice runs the hook twice.
		mGameUIBundle = bundle;
		OnInit(mGameUIBundle);
	}

	public void SetListener(GameUIListener listener)
	{
		mGameUIListener = listener;
	}

	protected virtual void OnInit(GameUIBundle bundle)
	{
	}

	protected virtual void OnUIUpdate()
	{
	}

	protected virtual void OnShow()
	{
	}

	protected virtual void OnHide()
	{
	}

	protected virtual void OnClickThumb(GameObject go)
	{
	}

	protected void AddButtonListener(GameObject button)
	{
		UIEventListener.Get(button).onClick += OnClickThumb;
	}

	protected void LoadSubUI(GameSubUI subUI)
	{
		subUI.Create(this);
		mSubUIList.Add(subUI);
	}

	void Update()
	{
		OnUIUpdate();
		foreach (GameSubUI subUI in mSubUIList)
		{
			subUI.Update();
		}
	}

	void OnEnable()
	{
		OnShow();
		foreach (GameSubUI subUI in mSubUIList)
		{
			subUI.Show();
		}
	}

	void OnDisable()
	{
		OnHide();
		foreach (GameSubUI subUI in mSubUIList)
		{
			subUI.Hide();
		}
	}

	void OnDestroy()
	{
		foreach (GameSubUI subUI in mSubUIList)
		{
			subUI.Destroy();
		}
		mSubUIList.Clear();
		if (mGameUIListener != null)
		{
			mGameUIListener.OnMenuClose(mUIStatus);
		}
	}
}
