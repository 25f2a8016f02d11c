/*
 * Moves a meteor in world space from beginPos towards endPos with its up axis along that line. It
 * is destroyed within one unit of endPos or once it has passed endPos.
 */
using UnityEngine;

public class MeteorScript : MonoBehaviour 
{
    public Transform beginPos;
    public Transform endPos;
    public float speed;

    protected float startTime;
    protected float deltaTime;

    private void Start()
    {
        startTime = Time.time;
        transform.position = beginPos.position;
        transform.up = endPos.position - beginPos.position;
    }
    
	// Update is called once per frame
	void Update () 
    {
        deltaTime += Time.deltaTime;

        // Frame time piles up until it reaches 0.03 s, then one larger step is taken, so the
        // distance per second still matches speed.
        if(deltaTime < 0.03f)
        {
            return;
        }

        transform.Translate(speed * (endPos.position - beginPos.position).normalized * deltaTime, Space.World);

        if ((transform.position - endPos.position).magnitude < 1 || Vector3.Dot(endPos.position - transform.position, endPos.position - beginPos.position) <= 0)
        {
            Destroy(gameObject);
        }

        deltaTime = 0;
	}
}
