/*
 * After life seconds from each enable, plays the optional destroySound at the object's position,
 * then deactivates the object (UNABLE) or destroys it. Re-enabling restarts the timer.
 */
using UnityEngine;

public class AutoDestroyScript : MonoBehaviour
{
	public float life = 1.0f;
	public AutoDestroyType type = AutoDestroyType.DESTROY;
	public string destroySound = string.Empty;

	protected float mStartTime;

	void OnEnable()
	{
		mStartTime = Time.time;
	}

	void Update()
	{
		if (Time.time - mStartTime < life)
		{
			return;
		}
		if (!string.IsNullOrEmpty(destroySound))
		{
			AudioManager.GetInstance().PlaySoundAt(destroySound, transform.position);
		}
		if (type == AutoDestroyType.UNABLE)
		{
			gameObject.SetActive(false);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
