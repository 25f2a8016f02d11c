/*
 * Holds a Slasher stick's id, its start and end transforms, and its obstacle.
 */
using UnityEngine;

public class SlasherStickScript : MonoBehaviour
{
	public byte ID;
	public Transform SlasherStart;
	public Transform SlasherEnd;
	public NavMeshObstacle Obstacle;
}
