/*
 * Component that only holds a reference to an inner GameObject.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public GameObject inner;
}
