using UnityEngine;

/// <summary>
/// Once StartFloat is called, moves the object toward endPos in batched steps and stops within 0.1
/// units.
/// </summary>
public class VoidExplodeScript : MonoBehaviour {

    public Vector3 beginPos;
    public Vector3 endPos;

    public float speed;


    bool startFloat;
    protected float startTime;
    protected float deltaTime;
    // Use this for initialization
    void Start () {

        startTime = Time.time;
    }
	
	// Update is called once per frame
	void Update () {
        if (startFloat)
        {
            deltaTime += Time.deltaTime;
            // The move happens only after at least 0.03 s has built up, with a step of speed times
            // that sum. At 60 fps that is about every second frame.
            if (deltaTime < 0.03f)
            {
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, endPos, speed * deltaTime);
            deltaTime = 0;
            // MoveTowards never overshoots, so with a positive speed this check is eventually met.
            if (Vector3.Distance(transform.position, endPos) < 0.1f)
            {
                startFloat = false;
            }

        }
    }

    public void StartFloat()
    {
        startFloat = true;
    }
}
