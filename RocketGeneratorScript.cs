/*
 * Launches a rocket from scene object A1 aimed at A2 each time the Timer set to 5 is ready, and
 * passes both endpoints to its RocketScript.
 */
using UnityEngine;

public class RocketGeneratorScript : MonoBehaviour 
{

    protected Transform A1;
    protected Transform A2;
    protected Vector3 dir;
    [SerializeField] protected GameObject rocketPrefab;
    protected Timer timer = new Timer();

    private void Start()
    {
        timer.SetTimer(5, false);

        // Objects named A1 and A2 must exist in the scene when Start runs.
        A1 = GameObject.Find("A1").transform;
        A2 = GameObject.Find("A2").transform;

        dir = (A2.position - A1.position).normalized;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer.Ready())
        {
            GameObject obj = Instantiate(rocketPrefab, A1.position, Quaternion.identity) as GameObject;
            obj.transform.LookAt(A2);
            RocketScript script = obj.GetComponent<RocketScript>();
            script.beginPos = A1;
            script.endPos = A2;
            timer.Do();
        }
    }
}
