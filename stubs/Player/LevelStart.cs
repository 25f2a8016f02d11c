// Stands in for what a level scene does once its MainScript has started: it calls MainScript.Init, which makes the game world.
using UnityEngine;

public class LevelStart : MonoBehaviour
{
    void Start()
    {
        GetComponent<MainScript>().Init();
        Destroy(this);
    }
}
