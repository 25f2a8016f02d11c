/*
 * Drives the GameApp singleton each frame, passing elapsed time to Loop in Update and LateLoop in
 * LateUpdate, and polls joystick names every three seconds to update the shared controller flag.
 */
using UnityEngine;
using System.Collections;

public class GameAppScript : MonoBehaviour {
	public static bool IsControllerConnected;
	
	static GameAppScript()
	{
	}
	
	void Start ()
	{
		StartCoroutine (CheckForControllers ());
	}
	
	void Update ()
	{
		GameApp.GetInstance().Loop(Time.deltaTime);
	}
	
	void LateUpdate()
	{
		GameApp.GetInstance().LateLoop(Time.deltaTime);
	}
	
	IEnumerator CheckForControllers()
	{
		while (true) {
		string[] names = Input.GetJoystickNames();
		
		// Logs only changes: the flag flips when the name list becomes non-empty or empty, so an
		// unchanged state logs nothing.
		if (!IsControllerConnected && names.Length > 0) {
			IsControllerConnected = true;
			foreach (string n in names) {
				Debug.Log (n + " Connected!");
			}
		} else if (IsControllerConnected && names.Length == 0) {
			IsControllerConnected = false;
			Debug.Log ("Disconnected");
		}
		
		yield return new WaitForSeconds (3);
		}
	}
}
