/*
 * A component that stores one integer id on a GameObject.
 */
using UnityEngine;

public class MissionIDScript : MonoBehaviour
{
	public int id;
}
