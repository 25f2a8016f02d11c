/*
 * Makes the light it sits on blink while it is enabled: the intensity swings from the light's own
 * intensity down to zero and back once every BlinkTime seconds. Fresh starts the swing over at
 * full intensity.
 */
using UnityEngine;

public class BlinkLightScript : MonoBehaviour
{
	public float BlinkTime = 0.5f;

	private float mIntensity;
	private float mStartTime;

	void Awake()
	{
		mIntensity = light.intensity;
	}

	void OnEnable()
	{
		Fresh();
	}

	void Update()
	{
		float t = (Time.time - mStartTime) / BlinkTime;
		light.intensity = mIntensity * Mathf.Abs(Mathf.Cos(t * Mathf.PI));
	}

	public void Fresh()
	{
		mStartTime = Time.time;
	}
}
