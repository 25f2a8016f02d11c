/*
 * Holds inspector-tunable follow distances, spawn offset, floating speed and range, attack limits
 * and timing, and movement speeds for the companion unit as a MonoBehaviour.
 */
using UnityEngine;

public class SwVoidConfig : MonoBehaviour {

    public float YDefaultOffset;
    public float Distance_0 = 5.0f;
    public float Distance_1 = 10.0f;
    public float Distance_2 = 15.0f;
    public Vector3 DeltaPositionOfPlayer = new Vector3(2, 0, 2);

	public float floatingSpeed = 1;
	public float floatingRange = 1;

    #region Attack
    public int MAX_ATTACK_NUM = 10;
    public float attackRange = 30;
	public float checkRangeWhenPlayerAttacking = 100;
	public float checkAngleWhenPlayerAttacking = 90;
	public float attackEachTime = 0.3f;
	public float attackInterval = 2.0f;
    #endregion
    #region Target
    public float speed = 5f;
    public float farSpeed = 10f;
    #endregion
}
