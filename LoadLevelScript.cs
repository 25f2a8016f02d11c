/*
 * On start, asks the level manager to load GameWorld.NextLevel.
 */
using UnityEngine;

public class LoadLevelScript : MonoBehaviour
{
    void Start()
    {
        GameApp.GetInstance().GetLevelManager().LoadLevel( GameWorld.NextLevel );
    }
}
