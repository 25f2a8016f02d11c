/*
 * Runs a turret seat whose rider sits on a rotating part. Init stores the seat offset before
 * base.Init, then finds the yaw transform, the pitch bone and the hand points. GetOn runs the base
 * mounting and points a local camera at the yaw transform. AttachRider parents the rider to that
 * transform so the rider turns with it, and AdjustAnimationInLateUpdate pitches the gun bone from
 * the rider's vertical aim.
 */
using UnityEngine;

public class VehicleUnccTurret : Cannon
{
    #region 公共
    public override void Init(GameObject gObject)
    {
        vehicleType = EVehicleType.UNCC_TURRET;
        mOpenDistance = 1;

        StartMoveTime = 0;
        // Fixed seat offset, set before base.Init rather than read from the model.
        AttachedLocalPosition = new Vector3(0.0f, -0.784f, 0.296f);
        base.Init(gObject);

        mRotationTransform = entityTransform.FindChild("root/Point11/body_contr/Point_Rot");
        mUpDownTransformList = new System.Collections.Generic.List<Transform>();
        mUpDownTransformList.Add(entityTransform.FindChild("root/Point11/body_contr/Point_Rot/Point_UD"));

        mLeftHand = entityTransform.FindChild("root/Point11/body_contr/Point_Rot/Point_UD/Bone01/Point05/Bone12/Point06/Bone14/PointHandleL");
        mRightHand = entityTransform.FindChild("root/Point11/body_contr/Point_Rot/Point_UD/Bone01/Point04/Bone11/Point07/Bone13/PointHandleR");

        // Hits register on the rotating part, not on the whole entity.
        mHitObject = mRotationTransform.gameObject;

    }

    public override void GetOn()
    {
        base.GetOn();
        if (rider.IsLocal())
        {
            GameApp.GetInstance().GetGameWorld().GetCamera().ChangeTarget(mRotationTransform);
        }
    }

    public override void AttachRider()
    {
        if (rider != null)
        {
            rider.GetTransform().parent = mRotationTransform;
        }
    }
    #endregion
    
    #region 武器
    protected override void InitWeapons()
    {
        mAggressiveWeaponList = new System.Collections.Generic.List<VehicleWeapon>();
        //主武器设定
        VehicleWeapon weapon = new UnccTurretMachineGun();
        weapon.Init(rider, mBaseDamage1, mDamageRatio1, mDamageRadius1, mAttackFrequency1, mDamageType1, mBulletSpeed1);
        
        weapon.AddGunPoint(entityTransform.FindChild("root/Point11/body_contr/Point_Rot/Point_UD/Bone01/Point02/Bone02/Point03/Bone03/Point_flame01"));
        weapon.AddGunPoint(entityTransform.FindChild("root/Point11/body_contr/Point_Rot/Point_UD/Bone01/Point02/Bone02/Point03/Bone03/Point_flame02"));
        weapon.AddGunPoint(entityTransform.FindChild("root/Point11/body_contr/Point_Rot/Point_UD/Bone01/Point02/Bone02/Point03/Bone03/Point_flame03"));
        weapon.CreateGunEffect();
        mAggressiveWeaponList.Add(weapon);
    }
    #endregion
    
    #region 音效
    public override string GetNamePrefex()
    {
        return "UNCC_Turret";
    }
    protected override string GetOpenSoundName()
    {
        return AudioName.UNCC_TURRET_OPEN;
    }
    #endregion
    
    public override void AdjustAnimationInLateUpdate(float deltaTime)
    {
        float rate = 1.0f;
        // Pitch is inverted and downward aim is damped. AngleV 20 gives a pitch of -20, while
        // AngleV -20 gives +9.
        if (rider.AngleV < 0)
        {
            rate = 0.45f;
        }
        
        foreach (Transform tran in mUpDownTransformList)
        {
            tran.rotation = mRotationTransform.rotation * Quaternion.Euler(-rider.AngleV * rate, 0, 0);
        }
    }
    
    public override Vector3 GetForward()
    {    
        // The aim direction follows the yaw transform.
        return mRotationTransform.forward;
    }
}
