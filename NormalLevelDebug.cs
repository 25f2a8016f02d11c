/*
 * Once an object named Player appears, places each listed model at the player's position plus its
 * offset and parents it to the player. With inGameModify on, offsets are reapplied every frame, so
 * inspector edits show at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalLevelDebug : MonoBehaviour {

	bool attached;
	public bool inGameModify;
	public List<FollowModel> modelList = new List<FollowModel>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!attached && GameObject.Find("Player"))
		{
			foreach(FollowModel model in modelList)
			{
				model.model.transform.position = model.deltaPos + GameObject.Find("Player").transform.position;
				model.model.transform.parent = GameObject.Find("Player").transform;
			}
			// Set once, so attaching happens only on the first frame Player is found.
			attached = true;
		}

		if(inGameModify && GameObject.Find("Player"))
		{
			foreach(FollowModel model in modelList)
			{
				model.model.transform.position = model.deltaPos + GameObject.Find("Player").transform.position;
			}
		}



	}
	[System.Serializable]
	public class FollowModel
	{
		public GameObject model;
		public Vector3 deltaPos;
	}
}
