/*
 * Makes a laser beam flicker by swinging the object's local X scale between minScaleX and
 * maxScaleX at scaleSpeed per second. With the defaults, one sweep from 0.03 to 0.06 at 0.1 per
 * second takes 0.3 seconds.
 */
using UnityEngine;

public class LaserTrembleScript: MonoBehaviour {

    protected bool increasing = false;
    public float minScaleX = .03f;
    public float maxScaleX = .06f;
    public float scaleSpeed = 0.1f;

    public LaserTrembleScript()
    {

    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (increasing)
        {
            // The scale moves until it passes a bound, and the direction flips on the next frame.
            // It can overshoot a bound by up to one frame's step.
            if (this.transform.localScale.x < maxScaleX)
            {
                this.transform.localScale += Vector3.right * Time.deltaTime * scaleSpeed;
            }
            else
            {
                increasing = false;
            }
        }
        else
        {
            if (this.transform.localScale.x > minScaleX)
            {
                this.transform.localScale -= Vector3.right * Time.deltaTime * scaleSpeed;
            }
            else
            {
                increasing = true;
            }
        }
	}
}
