using UnityEngine;
using System.Collections;

public class FADScript : MonoBehaviour {
	
	Texture2D texture;
	// Use this for initialization
	IEnumerator Start()
	{
		WWW www = new WWW("http://unity3d.com/images/fig/documentation.jpg");
		yield return www;
        texture = www.texture;
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	 void OnGUI() {
        //  Draw the texture and if clicked open link
        if (texture != null) 
		{
            if (GUI.Button(new Rect(0,0,texture.width, texture.height), texture, GUIStyle.none)) {
                Application.OpenURL(UIConstant.FULL_VERSION_URL);
            }
        }
    }
	
}
