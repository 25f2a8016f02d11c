/*
 * Debug controls for a character's parts: they switch the parts between two mobile bumped shaders,
 * change the light's intensity and set one shininess value on their materials. allShiningValue is
 * shared by both paths: switching back to specular and the first shininess change each read it
 * from a material.
 */
using UnityEngine;
public class NormalDebug : MonoBehaviour {

	public GameObject head;
	public GameObject body;
	public GameObject foot;
	public GameObject hand;
	public GameObject jian;

	public Light light;
	UILabel lightPower;
	UILabel ShiningPower;

	float allShiningValue;
	
	bool hidenOrigin;
	GameObject originBone;
	static string SpecularNormal = "Mobile/Bumped Specular (1 Directional Light)";
	static string DiffuseNormal = "Mobile/Bumped Diffuse";
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Searches each frame until an object named Bone(Clone) exists, then deactivates it every
		// frame after.
		if(originBone== null)
		{
			originBone = GameObject.Find("Bone(Clone)");
		}
		else if(originBone!= null)
		{
			originBone.SetActive(false);
		} 
	}
	private void ChangeAllShader(string shaderName)
	{
		ChangeShader(shaderName,head);
		ChangeShader(shaderName,body);
		ChangeShader(shaderName,foot);
		ChangeShader(shaderName,hand);
		ChangeShader(shaderName,jian);
		
	}

	private void ChangeAllShining()
	{
		
		// Reading renderer.material gives each renderer its own material copy, so these edits
		// leave the shared asset alone; jian's material is not changed here.
		Material material = hand.GetComponent<SkinnedMeshRenderer>().material;
		if(material.HasProperty ("_Shininess"))
		{
			material.SetFloat("_Shininess",allShiningValue);
		}
		material = head.GetComponent<SkinnedMeshRenderer>().material;
		if(material.HasProperty ("_Shininess"))
		{
			material.SetFloat("_Shininess",allShiningValue);
		}
		material = body.GetComponent<SkinnedMeshRenderer>().materials[0];
		if(material.HasProperty ("_Shininess"))
		{
			material.SetFloat("_Shininess",allShiningValue);
		}
		material = body.GetComponent<SkinnedMeshRenderer>().materials[1];
		if(material.HasProperty ("_Shininess"))
		{
			material.SetFloat("_Shininess",allShiningValue);
		}
		material = foot.GetComponent<SkinnedMeshRenderer>().material;
		if(material.HasProperty ("_Shininess"))
		{
			material.SetFloat("_Shininess",allShiningValue);
		}
	}
	bool isSpecular = true;
	public void ChangeAllShader()
	{
		if(isSpecular)
		{
			ChangeAllShader(DiffuseNormal);
			isSpecular = false;
		}
		else
		{
			ChangeAllShader(SpecularNormal);
			isSpecular = true;
			// Re-reads head's shininess after the switch, so later steps start from the shader's
			// value.
			Material material = head.GetComponent<SkinnedMeshRenderer>().material;
			allShiningValue = material.GetFloat("_Shininess");
		}
	}

	private void ChangeShader(string shaderName,GameObject changeObject)
	{
		Material material = changeObject.GetComponent<SkinnedMeshRenderer>().material;
		material.shader = Shader.Find(shaderName);
		// Body's second material gets the same shader.
		if(changeObject == body)
		{
			material = changeObject.GetComponent<SkinnedMeshRenderer>().materials[1];
			material.shader = Shader.Find(shaderName);
		}
	}

	private void ChangeMaterial()
	{
		
	}

	public void ChangeLightIntensity(float delta)
	{
		light.intensity += delta;
	}

	public void ChangeShiningValue(float delta)
	{
		// Zero is taken as not yet read: the value is seeded from the hand material, so a seeded
		// 0.078 plus a 0.01 step gives 0.088.
		if(allShiningValue == 0)
		{
			Material material = hand.GetComponent<SkinnedMeshRenderer>().material;
			if(material.HasProperty ("_Shininess"))
			{
				allShiningValue = material.GetFloat("_Shininess");
			}
		}
		allShiningValue += delta;
		ChangeAllShining();
	}
}
