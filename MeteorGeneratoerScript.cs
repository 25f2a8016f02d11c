/*
 * Spawns meteor flybys. Each time the Timer set to 5 is ready, one meteor goes from child 0 to
 * child 1 and one from D to C. Half a second later a third flies from child 1 back to child 0. All
 * get speed 300.
 */
using UnityEngine;

public class MeteorGeneratoerScript : MonoBehaviour 
{
    protected float lastTime;
    protected bool enableSecondShot;

    protected Transform A;
    protected Transform B;
    protected Transform C;
    protected Transform D;

    protected GameObject meteorPrefab;
    protected Timer timer = new Timer();
    
    private void Start()
    {
        timer.SetTimer(5, false);
        
        // Child order matters, and objects named C and D must exist in the scene when Start runs.
        A = transform.GetChild(0);
        B = transform.GetChild(1);
        C = GameObject.Find("C").transform;
        D = GameObject.Find("D").transform;

    }

	// Update is called once per frame
	void Update () 
    {
        if(timer.Ready())
        {
            GameObject meteorAB = Instantiate(meteorPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            MeteorScript script = meteorAB.GetComponent<MeteorScript>();
            script.beginPos = A;
            script.endPos = B;
            script.speed = 300;

            GameObject meteorDC = Instantiate(meteorPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            script = meteorDC.GetComponent<MeteorScript>();
            script.beginPos = D;
            script.endPos = C;
            script.speed = 300;

            timer.Do();
            
            enableSecondShot = true;
            lastTime = Time.time;
        }

        // For example, a pair fired at t=20 gives the return shot on the first frame after t=20.5.
        // Clearing the flag makes it fire only once.
        if (Time.time - lastTime > 0.5f && enableSecondShot)
        {
            GameObject meteorBA = Instantiate(meteorPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            MeteorScript script = meteorBA.GetComponent<MeteorScript>();
            script.beginPos = B;
            script.endPos = A;
            script.speed = 300;
            enableSecondShot = false;
        }
	}
}
