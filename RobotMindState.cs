/*
 * Empty state type that adds nothing to GameUnitState.
 */
using UnityEngine;

public class RobotMindState : GameUnitState
{

}
