/*
 * Extends the shadow receiver for parallax materials. Init switches the shader suffix to
 * _Parallax_Shadow, and the ChangeMaterial hook pushes the normal map, height map, light direction
 * and parallax amount into each swapped material.
 */
using UnityEngine;

public class POMShadowReceiver : ShadowReceiver
{
    public Texture normalMap;
    public Texture heightMap;
    public Vector4 lightDir = new Vector4(0, 2.97f, 2.07f, 0);
    public float _Parallax = 0.045f;

    protected override void ChangeMaterial(Material mat)
    {
        mat.SetTexture("_BumpMap", normalMap);
        mat.SetTexture("_ParallaxMap", heightMap);
        mat.SetVector("_LightDir", lightDir);
        mat.SetFloat("_Parallax", _Parallax);
    }

    protected override void Init()
    {
        shaderSuffix = "_Parallax_Shadow";
    }
}
