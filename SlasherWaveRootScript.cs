/*
 * Shares one hit checker and the damage settings with its child wave pieces.
 */
using UnityEngine;

public class SlasherWaveRootScript : BaseLaserScript {
	
	public SlasherWaveScript[] Fires;
	
	public float KnockSpeed;
	
	public HitCheck mHitCheck=new HitCheck();
	

	void Start () {
		mHitCheck.mTransform=gameObject.transform;
	}
}
