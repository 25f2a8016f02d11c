/*
 * Stops the legacy particle emitter from emitting once the Timer set to 4 in Start is ready.
 */
using UnityEngine;

public class AutoDisableEmitterScript : MonoBehaviour 
{
    protected Timer timer = new Timer();
      
    private void Start()
    {
        timer.SetTimer(4, false);
    }

	// Update is called once per frame
	void Update () 
    {
        if (timer.Ready())
        {
            particleEmitter.emit = false;
            timer.Do();
        }

	}
}
