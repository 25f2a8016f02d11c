using System;
using UnityEngine;
[Serializable]
public partial class AnimationUV2 : MonoBehaviour
{
    public float speed;

    public AnimationUV2()
    {
        speed = 0.5f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float num = renderer.material.mainTextureOffset.x + (speed * Time.deltaTime);
        Vector2 mainTextureOffset = renderer.material.mainTextureOffset;
        mainTextureOffset.x = num;
        renderer.material.mainTextureOffset = mainTextureOffset;
        if (renderer.material.mainTextureOffset.x > 1)
        {
            int num2 = 0;
            Vector2 mainTextureOffset2 = renderer.material.mainTextureOffset;
            mainTextureOffset2.x = num2;
            renderer.material.mainTextureOffset = mainTextureOffset2;
        }
        if (renderer.material.mainTextureOffset.x < 0)
        {
            int num3 = 1;
            Vector2 mainTextureOffset3 = renderer.material.mainTextureOffset;
            mainTextureOffset3.x = num3;
            renderer.material.mainTextureOffset = mainTextureOffset3;
        }
    }

    public virtual void Main()
    {
    }
}
