/*
 * Wraps a single LevelBehaviorScript on a LevelManager scene object and forwards load requests and
 * finished-state queries to it.
 */
using System;
using UnityEngine;


public class LevelManager
{
    private LevelBehaviorScript mBehavior;

    public LevelManager()
    {
        // Reuses an existing object with that name, so several managers share one behaviour. A
        // newly created object survives scene loads, which keeps its loading coroutine alive.
        GameObject gameObj = GameObject.Find("LevelManager");
        if (gameObj == null)
        {
            gameObj = new GameObject("LevelManager");
            UnityEngine.Object.DontDestroyOnLoad(gameObj);
            gameObj.AddComponent<LevelBehaviorScript>();
        }
        mBehavior = gameObj.GetComponent<LevelBehaviorScript>();
    }

    public void LoadLevel(string levelName)
    {
        mBehavior.StartLoadLevel(levelName);
    }

    public void OnLoadingFinished()
    {
        mBehavior.OnLoadingFinished();
    }

    public bool IsLoadingFinished()
    {
        return mBehavior.IsLoadingFinished();
    }
}
