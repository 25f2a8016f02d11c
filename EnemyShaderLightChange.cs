/*
 * Pulses the renderer material's _lightRate between 0 and 1 each frame, and the script disables
 * itself when the material or that property is missing.
 */
using UnityEngine;

public class EnemyShaderLightChange : MonoBehaviour {
	
	private Material mat;
	
	private float value = 0;

	private float randomBeginValue = 0;
	
	public float Speed = 1.0f;
	
	// Use this for initialization
	void Start () {
		mat = renderer.material;
		if(mat ==null){
			enabled = false;
			return;
		}
		if(mat.HasProperty("_lightRate")){
			mat.SetFloat("_lightRate",value);	
		}else{
			Debug.Log("the enemy shader has no property : _lightRate ");
			enabled = false;
			return;
		}	
		
		randomBeginValue = Random.RandomRange(0.0f,Speed);
	}
	// Update is called once per frame
	void Update () {
		// PingPong folds the growing input back into 0..1, so an input of 1.3 yields 0.7;
		// randomBeginValue shifts each enemy's phase.
		value = Mathf.PingPong(Time.time * Speed + randomBeginValue,1);
		if(mat.HasProperty("_lightRate")){
			mat.SetFloat("_lightRate",value);	
		}		
	}
}
