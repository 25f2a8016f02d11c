/*
 * Swings the object about a fixed axis relative to its start rotation. It turns at a constant
 * angular speed until the offset passes maxAngle, clamps there and waits maxStayTime seconds, then
 * reverses direction. Start derives the speed and the axis, and Update alternates between a moving
 * phase and a holding phase.
 */
using UnityEngine;

public class SwingScript : MonoBehaviour {
	public Vector3 rotationSpeed = new Vector3(0, 0, 50);
	public float maxAngle = 45;
	public float maxStayTime = 2;
	private float mCurrentAngle = 0;
	private int mDirectionFactor;
	private Vector3 mAngleDirection;
	private float mAngleSpeed;
	private Quaternion mStartRotation;
	private float mStartStayTime;
	private float mStartSwingTime;
	private bool mIsStay;
	// Use this for initialization
	void Start () {
		mStartRotation = transform.rotation;
		mIsStay = false;
		mDirectionFactor = 1;
		// For (0,0,50) this yields 50 degrees per second about the unit axis (0,0,1).
		mAngleSpeed = rotationSpeed.magnitude;
		if(mAngleSpeed > 0){
			mAngleDirection = rotationSpeed / mAngleSpeed;
		}else{
			mAngleDirection = Vector3.zero;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(mIsStay){
			if(Time.time - mStartStayTime > maxStayTime){
				mIsStay = false;
				mDirectionFactor = -mDirectionFactor;
			}
		}else{
			float angle = mCurrentAngle + mDirectionFactor * mAngleSpeed * Time.deltaTime;
			if(Mathf.Abs(angle) > maxAngle){
				mIsStay = true;
				mStartStayTime = Time.time;
				angle = Mathf.Clamp(angle, - maxAngle, maxAngle);
			}
			transform.rotation = mStartRotation * Quaternion.Euler(mAngleDirection * angle);
			mCurrentAngle = angle;
		}
	}
}
