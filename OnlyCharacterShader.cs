/*
 * Sets _useCustomColor and, when enabled, _paintColor on this renderer's material at start, then
 * sweeps _lightRate between 0 and 1 every frame; missing properties are logged or skipped.
 */
using UnityEngine;

public class OnlyCharacterShader : MonoBehaviour
{
    public bool useCustomColor = false;
    Material mat;
    public Color customColor;
    public float value = 0f;
    public float Speed = 1.0F;
    void Start()
    {
        // Reading renderer.material gives this object its own material copy, so other renderers
        // stay unchanged.
        mat = renderer.material;
        if (mat == null)
        {
            this.enabled = false;
            return;
        }
        if (mat.HasProperty("_useCustomColor"))
        {
            if (useCustomColor)
            {
                mat.SetFloat("_useCustomColor", 1);
                if (mat.HasProperty("_paintColor"))
                {
                    mat.SetColor("_paintColor", customColor);
                }
            }
            else
            {
                mat.SetFloat("_useCustomColor", 0);
            }
        }
        else
        {
            Debug.Log("there is no this property : _useCustomColor");
        }

        if (mat.HasProperty("_lightRate"))
        {
            mat.SetFloat("_lightRate", value);
        }
        else
        {
            Debug.Log("there is no this property : _lightRate");
        }
    }

    void Update()
    {
        // At Speed 1, time 0.4 gives 0.4 and time 1.4 gives 0.6: one rise and fall every 2/Speed
        // seconds.
        value = Mathf.PingPong(Time.time * Speed, 1);

        if (mat.HasProperty("_lightRate"))
        {
            mat.SetFloat("_lightRate", value);
        }
    }
}
