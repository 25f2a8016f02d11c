/*
 * Clears mainTexture on all UITextures under the object, inactive ones too, then destroys the
 * object.
 */
using UnityEngine;

public class MemoryManager
{
	public static void FreeNGUI(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		foreach (UITexture texture in obj.GetComponentsInChildren<UITexture>(true))
		{
			texture.mainTexture = null;
		}
		Object.Destroy(obj);
	}
}
