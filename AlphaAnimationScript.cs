/*
 * Fades the alpha of one colour property on this object's material from StartAlpha to EndAlpha
 * over AnimationTime seconds. The fade starts when StartAnimation is called and stops at the end
 * value.
 */
using UnityEngine;

public class AlphaAnimationScript : MonoBehaviour
{
	public float AnimationTime = 0.5f;
	public float StartAlpha = 0f;
	public float EndAlpha = 1f;
	public string ColorName = "_TintColor";

	private float mStartTime;
	private bool mPlaying;

	public void StartAnimation()
	{
		mStartTime = Time.time;
		mPlaying = true;
		SetAlpha(StartAlpha);
	}

	void Update()
	{
		if (!mPlaying)
		{
			return;
		}
		// A non-positive AnimationTime jumps straight to the end value. Example: 0.5 s with 0.25 s
		// elapsed gives t = 0.5, halfway between the two alphas.
		float t = AnimationTime > 0f ? (Time.time - mStartTime) / AnimationTime : 1f;
		if (t >= 1f)
		{
			t = 1f;
			mPlaying = false;
		}
		SetAlpha(Mathf.Lerp(StartAlpha, EndAlpha, t));
	}

	private void SetAlpha(float alpha)
	{
		if (renderer == null || renderer.material == null)
		{
			return;
		}
		Color color = renderer.material.GetColor(ColorName);
		color.a = alpha;
		renderer.material.SetColor(ColorName, color);
	}
}
