/*
 * Sets up a small ATV carrier on top of Carrier. Init fills in the vehicle's type and open
 * distance, then looks up the pitch pivots, hand grips, two trail effects and a spin effect under
 * the vehicle's bone tree. InitWeapons builds an aggressive twin-barrel rifle and a passive saw
 * from the inherited damage settings. While ridden, Loop switches between the moving and standing
 * trails each tick, and AdjustAnimationInLateUpdate pitches the pivots by the rider's vertical
 * angle.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleATVMini : Carrier
{
   
   
	private GameObject mTraceMove;
	private GameObject mTraceStay;

	private Transform mPanci;
	
	public override void Init(GameObject gObject)
	{
		// Type, open distance and start-move time are set before base.Init; the transform lookups
		// come after it and read entityTransform.
		vehicleType = EVehicleType.ATV_MINI;
		mOpenDistance = 3;
		StartMoveTime = 0.17460318f;
		base.Init(gObject);
		mHitObject = entityObject;
		mUpDownTransformList = new List<Transform>();
		mUpDownTransformList.Add(entityTransform.FindChild("root/Point02/Point03"));
		mUpDownTransformList.Add(entityTransform.FindChild("root/Point02/Point04"));
		mLeftHand = entityTransform.FindChild("root/Point02/Point04/PointHandleL");
		mRightHand = entityTransform.FindChild("root/Point02/Point03/PointHandleR");

		mTraceMove = entityTransform.FindChild("root/Point02/UNCC_ATV/V1_TraceLong").gameObject;
		mTraceStay = entityTransform.FindChild("root/Point02/UNCC_ATV/V1_TraceShot").gameObject;

		mPanci = entityTransform.FindChild("root/Point02/Point01/UNCC_ATV_PANCI");

		// Both trails start hidden; Loop only turns one on once the state is GetOn with a rider
		// present.
		mTraceMove.SetActive(false);
		mTraceStay.SetActive(false);


		GameObject panci = null;
		// Any child of the panci holder whose name contains "V1_Spin" counts; if several match,
		// the last one wins.
		for (int i = 0; i < mPanci.childCount; i++)
		{
			GameObject obj = mPanci.GetChild(i).gameObject;
			if (obj.name.Contains("V1_Spin"))
			{
				panci = obj;
			}
		}
		// A spin effect is loaded and parented only when none exists, so calling Init again reuses
		// the existing effect instead of adding another.
		if (panci == null)
		{
			GameObject spinPrefab = Resources.Load(EffectName.V1_SPIN) as GameObject;
			panci = Object.Instantiate(spinPrefab) as GameObject;
			panci.transform.parent = mPanci;
		}
		// The offset is applied whether the effect was found or newly created.
		panci.transform.localPosition = new Vector3(0, 0, -0.7f);
		
	}

	protected override void InitWeapons()
	{
		mAggressiveWeaponList = new List<VehicleWeapon>();
		mPassiveWeaponList = new List<VehicleWeapon>();
		VehicleWeapon weapon = new ATVMiniAssaultRifle();
		weapon.Init(rider, mBaseDamage1, mDamageRatio1, mDamageRadius1, mAttackFrequency1, mDamageType1, mBulletSpeed1);
		// The two gun points sit on the left and right arms; CreateGunEffect runs after both are
		// added.
		weapon.AddGunPoint(entityTransform.FindChild("root/Point02/Point03/UNCC_ATV_L/Point06"));
		weapon.AddGunPoint(entityTransform.FindChild("root/Point02/Point04/UNCC_ATV_R/Point05"));
		weapon.CreateGunEffect();
		mAggressiveWeaponList.Add(weapon);

		// The saw takes the second damage set, has no gun points and goes into the passive list.
		VehicleWeapon weapon2 = new ATVMiniSaw();
		weapon2.Init(rider, mBaseDamage2, mDamageRatio2, mDamageRadius2, mAttackFrequency2, mDamageType2, mBulletSpeed2);
		mPassiveWeaponList.Add(weapon2);

	}
	public override string GetNamePrefex() { return "ATV_mini"; }
	public override string GetMoveSoundName() { return AudioName.ATV_MINI_MOVE; }
	public override string GetIdleSoundName() { return AudioName.ATV_MINI_IDLE; }
	protected override string GetOpenSoundName() { return AudioName.ATV_MINI_OPEN; }

	public override void StopAllSound()
	{
		base.StopAllSound();
		AudioManager.GetInstance().StopSound(AudioName.ATV_MINI_IDLE,rider.GetObject());
		AudioManager.GetInstance().StopSound(AudioName.ATV_MINI_MOVE, rider.GetObject());
	}
	
	public override void Loop()
	{
		base.Loop();

		if (mState == Vehicle.EInnerState.GetOn && rider != null)
		{
			// Moving in any direction except backward shows the long trail; standing still or
			// reversing shows the short one.
			if (rider.InputController.inputInfo.IsMoving() && rider.inputController.inputInfo.dir != MoveDirection.Backward)
			{
				mTraceMove.SetActive(true);
				mTraceStay.SetActive(false);
			}
			else
			{
				mTraceMove.SetActive(false);
				mTraceStay.SetActive(true);
			}
		}
	}

	public override void AdjustAnimationInLateUpdate(float deltaTime)
	{
		float factorAngleV = 0.7f;
		

		foreach(Transform t in mUpDownTransformList)
		{
			// The new x angle is the current x angle minus 0.7 × AngleV, and y and z are zeroed.
			// For example, x 10 and AngleV 5 give 6.5.
			t.localRotation = Quaternion.Euler(t.localRotation.eulerAngles.x - rider.AngleV * factorAngleV, 0, 0);
		}
	}
}
