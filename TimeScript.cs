/*
 * Caches the user state at start; Update is empty.
 */
using UnityEngine;

public class TimeScript : MonoBehaviour
{
    UserState userState = null;

    void Start()
    {
        userState = GameApp.GetInstance().GetUserState();
    }

    void Update()
    {
    }
}
