/*
 * Keeps the in-game and out-of-game UI atlas materials pointed at the texture that the
 * localization manager maps to each material's name. Each texture is loaded from Resources, and
 * the one it replaces is unloaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAtlasManager
{
    public static Material Mat_OutOfGame;
    public static Material Mat_InGame;

    public static void UpdateMatInGame()
    {
        Dictionary<string, string> temp = LocalizationManager.GetInstance().mAtlasPath;
        // A null material or a name with no mapped path leaves the texture unchanged, but unused
        // assets are still unloaded below.
        if (Mat_InGame != null && temp.ContainsKey(Mat_InGame.name))
        {
            string path = temp[Mat_InGame.name];
            Texture2D tex = Resources.Load(path, typeof(Texture2D)) as Texture2D;
            // The old texture is unloaded only when the loaded one differs from it, so a reload
            // that yields the same texture leaves it assigned.
            if (Mat_InGame.mainTexture != null && tex != Mat_InGame.mainTexture)
            {
                Resources.UnloadAsset(Mat_InGame.mainTexture);
                Mat_InGame.mainTexture = tex;
            }
            else if (Mat_InGame.mainTexture == null)
            {
                Mat_InGame.mainTexture = tex;
            }
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Same steps as UpdateMatInGame, applied to Mat_OutOfGame.
    /// </summary>
    public static void UpdateMatOutOfGame()
    {
        Dictionary<string, string> temp = LocalizationManager.GetInstance().mAtlasPath;
        if (Mat_OutOfGame != null && temp.ContainsKey(Mat_OutOfGame.name))
        {
            string path = temp[Mat_OutOfGame.name];
            Texture2D tex = Resources.Load(path, typeof(Texture2D)) as Texture2D;
            if (Mat_OutOfGame.mainTexture != null && tex != Mat_OutOfGame.mainTexture)
            {
                Resources.UnloadAsset(Mat_OutOfGame.mainTexture);
                Mat_OutOfGame.mainTexture = tex;
            }
            else if (Mat_OutOfGame.mainTexture == null)
            {
                Mat_OutOfGame.mainTexture = tex;
            }
        }
        Resources.UnloadUnusedAssets();
    }
}
