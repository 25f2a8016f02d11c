/*
 * Moves straight to the MainMenu scene as soon as this object starts.
 */
using UnityEngine;

public class PlayLogoAnimationScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Application.LoadLevel("MainMenu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
