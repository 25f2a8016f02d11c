/*
 * Destroys its own GameObject when SelfDestroy is called; the type field is not used here.
 */
using UnityEngine;

public class SelfDestructionObject : MonoBehaviour
{
	public SelfDestructionObjectType type;

	public void SelfDestroy()
	{
		Object.Destroy(gameObject);
	}
}
