/*
 * Pairs a UISprite with a string key; at wake it falls back to a UISprite on this object and
 * removes itself if there is none.
 */
using UnityEngine;

/// <summary>
/// 把 UISprite 和一個索引值結合
/// 精靈更換管理器可以對這個來操作。
/// </summary>
public class UISpriteBundle : MonoBehaviour {

    /// <summary>
    /// UISprite
    /// </summary>
    public UISprite sprite;

    /// <summary>
    /// key
    /// </summary>
    public string key = string.Empty;

    /// <summary>
    /// 喚醒
    /// </summary>
    void Awake()
    {
        if (sprite == null)
        {
            sprite = GetComponent<UISprite>();
            if (sprite == null)
            {
                Destroy(this);
            }
        }    
    }
}
