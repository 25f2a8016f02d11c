/*
 * Sets up an all-terrain vehicle with a rocket weapon the rider fires and a saw weapon kept in a
 * separate passive list. Init finds the pitch joints and hand grips, then makes sure a spinning
 * laser effect exists under one model part. It reuses a child whose name contains "V1_Spin", or
 * instantiates one from Resources, and then positions it. It also slows the five shoot clips to
 * quarter speed. Every LateUpdate the pitch joints are tilted from the rider's vertical angle, and
 * StopAllSound also stops the vehicle's own idle and move sounds on the rider's object.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleATVLaser : Carrier
{

    private GameObject mTraceMove;
    private GameObject mTraceStay;

    private Transform mPanci;

    public override void Init(GameObject gObject)
    {
        vehicleType = EVehicleType.ATV_LASER;

        mOpenDistance    = 3f;
        StartMoveTime = 0.17460318f;

        base.Init(gObject);

        // The whole vehicle object is the hit target.
        mHitObject = entityObject;
        
        mUpDownTransformList = new List<Transform> ();
        mUpDownTransformList.Add(entityTransform.FindChild("root/Point02/Point03"));
        mUpDownTransformList.Add(entityTransform.FindChild("root/Point02/Point04"));
        

        mLeftHand = entityTransform.FindChild("root/Point02/Point04/PointHandleL");
        mRightHand = entityTransform.FindChild("root/Point02/Point03/PointHandleR");


        mPanci = entityTransform.FindChild("root/Point02/Point01/Object04");

        GameObject mLaserEffect = null;
        // If several children match, the last one found is used.
        for (int i = 0; i < mPanci.childCount; i++)
        {
            GameObject mo = mPanci.GetChild(i).gameObject;
            if (mo.name.Contains("V1_Spin"))
            {
                mLaserEffect = mo;
            }
        }
        // No existing effect: load the prefab, instantiate it and parent it under the same part so
        // the positioning below works in both cases.
        if (mLaserEffect == null)
        {
            GameObject lLaserRes = Resources.Load(EffectName.V1_SPIN) as GameObject;
            mLaserEffect = Object.Instantiate(lLaserRes) as GameObject;
            mLaserEffect.transform.parent = mPanci;
        }
        mLaserEffect.transform.localPosition = new Vector3(0f, 0f, -0.7f);

        // Speed 0.25 plays these clips at a quarter of normal rate.
        animation["shoot_back"].speed = 0.25f;
        animation["shoot_forward"].speed = 0.25f;
        animation["shoot_idle"].speed = 0.25f;
        animation["shoot_left"].speed = 0.25f;
        animation["shoot_right"].speed = 0.25f;
    }

	protected override void InitWeapons()
	{
		mAggressiveWeaponList = new List<VehicleWeapon>();
        mPassiveWeaponList = new List<VehicleWeapon>();
        
		// The rocket weapon uses the first stat set and fires from one muzzle point on each pitch
		// joint.
		VehicleWeapon weapon = new ATVMiniRPG();
		
		weapon.Init(rider, mBaseDamage1, mDamageRatio1, mDamageRadius1, mAttackFrequency1, mDamageType1, mBulletSpeed1);
		weapon.AddGunPoint(entityTransform.FindChild("root/Point02/Point03/Point06"));
		weapon.AddGunPoint(entityTransform.FindChild("root/Point02/Point04/Point05"));
		weapon.CreateGunEffect();

		mAggressiveWeaponList.Add(weapon);
        // The saw uses the second stat set and gets no gun points or gun effect; it goes into the
        // passive list, not the aggressive one.
        VehicleWeapon weapon2 = new ATVMiniSaw();
        
        weapon2.Init(rider, mBaseDamage2, mDamageRatio2, mDamageRadius2, mAttackFrequency2, mDamageType2, mBulletSpeed2);
        mPassiveWeaponList.Add(weapon2);
    }
	
	public override string GetNamePrefex()
	{
		return "ATV_mini";
	}

	public override string GetMoveSoundName()
	{
		return AudioName.ATV_MINI_MOVE;
	}

    public override string GetIdleSoundName()
    {
        return AudioName.ATV_MINI_IDLE;
    }

    protected override string GetOpenSoundName()
    {
        return AudioName.ATV_MINI_OPEN;
    }

    public override void StopAllSound( )
    {
        base.StopAllSound();
        // The idle and move sounds are stopped by name against the rider's object, after whatever
        // the base class stops.
        AudioManager.GetInstance().StopSound(AudioName.ATV_MINI_IDLE, rider.GetObject());
        AudioManager.GetInstance().StopSound(AudioName.ATV_MINI_MOVE, rider.GetObject());
    }
    public override void Loop()
    {
        base.Loop();

        if (mState == EInnerState.GetOn && rider != null && rider.InputController.inputInfo.IsMoving() && rider.inputController.inputInfo.dir != MoveDirection.Backward)
        {
           
        }

    }

    public override void AdjustAnimationInLateUpdate(float deltaTime)
    {

        float fScale = 0.70f;

        foreach (Transform trans in mUpDownTransformList)
        {
            // Pitch starts from each joint's current local x angle and removes 70 percent of
            // AngleV, e.g. x 10 with AngleV 5 gives 6.5; local y and z are reset to zero.
            trans.localRotation = Quaternion.Euler(trans.localRotation.eulerAngles.x - rider.AngleV * fScale, 0, 0);
        }
    }

}
