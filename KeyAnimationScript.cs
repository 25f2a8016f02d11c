using UnityEngine;

/**
 * Play key animation with certain interval.
 */
public class KeyAnimationScript : MonoBehaviour
{
	protected int currentIndex = 0;
    public Texture2D[] textures;
    protected float deltaTime = 0.0f;
	
    //Set the time between frames
    public float frameRate = 0.02f;

    public string texturePropertyName = "_MainTex";

	void Start () {
	
	}
	
	void Update () {
		deltaTime = deltaTime + Time.deltaTime;
		if (deltaTime > frameRate) {
            //Reset the counter
            deltaTime = 0.0f;

            //The total number of textures
            int l = textures.Length;

            //Automatically increase the texture's index
            //but never goes over the number of textures
            currentIndex++;
            if (currentIndex >= textures.Length) {
                currentIndex = 0;
            }

            //Set the texture
            renderer.material.SetTexture(texturePropertyName, textures[currentIndex]);
        }
	}
}
