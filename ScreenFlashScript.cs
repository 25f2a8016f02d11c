/*
 * Fades a UITexture's alpha down at fadeSpeed per second after Flash raises it, and disables
 * itself when the alpha reaches zero.
 */
using UnityEngine;

public class ScreenFlashScript : MonoBehaviour
{
	public float fadeSpeed = 1.0f;
	public float alpha;

	public void Flash(float alpha)
	{
		// A weaker flash never dims a stronger one that is still fading: an alpha of 0.8 flashed
		// with 0.3 stays at 0.8.
		this.alpha = Mathf.Max(this.alpha, alpha);
		enabled = true;
	}

	private void Update()
	{
		alpha = Mathf.Max(0, alpha - fadeSpeed * Time.deltaTime);
		UITexture texture = GetComponent<UITexture>();
		if (texture != null)
		{
			texture.alpha = alpha;
		}
		if (alpha <= 0)
		{
			enabled = false;
		}
	}
}
