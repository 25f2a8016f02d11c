/*
 * Stretches this object's local X and Y scale to the screen's pixel width and height at start,
 * keeping its Z scale.
 */
using UnityEngine;

public class ScaleFullScreenScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.localScale = new Vector3(Screen.width, Screen.height, transform.localScale.z);
	}
	
}
