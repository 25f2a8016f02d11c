/*
 * Per-object tuning that MaterialChanger reads: offset limit and its acceleration.
 */
using UnityEngine;

public class MaterialChangeInfo : MonoBehaviour {
	public float maxY = 2.0f;
	public float YAspeed = 0.5f;
}
