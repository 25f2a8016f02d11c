/*
 * Sets IsHitWall on any trigger contact, and Update clears it every frame.
 */
using UnityEngine;

public class FrostStoneWallCheckScript : MonoBehaviour {
	
	[System.NonSerialized]public bool IsHitWall;
	
	void OnTriggerEnter(Collider collider){
		IsHitWall=true;
	}
	
	void OnTriggerStay(Collider collider){
		IsHitWall=true;
	}
	
	void Update () {
		IsHitWall=false;
	}
}
