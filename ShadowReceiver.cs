/*
 * Swaps an object's materials for shadow-receiving variants and feeds them the shadow camera's
 * render texture and a projection matrix. ChangeTexture or ChangeMaterial must run first to find
 * the camera named ShadowCamera; until then OnWillRenderObject does nothing. Subclasses set the
 * shader suffix in Init and add per-material properties through the protected ChangeMaterial hook.
 * On low quality Awake disables the component and skips Init.
 */
using UnityEngine;

public class ShadowReceiver : MonoBehaviour
{
    /// <summary>
    /// Cached on first lookup by name so later calls skip scanning every camera.
    /// </summary>
    Camera shadow_cam;
    public float _ShadowDarkness = 0.45f;
    public Vector4 _ShadowColor = new Vector4(0.15294118f, 0.10980392f, 0.03137255f, 1.0f);
    /// <summary>
    /// Appended to the current shader name to find the shadow variant, for example Diffuse becomes
    /// Diffuse_Shadow.
    /// </summary>
    protected string shaderSuffix = "_Shadow";
    void Awake()
    {
        if( GameApp.GetInstance().GetUserState().IsLowQuality() )
        {
            enabled = false;
            return;
        }
        Init();
    }

    /// <summary>
    /// Loose comparison with 0.01 tolerance, so 1.004 and 1.0 count as equal.
    /// </summary>
    private bool Equal(float a, float b)
    {
        return Mathf.Abs(a - b) < 0.01f;
    }

    /// <summary>
    /// Fast way to change this object's material w/ one that supporst shadows.
    /// </summary>	

    public void ChangeTexture()
    {
        if (shadow_cam == null)
        {
            for (int i = 0; i < Camera.allCameras.Length; ++i)
            {
                if (Camera.allCameras[i].name == "ShadowCamera")
                {
                    shadow_cam = Camera.allCameras[i];
                    break;
                }
            }
        }
        if (null != shadow_cam)
        {
            // Only the first material's shader name is checked, but the variant is applied to
            // every material slot.
            string name = renderer.material.shader.name;
            // Skipping names that already end with the suffix keeps repeated calls from seeking a
            // doubled name such as Diffuse_Shadow_Shadow.
            if (!name.EndsWith(shaderSuffix))
            {
                // If no shader with that name exists the materials stay as they are, yet the scale
                // nudge below still runs.
                Shader replacement_shader = Shader.Find(name + shaderSuffix);
                if (replacement_shader != null)
                {
                    for (int i = 0; i < renderer.materials.Length; ++i)
                    {
                        renderer.materials[i].shader = replacement_shader;
                        renderer.materials[i].SetTexture("_ShadowMap", shadow_cam.targetTexture);

                        renderer.materials[i].SetFloat("_ShadowDarkness", _ShadowDarkness);
                        renderer.materials[i].SetColor("_ShadowColor", _ShadowColor);
                        // Calls the virtual hook, which does nothing here and is overridden by
                        // subclasses such as the parallax receiver.
                        ChangeMaterial(renderer.materials[i]);
                    }
                }
            }

            Vector3 scale = transform.localScale;
            // A uniform scale above 1 gets y raised by 0.001, for example (2,2,2) becomes
            // (2,2.001,2); uniform scales at or below 1 and non-uniform scales are left alone.
            if (Equal(scale.x, scale.y) && Equal(scale.x, scale.z) && scale.x > 1.0f) {
                transform.localScale = new Vector3(0f, 0.001f, 0f) + scale;
            }
        }
    }

    /// <summary>
    /// Fast way to change this object's material w/ one that supporst shadows.
    /// </summary>	

    public void ChangeMaterial(string newMaterialName)
    {
        // Same camera lookup as ChangeTexture; either method can be the first to fill the cache.
        if (shadow_cam == null) {
            for (int i = 0; i < Camera.allCameras.Length; ++i) {
                if (Camera.allCameras[i].name == "ShadowCamera") {
                    shadow_cam = Camera.allCameras[i];
                    break;
                }
            }
        }
        if (null != shadow_cam) {
            // The name is a Resources path; a missing asset logs an error and leaves the renderer
            // untouched.
            Material mat = Resources.Load(newMaterialName) as Material;
            if(mat == null)
            {
                Debug.LogError("could not find material: " + newMaterialName);
                return;
            }
            // Only the primary material is replaced, and unlike ChangeTexture no darkness, color
            // or subclass hook values are applied.
            renderer.material = mat;
            renderer.material.SetTexture("_ShadowMap", shadow_cam.targetTexture);

            Vector3 scale = transform.localScale;
            if (Equal(scale.x, scale.y) && Equal(scale.x, scale.z) && scale.x > 1.0f)
            {
                transform.localScale = new Vector3(0f, 0.001f, 0f) + scale;
            }
        }
    }

    //this function is called automatically before rendering this object
    public void OnWillRenderObject()
    {
        //Set up required values in the material that will allow it to render shadows.
        //Do it before it is rendered instead of in Update() because we don't want to 
        //unnecessarily waste cycles if this object is not currently in view.
        if (shadow_cam != null)
        {
            Vector3 scale = transform.localScale;
            // Because the nudged y is still within tolerance, (2,2.001,2) counts as uniform and
            // becomes (2,2.002,2) here before inversion.
            if (Equal(scale.x, scale.y) && Equal(scale.x, scale.z))
            {
                if (scale.x > 1.0f)
                {
                    scale.y = scale.y + 0.001f;
                }
                else
                {
                    // Uniform scales at or below 1 use identity, so no scale is removed from the
                    // matrix.
                    scale = new Vector3(1f, 1f, 1f);
                }
            }
            Matrix4x4 scaleMatrix = Matrix4x4.Scale(scale);
            scaleMatrix = scaleMatrix.inverse;
            // Multiplying by the inverse scale takes the chosen scale out of localToWorld, then
            // the shadow camera's view and projection map local positions into shadow space.
            Matrix4x4 realToShadow = shadow_cam.projectionMatrix * shadow_cam.worldToCameraMatrix * renderer.localToWorldMatrix * scaleMatrix;
            Material[] mats = renderer.materials;
            foreach (Material m in mats)
            {
                m.SetMatrix("_LocalToShadowMatrix", realToShadow);
            }
        }
    }

    /// <summary>
    /// Protected hook with the same name as the public string overload but a Material parameter;
    /// the base version does nothing.
    /// </summary>
    protected virtual void ChangeMaterial(Material mat) { }
    protected virtual void Init()
    {
        // Called from Awake only when quality is not low; subclasses override it to choose their
        // own suffix.
        shaderSuffix = "_Shadow";
    }
}
