/*
 * Keeps one live instance and a connected flag shared by all instances; a polling coroutine shows
 * a message only when the joystick list turns from empty to non-empty or back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JoyStickController : MonoBehaviour
{
    public static bool IsControllerConnected = false;
    public static JoyStickController mInstance = null;
    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }
    void Start()
    {
        StartCoroutine(CheckForControllers());
    }

    void Update()
    {
    }

    IEnumerator CheckForControllers()
    {
        while (true)
        {
            var joystickNames = Input.GetJoystickNames();

            if (!IsControllerConnected && joystickNames.Length > 0)
            {
                IsControllerConnected = true;

                var joystickName = string.Empty;
                foreach (var name in joystickNames)
                {
                    // Names are joined with no separator, so "A" and "B" give "AB".
                    joystickName += name;
                }

                UIMsgBox.instance.ShowConfirmMessage("Joystick " + joystickName + " Connected!");
            }
            else if (IsControllerConnected && joystickNames.Length == 0)
            {
                IsControllerConnected = false;
                UIMsgBox.instance.ShowConfirmMessage("Joystick Disconnected!");
            }

            // Polls once a second.
            yield return new WaitForSeconds(1f);
        }
    }
}
