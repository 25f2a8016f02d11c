/*
 * An empty MonoBehaviour, so attaching it adds no behaviour.
 */
using UnityEngine; 
using IFacebook; 

public class MyFacebookEventListener : MonoBehaviour { 

}
