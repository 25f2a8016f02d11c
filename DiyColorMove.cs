/*
 * Drives a scanning color stripe on this object's material. Start writes the stripe half-width and
 * scan axis to the _Width and _RollFromX shader properties. Update advances _Roll by speed per
 * second, wrapping it to above 0 and at most 1. Width or axis are written again only when their
 * public fields change.
 */
using UnityEngine;

public class DiyColorMove : MonoBehaviour 
{
    private float value = 0 ;
    private Material mMat;
    public float speed = 0.1f;
    public float colorHalfWidth = 0.02f;
    private float originWidth = 0;

    public bool scanFromX = true;
    private bool originScan = false;
	// Use this for initialization
	void Start () 
    {
        // Reading .material gives this renderer its own material instance, so the values set here
        // change only this object.
        mMat = gameObject.GetComponent<MeshRenderer>().material;
        if(mMat == null)
        {
            enabled = false;
        }

        if(mMat.HasProperty("_Width"))
        {
            mMat.SetFloat("_Width", colorHalfWidth);
        }
        else
        {
            enabled = false;
        }

        if(mMat.HasProperty("_RollFromX"))
        {
            if(scanFromX)
            {
                mMat.SetFloat("_RollFromX", 1);
            }
            else
            {
                mMat.SetFloat("_RollFromX",0);
            }
        }
        else
        {
            enabled = false;
        }

        originWidth = colorHalfWidth;
        originScan = scanFromX;
	}

    // Update is called once per frame
    void Update()
    {

        if (mMat.HasProperty("_Roll"))
        {
            value += Time.deltaTime * speed;
            // The loops wrap value: for example, 1.03 becomes 0.03, -0.2 becomes 0.8, and exactly
            // 0 becomes 1.
            while (value >= 1)
            {
                value--;
            }

            while (value <= 0)
            {
                value++;
            }

            mMat.SetFloat("_Roll", value);
        }
        // originWidth and originScan hold the last values sent, so the material is written only
        // when an Inspector edit changes them.
        if(originWidth != colorHalfWidth)
        {
            mMat.SetFloat("_Width", colorHalfWidth);
            originWidth = colorHalfWidth;
        }

        if(originScan!=scanFromX)
        {
            if (mMat.HasProperty("_RollFromX"))
            {
                if (scanFromX)
                {
                    mMat.SetFloat("_RollFromX", 1);
                }
                else
                {
                    mMat.SetFloat("_RollFromX", 0);
                }
            }

            originScan = scanFromX;
        }

    }
}
