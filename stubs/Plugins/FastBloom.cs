// Stand-in for Unity 4 Standard Assets' FastBloom image effect: holds its settings; nothing is drawn.
using UnityEngine;

public class FastBloom : MonoBehaviour
{
    public enum Resolution { Low = 0, High = 1 }
    public enum BlurType { Standard = 0, Sgx = 1 }

    public float threshhold = 0.25f;
    public float intensity = 0.75f;
    public float blurSize = 1f;
    public Resolution resolution = Resolution.Low;
    public int blurIterations = 1;
    public BlurType blurType = BlurType.Standard;
    public Shader fastBloomShader;
}
