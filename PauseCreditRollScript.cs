/*
 * Pauses the credit roll at mid-screen: once this object's y reaches AnchorMiddle's, the roll
 * tween is disabled for PauseTime seconds of real time and then re-enabled.
 */
using UnityEngine;

public class PauseCreditRollScript : MonoBehaviour
{
    public TweenPosition StaffRolling;
    public Transform AnchorMiddle;
    public float PauseTime = 5.0f;
    private float mStartPauseTime;
    private bool mReadyToPause = false;
        
    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;
        if (pos.y >= AnchorMiddle.position.y)
        {
            if (mReadyToPause == false)
            {
                StaffRolling.enabled = false;
                mReadyToPause = true;
                mStartPauseTime = Time.realtimeSinceStartup;
            }
            else if (true == mReadyToPause && false == StaffRolling.enabled)
            {
                // Example: reaching the anchor at 12.0 s with PauseTime 5 resumes the roll on the
                // first frame at or after 17.0 s; the flag resets only when the object drops below
                // the anchor again.
                if ((Time.realtimeSinceStartup - mStartPauseTime) >= PauseTime)
                    StaffRolling.enabled = true;
            }
            
        }
        else
            mReadyToPause = false;
    }
}
