/*
 * Each click steps two objects, found by name at Start, through four visibility states: both
 * hidden, first only, second only, both shown.
 */
using UnityEngine;

public class MeshOffTest : MonoBehaviour
{


	GameObject meshToDisappear;
	GameObject anotherMeshToDisappear;
	public string name1;
	public string name2;

	// Use this for initialization
	void Start () 
	{
		meshToDisappear = GameObject.Find(name1);
		anotherMeshToDisappear = GameObject.Find(name2);

	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	int index = 0;
	void OnClick()
	{
		// If either object was not found, clicks do nothing and the cycle does not advance.
		if(meshToDisappear != null&& anotherMeshToDisappear != null)
		{
			switch(index)
			{
			case 0:
				meshToDisappear.SetActive(false);
				anotherMeshToDisappear.SetActive(false);
				break;
			case 1:
				meshToDisappear.SetActive(true);
				anotherMeshToDisappear.SetActive(false);
				break;
			case 2:
				meshToDisappear.SetActive(false);
				anotherMeshToDisappear.SetActive(true);
				break;
			case 3:
				meshToDisappear.SetActive(true);
				anotherMeshToDisappear.SetActive(true);
				// Set to -1 so the increment below wraps the cycle back to 0.
				index = -1;
				break;
			}
			index++;
		}
	}
}
