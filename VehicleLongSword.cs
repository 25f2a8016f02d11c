/*
 * A two-seat carrier. The main rider drives and fires twin front guns, while a sub rider is stored
 * through SetSubRider and cleared by SubRiderGetOff. Open places the vehicle in front of the
 * player when a floor is found and no wall blocks the way, applies the vehicle skill bonuses,
 * plays the open animation and sound, and freezes the rider. In each late update the gun pivots
 * follow the rider's vertical angle, and once boarding is finished the rider is held at the seat
 * bone. On death, a sub rider still on a vehicle is forced off through that vehicle.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleLongSword : Carrier
{
    private Player mSubRider;
   
    
    public override void Init(GameObject gObject)
	{
		vehicleType = EVehicleType.LONG_SWORD;
		mOpenDistance = 3;
		StartMoveTime = 0.17460318f;
		base.Init(gObject);
        // The seat offset comes from the man01 bone, which AdjustAnimationInLateUpdate also uses
        // to place the rider.
        AttachedLocalPosition = entityTransform.FindChild("root/Root/man01").localPosition;
		mHitObject = entityObject;
		mUpDownTransformList = new List<Transform>();
        mUpDownTransformList.Add(entityTransform.FindChild("root/Root/Bone02/Bone03/Point04/Bone04/Point15/Bone06/Point_Gun_F_R"));
        mUpDownTransformList.Add(entityTransform.FindChild("root/Root/Bone02/Bone03/Point04/Bone04/Point15/Bone06/Point_Gun_F_L"));
        mLeftHand = entityTransform.FindChild("root/Root/Bone02/Bone03/Point04/Bone04/Point15/Bone06/PointHandleL01");
        mRightHand = entityTransform.FindChild("root/Root/Bone02/Bone03/Point04/Bone04/Point15/Bone06/PointHandleR01"); 
	}

    protected override void InitWeapons()
    {
        // Uses the same rifle type as the mini ATV, firing from the two front flame bones; it is
        // added to mAggressiveWeaponList, which this method does not create.
        VehicleWeapon weapon = new ATVMiniAssaultRifle();
        weapon.Init(rider, mBaseDamage1, mDamageRatio1, mDamageRadius1, mAttackFrequency1, mDamageType1, mBulletSpeed1);
        weapon.AddGunPoint(entityTransform.FindChild("root/Root/Bone02/Bone03/Point04/Bone04/Point15/Bone06/Point_Gun_F_R/Bone19/Point_flame02"));
        weapon.AddGunPoint(entityTransform.FindChild("root/Root/Bone02/Bone03/Point04/Bone04/Point15/Bone06/Point_Gun_F_L/Bone20/Point_flame01"));
        weapon.CreateGunEffect();
        mAggressiveWeaponList.Add(weapon);
    }

    public override void GetOn()
    {
        base.GetOn();
        // After boarding, the rider's nav obstacle radius is widened to 3, but only when the rider
        // has one.
        if (rider.GetNavMeshObstacle() != null)
        {
            rider.GetNavMeshObstacle().radius = 3;
        }
    }

    public override string GetNamePrefex() { return "UNCC_BUDDY01"; }
	public override string GetMoveSoundName() { return AudioName.ATV_MINI_MOVE; }
	public override string GetIdleSoundName() { return AudioName.ATV_MINI_IDLE; }
	protected override string GetOpenSoundName() { return AudioName.ATV_MINI_OPEN; }
	

	public override void StopAllSound()
	{
		base.StopAllSound();
		AudioManager.GetInstance().StopSound(AudioName.ATV_MINI_IDLE, rider.GetObject());
		AudioManager.GetInstance().StopSound(AudioName.ATV_MINI_MOVE, rider.GetObject());
	}

	public override void Loop()
	{
		base.Loop();
	}

    public override void AdjustAnimationInLateUpdate(float deltaTime)
    {
        if (mState != Vehicle.EInnerState.Close)
        {
            float factorAngleV = 1f;

            // A local rider gets an extra -20 degree pitch offset; remote riders get none.
            float addCameraAngle = rider.IsLocal() ? -20f : 0f;
            foreach (Transform t in mUpDownTransformList)
            {
                // A fixed base rotation (-90, 0, 90) is combined with the pitch. For example, a
                // local rider with AngleV 10 gets x = -20 - 10 = -30.
                t.localRotation = Quaternion.Euler(-90, 0, 90) * Quaternion.Euler(addCameraAngle - rider.AngleV * factorAngleV, 0, 0);
            }
            if (mState == EInnerState.FinishGetOn)
            {
                // In FinishGetOn the rider is moved to the seat bone's world position on every
                // late update.
                rider.GetTransform().position = entityTransform.FindChild("root/Root/man01").position;
            }
        }  
    }

    public Player GetSubRider()
    {
        return mSubRider;
    }

    public void SetSubRider(Player player)
    {
        // Stops the incoming sub rider's own weapon fire and sound before storing them.
        if (player.GetWeapon() != null)
        {
            player.GetWeapon().StopFire();
            player.GetWeapon().StopSound();
        }
        mSubRider = player;

        
    }

    public override void Open(Player player)
    {
        rider = player;
        player.mVehicle = this;
        if (rider != null)
        {
            // The first ray starts mOpenDistance ahead and 3 units up and is cast 5 units down
            // onto the floor layer. The second ray runs forward from 1 unit above the rider for
            // mOpenDistance + 0.5 against the wall layers.
            Vector3 rayOrgin = rider.GetTransform().position + rider.GetTransform().forward * mOpenDistance + Vector3.up * 3;
            Ray ray = new Ray(rayOrgin, Vector3.down);
            Ray ray2 = new Ray(rider.GetTransform().position + Vector3.up, rider.GetTransform().forward);
            RaycastHit hit = new RaycastHit();
            bool re1 = Physics.Raycast(ray, out hit, 5, 1 << PhysicsLayer.FLOOR);
            bool re2 = Physics.Raycast(ray2, mOpenDistance + 0.5f, 1 << PhysicsLayer.WALL_AGAINST_PALYER | 1 << PhysicsLayer.TRANSPARENT_WALL);
 
            // If a floor is hit and no wall is in the way, the vehicle goes to the floor point
            // raised by 0.5. Otherwise it goes to the rider's own position raised by 0.5.
            if (re1 && !re2)
            {
                GetTransform().position = hit.point + new Vector3(0,0.5f,0);//走到玩家面前
            }
            else
            {
                GetTransform().position = rider.GetTransform().position + new Vector3(0, 0.5f, 0);
                Debug.Log("载具下面没有地面,或者中间有墙。");
            }
            // The vehicle is turned to face the same way as the rider.
            GetTransform().localRotation = rider.GetTransform().localRotation;

            // Speed adds the skill value, while life is scaled by it. For example, life 100 with
            // an energy skill of 0.2 becomes 120.
            Speed += player.GetSkills().GetSkill(SkillsType.VEHICLE_SPEED);
            life *= 1 + player.GetSkills().GetSkill(SkillsType.VEHICLE_ENERGY);
        }
        PlayAnimation(AnimationString.VEHICLE_OPEN, WrapMode.ClampForever, 0.5f, 1);
        AudioManager.GetInstance().PlaySoundSingleAt(GetOpenSoundName(), GetTransform().position);
        // The rider stays frozen while the open animation plays.
        rider.SetState(Player.FREEZE_STATE);
    }
    public void SubRiderGetOff()
    {
        mSubRider = null;
    }

    public override void DeadOff()
    {
        base.DeadOff();

        // If the sub rider is still on a vehicle, that vehicle is cast to the cannon type and
        // forced to drop them.
        if (mSubRider != null)
        {
            if (mSubRider.mVehicle != null)
            {
                ((VehicleLongSwordCannon)mSubRider.mVehicle).ForceGetOff();
            }
        }
       
    }

    public override float GetDeltaHeight()
    {
        // A fixed height offset of 0.6 for this vehicle.
        return 0.6f;
    }

    public bool CanGetOn()
    {
        return mState == EInnerState.FinishGetOn;
    }
}
