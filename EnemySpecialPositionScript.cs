/*
 * Holds four scene transform references assigned in the Inspector, with no behaviour.
 */
using UnityEngine;

public class EnemySpecialPositionScript : MonoBehaviour {
	
	public Transform BornStart;
	public Transform BornEnd;
	public Transform LeaveStart;
	public Transform LeaveEnd;
}
