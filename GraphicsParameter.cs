/*
 * Holds serialisable settings for the mesh, texture files, improvement type and light direction of
 * a graphics effect.
 */
using UnityEngine;
[System.Serializable]
public class GraphicsParameter
{
	public GameObject meshObj;
	public string normalMapFile;
	public string heightMapFile;
	public EImproveType improveType = EImproveType.Apply_Shadow_POM ;
	public Vector4 lightDir = new Vector4(0.0f, 2.97f, 2.07f ,0.0f ); 
}
