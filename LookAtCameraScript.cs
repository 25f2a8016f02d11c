using UnityEngine;

/**
 * Total control of gameobject look at camera.
 */
public class LookAtCameraScript : MonoBehaviour {
	
	// main camera
    protected Transform cameraTransform;
	
	protected float lastUpdateTime = 0;
	
	void Start() {
        // If the main camera exists
        if (Camera.main != null) {
        	// Get the transform of the main camera
            cameraTransform = Camera.main.transform;
        } 
     }
	
    void Update() {
    	if (Time.time - lastUpdateTime < 0.02f) {
    		return;
    	}

    	// Save last updated time
    	lastUpdateTime = Time.time;

    	// If there is no camera
        if (cameraTransform == null) {
            // Look for the main camera
            if (Camera.main != null) {
                // Get the transform of the main camera
                cameraTransform = Camera.main.transform;
            }
        } else {
	        // Always look at the camera
	        transform.LookAt(cameraTransform);
        }
    }
}
