// Stand-in for NGUI 3.0's UIPanel: holds alpha, depth and clipping; IsVisible tests a point against the clip rectangle.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public int depth;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector4 clipRange;

    public bool IsVisible(Vector3 worldPos)
    {
        if (clipping == UIDrawCall.Clipping.None) return true;
        Vector3 a = transform.TransformPoint(new Vector3(clipRange.x - clipRange.z * 0.5f, clipRange.y - clipRange.w * 0.5f, 0f));
        Vector3 b = transform.TransformPoint(new Vector3(clipRange.x + clipRange.z * 0.5f, clipRange.y + clipRange.w * 0.5f, 0f));
        return worldPos.x >= Mathf.Min(a.x, b.x) && worldPos.x <= Mathf.Max(a.x, b.x)
            && worldPos.y >= Mathf.Min(a.y, b.y) && worldPos.y <= Mathf.Max(a.y, b.y);
    }
}
