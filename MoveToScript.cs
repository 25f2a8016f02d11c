/*
 * Moves the object steadily toward the to transform at 5 units per second.
 */
using UnityEngine;

public class MoveToScript : MonoBehaviour {

    public Transform to;

	void Start () {
	
	}
	
	void Update () {
        Vector3 dir = (to.position - transform.position).normalized;

        transform.Translate(dir * 5.0f * Time.deltaTime, Space.World);
	}
}
