/*
 * Base for a part of a GameUI: Create links the owner and calls OnCreate, and each public call
 * forwards to an overridable hook.
 */
using UnityEngine;

public abstract class GameSubUI
{
	public GameUI mGameUI;

	protected abstract void OnCreate();
	
	public void Create(GameUI gameUI)
	{
		mGameUI = gameUI;
		OnCreate();
	}
	
	public void Destroy()
	{
		// The hook runs before the owner link is cleared.
		OnDestroy();
		mGameUI = null;
	}
	
	protected virtual void OnDestroy()
	{
	}
	
	public void Update()
	{
		OnUpdate();
	}
	
	protected virtual void OnUpdate()
	{
	}

	protected GameUI GetGameUI()
	{
		return mGameUI;
	}

	public void Show()
	{
		OnShow();
	}

	protected virtual void OnShow()
	{
	}

	public void Hide()
	{
		OnHide();
	}

	protected virtual void OnHide()
	{
	}
}
