using UnityEngine;

public class PixelChangeDebug : MonoBehaviour {

	int index =0;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick()
	{
	}
}
