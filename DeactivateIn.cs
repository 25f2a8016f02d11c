/*
 * Deactivates its object once more than InTime seconds have passed since Start. The object is
 * switched off, not destroyed.
 */
using UnityEngine;

public class DeactivateIn : MonoBehaviour 
{
    public float InTime;

    private float mSpawnTime;

	// Use this for initialization
	void Start () 
    {
        mSpawnTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Time.time - mSpawnTime > InTime)
        {
            gameObject.SetActive(false);
        }
	}
}
