/*
 * Plays the named sound at this object's position once, InTime seconds after each enable, then
 * disables itself.
 */
using UnityEngine;

public class PlaySoundIn : MonoBehaviour
{
	public float InTime;
	public string Sound;

	private float mStartTime;

	/// <summary>
	/// Restarting the clock here means re-enabling the component plays the sound again.
	/// </summary>
	void OnEnable()
	{
		mStartTime = Time.time;
	}

	void Update()
	{
		if (Time.time - mStartTime >= InTime)
		{
			AudioManager.GetInstance().PlaySoundAt(Sound, transform.position);
			enabled = false;
		}
	}
}
