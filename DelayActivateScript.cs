/*
 * Delays the appearance of an object's children and shows a shadow marker until then. Reset must
 * be called first: it hides the children, starts the clock and places the shadow. Update turns the
 * children on after ActivateTime. With ActivateTime 1 and life 2, the children appear after 1 s,
 * the shadow goes after about 1.3 s and the object is destroyed at 3 s.
 */
using UnityEngine;
using System;

public class DelayActivateScript : MonoBehaviour {

    [NonSerialized]
    public float ActivateTime;
    public float life;

    float mSpawnTime;
    bool mIsActive;

    GameObject mShadow;
	// Update is called once per frame
	void Update () 
    {
        if (mIsActive)
        {
            if (Time.time - mSpawnTime > ActivateTime + life)
            {
                Destroy(gameObject);
            }
            // The shadow stays 0.3 s past activation, so it overlaps briefly with the shown
            // children.
            if(mShadow != null && Time.time - mSpawnTime > ActivateTime + 0.3f)
            {
                Destroy(mShadow);
            }
        }
        else if (Time.time - mSpawnTime > ActivateTime)
        {
            mIsActive = true;
            // Activation happens once, because mIsActive switches Update to the other branch from
            // the next frame on.
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Transform child = gameObject.transform.GetChild(i);
                child.gameObject.SetActive(true);
            }
        }
	}

    public void Reset()
    {
        mIsActive = false;
        mSpawnTime = Time.time;
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Transform child = gameObject.transform.GetChild(i);
            child.gameObject.SetActive(false);
        }

        // The shadow is a separate object, 0.8 scale, placed 0.1 above this object so it is not
        // hidden in the ground.
        GameObject shadow = Resources.Load("_Old/_Effect/Shadow") as GameObject;
        mShadow = Instantiate(shadow) as GameObject;
        mShadow.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        mShadow.transform.position = transform.position + new Vector3(0f, 0.1f, 0f);
    }
}
