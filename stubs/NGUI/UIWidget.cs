// Stand-in for NGUI 3.0's UIWidget: holds color, alpha, size, depth, pivot and texture; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;
    public Pivot pivot = Pivot.Center;

    public float alpha { get { return color.a; } set { color.a = value; } }

    public virtual Texture mainTexture { get; set; }

    public virtual void MakePixelPerfect() { }
}
