// Stand-in for Unity 4 Standard Assets' GlowEffect image effect: holds its settings; nothing is drawn.
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
    public float glowIntensity = 1.5f;
    public int blurIterations = 3;
    public float blurSpread = 0.7f;
    public Color glowTint = new Color(1f, 1f, 1f, 0f);
    public Shader compositeShader;
    public Shader blurShader;
    public Shader downsampleShader;
}
