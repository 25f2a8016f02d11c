/*
 * Spins the object about its local up axis at speed degrees per second; at 30, it makes a full
 * turn every 12 seconds.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour
{
	public float speed = 30.0f;

	private void Update()
	{
		transform.Rotate(Vector3.up, speed * Time.deltaTime);
	}
}
