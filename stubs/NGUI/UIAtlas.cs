// Stand-in for NGUI 3.0's UIAtlas: holds its material and the list of its sprites.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        foreach (UISpriteData s in spriteList) if (s.name == name) return s;
        return null;
    }
}
