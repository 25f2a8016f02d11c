/*
 * Loads a scene asynchronously in a coroutine and keeps a loading-finished flag. StartLoadLevel
 * clears the flag. It is set again when a menu-type load completes, and for any other level type
 * only when OnLoadingFinished is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelBehaviorScript : MonoBehaviour
{
    AsyncOperation async;
    private bool mIsLoadingFinished = true;

    public IEnumerator LoadLevel(string levelName)
    {
        async = Application.LoadLevelAsync( levelName );
        yield return async;
        if (GameWorld.NextLevelType == ELevelType.MENU)
        {
            mIsLoadingFinished = true;
        }
    }

    public void StartLoadLevel(string levelName)
    {
        mIsLoadingFinished = false;
        StartCoroutine(LoadLevel(levelName));
    }

    public void OnLoadingFinished()
    {
        mIsLoadingFinished = true;
    }

    public bool IsLoadingFinished()
    {
        return mIsLoadingFinished;
    }
}
