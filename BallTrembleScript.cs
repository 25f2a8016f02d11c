/*
 * Makes an object pulse by growing its scale evenly on all axes until the x scale reaches
 * maxScale, then shrinking it until it reaches minScale, and repeating.
 */
using UnityEngine;

public class BallTrembleScript : MonoBehaviour
{
    protected bool increasing;
    public float minScale = 1000;
    public float maxScale = 4000;
    public float scaleSpeed = 0.1f;

    void Start()
    {
        increasing = true;
    }

    void Update()
    {
        if (increasing)
        {
            // The bound is checked before each step, so the scale can pass maxScale or minScale by
            // up to one frame's step.
            if (transform.localScale.x < maxScale)
            {
                // Each axis changes by scaleSpeed units per second, so with the defaults a sweep
                // from 1000 to 4000 takes 30000 seconds.
                transform.localScale += Vector3.one * Time.deltaTime * scaleSpeed;
            }
            else
            {
                increasing = false;
            }
        }
        else
        {
            if (transform.localScale.x > minScale)
            {
                transform.localScale -= Vector3.one * Time.deltaTime * scaleSpeed;
            }
            else
            {
                increasing = true;
            }
        }
    }
}
