/*
 * Unity component that logs every collider staying in or leaving its trigger, and logs it again
 * when the collider's object is on the Player layer.
 */
using UnityEngine;

public class VehicleEntity : MonoBehaviour {

void Start () {

	}
	
void Update () {
	
	}

   void OnTriggerExit(Collider c)
   {
       Debug.Log(c);
       if (c.gameObject.layer == LayerMask.NameToLayer("Player"))
       {

           Debug.Log(c);
       }
   }
    void OnTriggerStay(Collider c)
    {
        Debug.Log(c + "aasdasd");
        if (c.gameObject.layer == LayerMask.NameToLayer("Player"))
        {

            Debug.Log(c);
        }
    }

}
