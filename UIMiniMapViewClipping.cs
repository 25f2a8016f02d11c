/*
 * Clips a mini-map to a fixed rectangle and keeps markers inside it. The view is moved by shifting
 * the mini-map opposite to the wanted center, and it is turned by rotating the mini-map's parent.
 * LimitSpritePosInClipping then clamps a map position to the visible rectangle in that rotated
 * frame. Awake must run first, since it sets up the clipping panel and the half extents.
 */
using UnityEngine;

public class UIMiniMapViewClipping : MonoBehaviour
{
    [SerializeField]
    private UIMiniMap m_UIMiniMap;

    [SerializeField]
    private Vector2     m_MiniMapViewClipping = new Vector2(200,200);

    /// <summary>
    /// The view center is the negation of the mini-map's local position. To show map point (30,40)
    /// at the panel center, the map sits at (-30,-40), and its z is kept.
    /// </summary>
    private Vector2     mMiniMapViewClippingCenter
    {
        get
        {
            return -m_UIMiniMap.transform.localPosition;
        }
        set
        {
            m_UIMiniMap.transform.localPosition = new Vector3(-value.x, -value.y, m_UIMiniMap.transform.localPosition.z);
        }
    }

    private float       mClippingHalfWidth;
    private float       m_ClippingHalfHeight;

    private UIPanel     mMapPanel;

    void Awake()
    {
        mMapPanel = GetComponent<UIPanel>();
        if (mMapPanel == null)
        {
            mMapPanel = gameObject.AddComponent<UIPanel>();
        }
        mMapPanel.transform.localPosition = Vector3.zero;
        mMapPanel.clipping = UIDrawCall.Clipping.SoftClip;
        SetViewClipping(m_MiniMapViewClipping);

    }

    /// <summary>
    /// The clip rectangle is centered on the panel origin, and its half extents are cached for
    /// clamping.
    /// </summary>
    public void SetViewClipping(Vector2 clipping)
    {
        m_MiniMapViewClipping = clipping;
        mMapPanel.clipRange = new Vector4(0, 0, m_MiniMapViewClipping.x, m_MiniMapViewClipping.y);
        mClippingHalfWidth = m_MiniMapViewClipping.x / 2;
        m_ClippingHalfHeight = m_MiniMapViewClipping.y / 2;
    }

    public void MoveClippingTo(Vector2 pos)
    {
        mMiniMapViewClippingCenter = pos;
    }

    public void RotateClippingTo(float angle)
    {
        m_UIMiniMap.transform.parent.localEulerAngles = new Vector3(m_UIMiniMap.transform.parent.localEulerAngles.x,
                                                                    m_UIMiniMap.transform.parent.localEulerAngles.y,
                                                                    angle);
    }

    public Vector2 LimitSpritePosInClipping(Vector2 pos)
    {
        return LimitSpritePosInClipping(pos, Vector2.one);
    }

    /// <summary>
    /// Turns the offset from the view center into the view frame by adding the parent's z angle. It
    /// clamps each axis to the half extents divided by ratio, then turns the result back. For
    /// example, with a 200 by 200 clip, center (0,0), angle 0 and pos (150,50), x clamps to 100,
    /// giving (100,50).
    /// </summary>
    public Vector2 LimitSpritePosInClipping(Vector2 pos, Vector2 ratio)
    {
        float angle = m_UIMiniMap.transform.parent.localEulerAngles.z;
        float distance = Vector2.Distance(mMiniMapViewClippingCenter, pos);
        float MapAngle = GetAngleHorizontal(mMiniMapViewClippingCenter, pos);

        float localX = Mathf.Cos((MapAngle + angle) * Mathf.PI / 180) * distance;
        float localY = Mathf.Sin((MapAngle + angle) * Mathf.PI / 180) * distance;

        float halfWidth = mClippingHalfWidth / ratio.x;
        float halfHeight = m_ClippingHalfHeight / ratio.y;

        if (localX > halfWidth)
            localX = halfWidth;

        if (localX < -halfWidth)
            localX = -halfWidth;

        if (localY > halfHeight)
            localY = halfHeight;

        if (localY < -halfHeight)
            localY = -halfHeight;


        distance = Vector2.Distance(Vector2.zero, new Vector2(localX, localY));
        MapAngle = GetAngleHorizontal(Vector2.zero, new Vector2(localX, localY));

        localX = Mathf.Cos((MapAngle - angle) * Mathf.PI / 180) * distance;
        localY = Mathf.Sin((MapAngle - angle) * Mathf.PI / 180) * distance;

        return new Vector2(mMiniMapViewClippingCenter.x + localX, mMiniMapViewClippingCenter.y + localY);
    }

    /// <summary>
    /// Returns the angle in degrees from center to target, with right 0, up 90 and left 180. A
    /// vertical or zero offset returns 90, or -90 when pointing down. Any other offset falls from 0
    /// up to 360.
    /// </summary>
    public float GetAngleHorizontal(Vector2 center, Vector2 target)
    {
        float dx = target.x - center.x;
        float dy = target.y - center.y;

        if (dx == 0f)
        {
            if (dy < 0)
                return (-90f);
            else
                return (90f);
        }

        float dir = Mathf.Atan(dy / dx) * 180 / Mathf.PI;
        if (dx < 0)
            dir += 180;
        else
        {
            dir += 360;
            dir %= 360;
        }
        return dir;
    }
}
