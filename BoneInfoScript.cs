/*
 * On start, finds the child transform named after this object and reads the bone array of its
 * skinned mesh renderer.
 */
using UnityEngine;

public class BoneInfoScript : MonoBehaviour 
{	
	// Use this for initialization
	void Start () 
	{
		Transform bodyTransform = transform.Find(name);
		SkinnedMeshRenderer smr = bodyTransform.GetComponent<SkinnedMeshRenderer>();
		
		Transform[] bones = smr.bones;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
}
