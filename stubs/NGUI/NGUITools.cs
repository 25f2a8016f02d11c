// Stand-in for NGUI 3.0's NGUITools: the static helpers the game calls.
using UnityEngine;

public static class NGUITools
{
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
    }
}
