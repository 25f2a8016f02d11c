using UnityEngine;

/// <summary>
/// 切換Shader最大LOD
/// </summary>
public class ModifyShaderMaxLod : MonoBehaviour
{
    public bool isUse = false;
    bool hasChanged = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (isUse == true)
        {
            hasChanged = !hasChanged;
            if (hasChanged == true)
            {
                Shader.globalMaximumLOD = 400;
            }
            else
            {
                Shader.globalMaximumLOD = 600;
            }
        }
    }
}
