/*
 * Flies a rocket along the begin-to-end direction at speed units per second while facing endPos.
 * Within one unit of endPos it is destroyed and the RPG_EXP effect spawns there.
 */
using UnityEngine;

public class RocketScript : MonoBehaviour 
{
    public Transform beginPos;
    public Transform endPos;
    public float speed;

    protected float startTime;

    private void Start()
    {
        startTime = Time.time;
        transform.position = beginPos.position;
        transform.up = endPos.position - beginPos.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 step = speed * (endPos.position - beginPos.position).normalized * Time.deltaTime;
        if (step.magnitude >= (endPos.position - transform.position).magnitude)
            transform.position = endPos.position;
        else
            transform.Translate(step, Space.World);
        transform.LookAt(endPos);
        if ((transform.position - endPos.position).magnitude < 1)
        {
            // Destroy takes effect at the end of the frame, so transform.position still holds the
            // rocket's position for the explosion.
            Destroy(gameObject);
            GameObject obj = Resources.Load("_Old/_Effect/RPG_EXP") as GameObject;
            Instantiate(obj, transform.position, Quaternion.identity);
        }
    }
}
