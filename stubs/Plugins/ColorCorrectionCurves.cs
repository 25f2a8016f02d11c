// Stand-in for Unity 4 Standard Assets' ColorCorrectionCurves image effect: holds its settings (the curves as plain objects, the engine stand-in has no AnimationCurve); nothing is drawn.
using UnityEngine;

public class ColorCorrectionCurves : MonoBehaviour
{
    public enum ColorCorrectionMode { Simple = 0, Advanced = 1 }

    public object redChannel;
    public object greenChannel;
    public object blueChannel;
    public object zCurve;
    public object depthRedChannel;
    public object depthGreenChannel;
    public object depthBlueChannel;
    public float saturation = 1f;
    public bool selectiveCc;
    public ColorCorrectionMode mode = ColorCorrectionMode.Simple;
    public Shader simpleColorCorrectionCurvesShader;
    public Shader colorCorrectionCurvesShader;
    public Shader colorCorrectionSelectiveShader;
}
