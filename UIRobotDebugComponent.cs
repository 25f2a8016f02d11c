/*
 * Exposes one UIRobot reference on a scene object, set in the inspector.
 */
using UnityEngine;

public class UIRobotDebugComponent : MonoBehaviour {

    public UIRobot UIRobot;

}
