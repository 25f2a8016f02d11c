/*
 * Spawns one copy of the assigned Prefab at this object's position and rotation when the scene
 * starts.
 */
using UnityEngine;

public class CreateObjectTestScript : MonoBehaviour
{
    public GameObject Prefab;

    // Use this for initialization
    void Start()
    {
        if (null != this.Prefab)
        {
            Instantiate(this.Prefab, this.gameObject.transform.position, this.gameObject.transform.rotation);
        }
    }
}
