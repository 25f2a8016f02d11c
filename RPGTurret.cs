/*
 * Sets up a turret vehicle whose rider, camera, aim direction and pitch all follow one rotating
 * joint found in the model's bone hierarchy. Init stores that joint, the pitch joint and the hand
 * grips, and uses the joint as the hit object. GetOn and AttachRider tie the local camera and the
 * rider's transform to it. InitWeapons builds the guns from the same hierarchy, and
 * AdjustAnimationInLateUpdate tilts the pitch joint from the rider's vertical angle on top of the
 * joint's current rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class RPGTurret : Cannon
{

    public override void Init(GameObject gObject)
    {

        vehicleType = EVehicleType.RPG_TURRET;

        // These values are assigned before base.Init runs; the child lookups after it read
        // entityTransform.
        mOpenDistance = 1f;
        StartMoveTime = 0.0f;

        AttachedLocalPosition = new Vector3 (0.0f, -0.784f, 0.296f);

        base.Init(gObject);

        mRotationTransform = entityTransform.FindChild("root/Point10/Point_Rot");

        mUpDownTransformList = new List<Transform> ();
        mUpDownTransformList.Add(entityTransform.FindChild("root/Point10/Point_Rot/Bone08/Point_UD"));

        mLeftHand = entityTransform.FindChild("root/Point10/Point_Rot/Bone08/Point_UD/Bone09/Point14/Bone16/PointHandleL");
        mRightHand = entityTransform.FindChild("root/Point10/Point_Rot/Bone08/Point_UD/Bone09/Point13/Bone17/PointHandleR");

        mHitObject = mRotationTransform.gameObject;

    }

	public override void GetOn( )
	{
		base.GetOn();

		// Only the local player's camera is retargeted, onto the rotating joint, so the view turns
		// with the turret.
		if( rider.IsLocal())
		{		
			GameApp.GetInstance().GetGameWorld().GetCamera().ChangeTarget(mRotationTransform);
		}

	}
	
	public override void AttachRider()
	{
		if(rider != null)
		{
			// Parenting to the rotating joint makes the rider turn with the turret; with no rider
			// nothing happens.
			rider.GetTransform().parent = mRotationTransform;
		}
	}
	
	protected override void InitWeapons()
	{
		mAggressiveWeaponList = new List<VehicleWeapon>();
				
		// Two identical machine guns, each with two muzzle points, both using the first stat set;
		// each is given its gun points before CreateGunEffect is called.
		VehicleWeapon weapon = new UnccTurretMachineGun();
		weapon.Init(rider, mBaseDamage1, mDamageRatio1, mDamageRadius1, mAttackFrequency1, mDamageType1, mBulletSpeed1);
		weapon.AddGunPoint(entityTransform.FindChild("root/Point10/Point_Rot/Bone08/Point_UD/Bone09/Point09/Bone21/Point06/Bone10/Point03/Bone11/Point_flame01"));
		weapon.AddGunPoint(entityTransform.FindChild("root/Point10/Point_Rot/Bone08/Point_UD/Bone09/Point09/Bone21/Point06/Bone10/Point03/Bone11/Point_flame02"));
		weapon.CreateGunEffect();
		mAggressiveWeaponList.Add(weapon);

		VehicleWeapon weapon2 = new UnccTurretMachineGun();
		weapon2.Init(rider, mBaseDamage1, mDamageRatio1, mDamageRadius1, mAttackFrequency1, mDamageType1, mBulletSpeed1);
		weapon2.AddGunPoint(entityTransform.FindChild("root/Point10/Point_Rot/Bone08/Point_UD/Bone09/Point08/Bone20/Point07/Bone13/Point04/Bone14/Point_flame07"));
		weapon2.AddGunPoint(entityTransform.FindChild("root/Point10/Point_Rot/Bone08/Point_UD/Bone09/Point08/Bone20/Point07/Bone13/Point04/Bone14/Point_flame08"));
		weapon2.CreateGunEffect();
		mAggressiveWeaponList.Add(weapon2);
	}
	
	public override string GetNamePrefex()
	{
		return "UNCC_Turret";
	}

    protected override string GetOpenSoundName()
    {
        return AudioName.UNCC_TURRET_OPEN;
    }

    public override void AdjustAnimationInLateUpdate(float deltaTime)
    {
        float fScale = 1;
        // Looking down is damped: AngleV -20 gives a 9 degree pitch, while AngleV 20 gives -20.
        if(rider.AngleV < 0)
        {
        	fScale = 0.45f;
        }

        foreach (Transform trans in mUpDownTransformList)
        {
            // Composing with the rotating joint's world rotation keeps the pitch relative to the
            // turret's current yaw.
            trans.rotation = mRotationTransform.rotation * Quaternion.Euler(-rider.AngleV * fScale, 0, 0);
        }       
    }
	
	public override Vector3 GetForward()
	{
		// Aim direction comes from the rotating joint, not the vehicle body.
		return mRotationTransform.forward;
	}
	
}
