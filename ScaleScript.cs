/*
 * Grows the object uniformly by scaleSpeed per second. With enableMaxScale set, it snaps to
 * maxScale once the x scale reaches it, then disables itself.
 */
using UnityEngine;

public class ScaleScript : MonoBehaviour
{
	public float scaleSpeed;
	public bool enableMaxScale;
	public float maxScale;

	void Update()
	{
		Vector3 scale = transform.localScale + Vector3.one * scaleSpeed * Time.deltaTime;
		// Only x is compared: starting at scale 1 with speed 2 and max 3, growth stops after one
		// second.
		if (enableMaxScale && scale.x >= maxScale)
		{
			scale = Vector3.one * maxScale;
			enabled = false;
		}
		transform.localScale = scale;
	}
}
