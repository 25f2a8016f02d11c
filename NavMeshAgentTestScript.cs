/*
 * Steers this object's NavMeshAgent toward Target, re-sending Target's current position each time
 * a one-second timer is ready, so a moving target is followed.
 */
using UnityEngine;

public class NavMeshAgentTestScript : MonoBehaviour
{
    /*
     * 第一個是目標點，第二個是Agent(有NavMeshAgent)自己的Prefab丟進去即可
    **********************/
    public Transform Target;

    private NavMeshAgent mAgent;
    private Timer mCheckTimer = new Timer();

    // Use this for initialization
    void Start()
    {
        this.mCheckTimer.SetTimer(1.0f, false);
        // Needs a NavMeshAgent on this same object, and Target must be assigned.
        this.mAgent = this.gameObject.GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.mCheckTimer.Ready())
        {
            this.mCheckTimer.Do();
            mAgent.SetDestination(this.Target.position);
        }
    }
}
