/*
 * Draws a beam that stretches each frame from a muzzle toward an end point and spins its rolling
 * child parts. It hides when its muzzle or target goes inactive, when the weapon stops attacking,
 * or when half a second passes without resetTime. WEAPON beams follow the muzzle's forward axis,
 * or the HUD's assisted aim point for the local player, and a raycast cuts them short at the first
 * obstacle, recording any enemy hit point. SUB beams start at a linked beam's hit point. The
 * beam's z scale equals its length and grows at 200 units per second when it first appears.
 */
using UnityEngine;
using System.Collections.Generic;
public class NightmareLaserScript : MonoBehaviour
{
	/// <summary>
	/// Current beam length, applied as the z scale at the end of Update.
	/// </summary>
	private float dis = 0.0f;
	public List<Transform> rollTrans;
	
	[HideInInspector]
	public ChargeDoublePistol weapon = null;
	public bool mIsLeftFire = false;

	public enum EFireLineType
	{
		WEAPON = 0,
		SUB,
		POWER_EFFECT,
	}
	
    public bool growing = true;
    public float length = 80.0f;
    public Transform gunfire;
	public Transform targetTrans;
	public GameUnit targetGameUnit = null;
	
	/// <summary>
	/// Vector3.zero means no enemy was hit this frame; SUB beams read this value from their linked
	/// beam.
	/// </summary>
	public Vector3 hitPoint = Vector3.zero;
	
	public NightmareLaserScript nightmareLaserScript;
	
	
    private float beginTime;
    private float rollRotate = 0.0f;

    public EFireLineType m_Type = EFireLineType.WEAPON;
    public GameObject root;
    public bool needUpdate = false;
    protected bool needSelfDestory = false;

    public void Init()
    {
		m_Type = EFireLineType.WEAPON;
        growing = true;
        beginTime = Time.time;
        // A near-zero z scale makes the beam start as a sliver and then grow.
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 0.01f);
        needUpdate = true;
    }

    public void Update()
    {
        // needSelfDestory is set by checkDisappear once the muzzle is gone, so the object is
        // destroyed the same frame or at the start of the next Update.
        if (needSelfDestory)
        {
            Destroy(gameObject);
        }

        if (!needUpdate)
        {
            return;
        }

        if (checkDisappear())
        {
            root.SetActive(false);

            if (needSelfDestory)
            {
                Destroy(gameObject);
            }

            return;
        }

        transform.position = gunfire.position;
        Vector3 pos1 = gunfire.position;
        Vector3 pos2 = gunfire.position + gunfire.forward.normalized * length;
        if (m_Type != EFireLineType.WEAPON && targetTrans != null)
        {
            if (targetGameUnit != null && targetGameUnit.GetTransform() == targetTrans)
            {
                pos2 = targetTrans.position + Vector3.up * 1.0f;
            }
            else
            {
                pos2 = targetTrans.position + Vector3.up * 1.0f;
            }
        }

        if (m_Type == EFireLineType.SUB)
        {
            // A SUB beam starts at the linked beam's hit point when there is one, otherwise one
            // unit above the muzzle.
            bool isHit = false;
            if (nightmareLaserScript != null && nightmareLaserScript.hitPoint != Vector3.zero)
            {
                transform.position = nightmareLaserScript.hitPoint;
                pos1 = nightmareLaserScript.hitPoint;
                isHit = true;
            }

            if (!isHit)
            {
                transform.position = gunfire.position + Vector3.up;
                pos1 = gunfire.position + Vector3.up;
            }
        }

        if (m_Type == EFireLineType.WEAPON
            && weapon != null && weapon.player != null && weapon.player.IsLocal() && HUDBase.instance != null && HUDBase.instance.m_Aim.HasAimAssisted)
        {            
			//辅助瞄准
			Camera mainCamera = Camera.main;
			pos2 = mainCamera.ViewportToWorldPoint(HUDBase.instance.m_Aim.AssistedAimPositionInViewport);
		}
		
		//转向
        transform.rotation = Quaternion.LookRotation(pos2 - pos1);
			
		//距离
		dis = Vector3.Distance(pos1, pos2);
		
        if (m_Type == EFireLineType.WEAPON)
        {
			Ray ray = new Ray(pos1, pos2 - pos1);
			
			// The ray stops at walls, floors, transparent walls, void shields and enemies;
			// hitPoint is cleared first so a frame with no enemy hit reports zero.
			int mask = 1 << PhysicsLayer.WALL_AGAINST_BULLET | 1 << PhysicsLayer.FLOOR | 1 << PhysicsLayer.TRANSPARENT_WALL | 1 << PhysicsLayer.VOID_SHIELD | 1 << PhysicsLayer.ENEMY;
			RaycastHit hitInfo;
			hitPoint = Vector3.zero;
			if (Physics.Raycast(ray, out hitInfo, dis, mask)) {
				// Hitting the locked target keeps the full length; any other hit shortens the beam
				// to the hit distance and keeps the point only if it is on the enemy layer.
				if (targetTrans == hitInfo.collider.transform) {
					//确定命中的是锁定目标，这是有意义的
				} else {
					//确定不是命中的锁定目标，我们要调整一下的弹道
					dis = Vector3.Distance(hitInfo.point, pos1);
					if (m_Type == EFireLineType.WEAPON)
					{
						if (hitInfo.collider.gameObject.layer == PhysicsLayer.ENEMY)
						{				
							hitPoint = hitInfo.point;
						}
						else
						{
							hitPoint = Vector3.zero;
						}
					}
				}
			}
        }

		float t = dis;
        if (growing)
        {
            // Example: with a distance of 50 and a starting scale of 0.01, each 0.02-second frame
            // adds 4 units until the scale passes 45 (0.9 of 50). After that the beam snaps to the
            // exact distance every frame.
            if (growing && transform.localScale.z > t * 0.9f)
            {
                growing = false;
            }

            if (growing)
            {
                float z = Mathf.Min(t, transform.localScale.z + 200.0f * Time.deltaTime);
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, z);
            }
        }
        else
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, t);
        }
		
        roll();

    }

    protected void roll()
    {
        // Rolling runs at 180 degrees per second and wraps past 360.
        rollRotate = Time.deltaTime * 180 + rollRotate;
        if (rollRotate > 360)
        {
            rollRotate = rollRotate - 360;
        }

        foreach (Transform tmpTrans in rollTrans)
        {
            tmpTrans.localRotation = Quaternion.Euler(-90.0f, rollRotate, 0.0f);
        }
    }

    /// <summary>
    /// Extends the beam's life by another half second from now and shows it again.
    /// </summary>
    public void resetTime()
    {
        beginTime = Time.time;
        needUpdate = true;

        root.SetActive(true);
    }

    protected bool checkDisappear()
    {
        if (gunfire == null || !gunfire.gameObject.activeSelf)
        {
            needSelfDestory = true;
            return true;
        }

        // Non-WEAPON beams vanish once their target is missing or inactive.
        if (m_Type != EFireLineType.WEAPON)
        {
            if (targetTrans == null || (targetTrans != null && !targetTrans.gameObject.activeSelf))
            {
                return true;
            }
        }

        // POWER_EFFECT beams skip the check on whether the weapon is still attacking.
        if (weapon != null
            && m_Type != EFireLineType.POWER_EFFECT
            && !weapon.isAttacking())
        {
            return true;
        }

        return Time.time - beginTime > 0.5f;
    }

}
