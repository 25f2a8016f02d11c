/*
 * Scrolls the renderer's main texture sideways each frame and keeps the x offset between 0 and 1.
 */
using System;
using UnityEngine;
[Serializable]
public class AnimationUV2 : MonoBehaviour
{
    public float speed;

    public AnimationUV2()
    {
        // Default scroll rate in texture widths per second, since Update adds speed times the
        // frame time; at 0.5 one full cycle takes two seconds.
        speed = 0.5f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float offsetX = renderer.material.mainTextureOffset.x + (speed * Time.deltaTime);
        Vector2 mainTextureOffset = renderer.material.mainTextureOffset;
        mainTextureOffset.x = offsetX;
        renderer.material.mainTextureOffset = mainTextureOffset;
        // Any overshoot past 1 resets to exactly 0 and drops the remainder.
        if (renderer.material.mainTextureOffset.x > 1)
        {
            Vector2 wrappedOffset = renderer.material.mainTextureOffset;
            wrappedOffset.x = 0;
            renderer.material.mainTextureOffset = wrappedOffset;
        }
        // Only a negative speed reaches this, scrolling the other way and jumping back to 1.
        if (renderer.material.mainTextureOffset.x < 0)
        {
            Vector2 wrappedOffset = renderer.material.mainTextureOffset;
            wrappedOffset.x = 1;
            renderer.material.mainTextureOffset = wrappedOffset;
        }
    }

    public virtual void Main()
    {
    }
}
