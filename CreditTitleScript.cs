/*
 * Slides a highlight sprite in while this transform's y lies between the two anchors, and slides
 * it out once the transform rises above the top anchor. mCanPlayEffect records whether the sprite
 * is in, so each tween starts once per crossing rather than every frame.
 */
using UnityEngine;

public class CreditTitleScript : MonoBehaviour
{
    public UISprite EffectSprite;

    public Transform AnchorBottom;
    public Transform AnchorTop;

    bool mCanPlayEffect = false;

	// Update is called once per frame
	void Update ()
	{
	    if (transform.position.y < AnchorBottom.position.y)
	    {
            if (EffectSprite.transform.localPosition.x < 0)
            {
                // Below the bottom anchor, a sprite left at negative x (after sliding out to
                // -1024) jumps to x 1024, so the next entry slides in from the right.
                EffectSprite.transform.localPosition = new Vector3(1024, 4.7f, 0);
            }

            mCanPlayEffect = false;
	    }
        else if (AnchorBottom.position.y <= transform.position.y && transform.position.y <= AnchorTop.position.y)
	    {
	        if (!mCanPlayEffect)
	        {
	            TweenPosition.Begin(EffectSprite.gameObject, 0.15f, new Vector3(0, 4.7f, 0));
	        }

            mCanPlayEffect = true;
	    }
        else if (transform.position.y > AnchorTop.position.y)
	    {
	        if (mCanPlayEffect)
	        {
                TweenPosition.Begin(EffectSprite.gameObject, 0.15f, new Vector3(-1024, 4.7f, 0));
	        }

	        mCanPlayEffect = false;
	    }
	}
}
