/*
 * Runs a cannon seat for a second player, mounted on a vehicle that another player (the main
 * rider) drives; this object's rider only aims and fires. SetMainRider links the two players, Open
 * places the cannon near the rider, and Loop then advances mState through Open, GetOn, FinishGetOn
 * and Close. While the rider is seated, Loop and AdjustAnimationInLateUpdate turn the rider toward
 * the seat and hold them there, and pitch the two barrel bones to the rider's vertical aim. As
 * soon as the main rider has no vehicle, Loop dismounts the rider and deactivates the cannon.
 * GetOff, ForceGetOff and DeadOff each undo the seating and then call SubRiderGetOff on the main
 * rider's vehicle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VehicleLongSwordCannon : Cannon
{   
    /// <summary>
    /// Handed to the camera together with mRotationTransform when a local rider mounts in GetOn.
    /// </summary>
    private const float mHorizontalLimitAngle = 70.0f;
    /// <summary>
    /// The player driving the vehicle this cannon rides on. Loop, GetOn and GetForward read its
    /// mVehicle, and while that is null the seat cannot stay occupied.
    /// </summary>
    private Player mMainRider;
    /// <summary>
    /// The main rider's head shader, saved by HideHead before the alpha shader replaces it.
    /// ShowHead puts it back and resets it to null.
    /// </summary>
    protected Shader mMainRiderOldShader;
    /// <summary>
    /// Gun bone used as the mixing transform of the layer-1 shoot idle clip, so that clip moves
    /// only this bone's subtree.
    /// </summary>
    protected Transform cannonTransform;
       
    public override void Init(GameObject gObject)
    {
        vehicleType = EVehicleType.LONG_SWORD_CANNON;
        mOpenDistance = 3;
        StartMoveTime = 0;
        
        // The FindChild lookups below go through entityTransform, so they come after base.Init.
        base.Init(gObject);        
        
        // Seat offset, read from the model node. Loop moves the rider toward it during the first
        // two seconds after FinishGetOn.
        AttachedLocalPosition = entityTransform.FindChild("root/Root/man02").localPosition;        
        mRotationTransform = entityTransform.FindChild("root/man02_rotation");        
        mHitObject = entityObject;

        // Both barrel bones are pitched together every frame in AdjustAnimationInLateUpdate.
        mUpDownTransformList = new List<Transform>();
        mUpDownTransformList.Add(entityTransform.FindChild("root/Root/Bone02/Point06/Bone01/Point_Gun_B_L"));
        mUpDownTransformList.Add(entityTransform.FindChild("root/Root/Bone02/Point06/Bone01/Point_Gun_B_R"));

        mLeftHand = entityTransform.FindChild("root/Root/Bone02/Point06/Bone01/Point_Gun_B_L/PointHandleL02");
        mRightHand = entityTransform.FindChild("root/Root/Bone02/Point06/Bone01/Point_Gun_B_R/PointHandleR02");

        cannonTransform = entityTransform.FindChild("root/Root/Bone02/Point06/Bone01");
        // On layer 1 and limited to cannonTransform, this clip overrides only the gun bones and
        // leaves the rest of the model to the other animations.
        animation[AnimationString.VEHICLE_SHOOT + "_idle02"].layer = 1;
        animation[AnimationString.VEHICLE_SHOOT + "_idle02"].AddMixingTransform(cannonTransform);
    }
    
    public override void GetOn()
    {
        mState = EInnerState.GetOn;

        // The cannon takes over the dead time of the main rider's vehicle.
        if (mMainRider != null && mMainRider.mVehicle != null)
        {
            deadTime = mMainRider.mVehicle.GetDeadTime();
        }

        // The rider stays on the default layer while seated. Every exit path sets it back to
        // PLAYER or REMOTE_PLAYER.
        rider.GetObject().layer = PhysicsLayer.DEFAULT;

        rider.SetState(Player.GET_ON_CARRIER_STATE);
        rider.GetWeapon().GunOff();
        rider.StopWalkSound();
        // The controller stays off while the rider is parented to the cannon. The nav obstacle
        // grows to radius 3 here, and every exit path sets it back to 1.
        rider.GetCharacterController().enabled = false;
        if(rider.GetNavMeshObstacle() != null)
        {
          rider.GetNavMeshObstacle().radius = 3;
        }
        
        // Built at mount time rather than in Init because each weapon is initialised with the
        // current rider.
        InitWeapons();
        rider.mVehicleState = EPlayerVehicleState.CANNON;

        // The seat is turned 180° about Y, which matches GetForward returning the negated forward
        // of the main vehicle.
        mRotationTransform.localRotation = (Quaternion.Euler(0, 180, 0));
        if (rider.IsLocal())
        {            
            GameApp.GetInstance().GetGameWorld().GetCamera().ChangeTarget(mRotationTransform, mHorizontalLimitAngle);
        }

        AttachRider();
    }

    protected override void InitWeapons()
    {
        mAggressiveWeaponList = new List<VehicleWeapon>();

        // A single gun with one muzzle point on each barrel bone, using the slot-1 damage and
        // speed fields.
        VehicleWeapon weapon = new LongSwordMachineGun();
        weapon.Init(rider, mBaseDamage1, mDamageRatio1, mDamageRadius1, mAttackFrequency1, mDamageType1, mBulletSpeed1);
        weapon.AddGunPoint(entityTransform.FindChild("root/Root/Bone02/Point06/Bone01/Point_Gun_B_L/Bone14/Point_flame04"));
        weapon.AddGunPoint(entityTransform.FindChild("root/Root/Bone02/Point06/Bone01/Point_Gun_B_R/Bone17/Point_flame03"));
        weapon.CreateGunEffect();
        mAggressiveWeaponList.Add(weapon);
    }
    
    public override string GetNamePrefex()
    {
        return "UNCC_BUDDY02";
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
    public override void StopAllSound()
    {
        base.StopAllSound();
        // Also stops the idle and move loops, which are played on the rider's object.
        AudioManager.GetInstance().StopSound(AudioName.ATV_MINI_IDLE, rider.GetObject());
        AudioManager.GetInstance().StopSound(AudioName.ATV_MINI_MOVE, rider.GetObject());
    }
    
    
    public override void AdjustAnimationInLateUpdate(float deltaTime)
    {
        // Skipped once closed, so a rider who has dismounted is no longer snapped to the seat.
        if (mState != EInnerState.Close)
        {
            // Downward aim is damped. AngleV 30 gives a pitch of 30, while AngleV -20 gives -20 ×
            // 0.45 = -9.
            float rate = 1.0f;
            if (rider.AngleV < 0)
            {
                rate = 0.45f;
            }
            foreach (Transform tran in mUpDownTransformList)
            {
                // The fixed Euler(-90,-90,-90) offset lines the bone axes up with
                // mRotationTransform before the aim pitch is applied.
                tran.rotation = mRotationTransform.rotation * Quaternion.Euler(-90, -90, -90) * Quaternion.Euler(rider.AngleV * rate, 0, 0);
            }
            // After mounting is finished, the rider is placed on the seat node every frame.
            if (mState == EInnerState.FinishGetOn)
            {
                rider.GetTransform().position = entityTransform.FindChild("root/Root/man02").position;
            }
        }
    }
    
    public override Vector3 GetForward()
    {
        // Faces opposite to the main vehicle's forward, matching the 180° seat rotation. Falls
        // back to mRotationTransform when there is no main vehicle.
        if (mMainRider != null && mMainRider.mVehicle != null)
        {
            return -mMainRider.mVehicle.GetTransform().forward;
        }
        else
        {
            return mRotationTransform.forward;
        }
    }

    public override void Open(Player player)
    {
        rider = player;
        player.mVehicle = this;
        if(rider != null)
        {
            // Probe point: mOpenDistance (3 here) ahead of the rider and 3 units up.
            Vector3 targetPoint = rider.GetTransform().position + rider.GetTransform().forward * mOpenDistance + Vector3.up * 3;
            Ray ray = new Ray(targetPoint, Vector3.down);
            
            Ray wallRay = new Ray(rider.GetTransform().position + Vector3.up, rider.GetTransform().forward);
            RaycastHit hit = new RaycastHit();
            // The floor must be hit within 5 units below the probe, and no wall may lie within
            // mOpenDistance + 0.5 = 3.5 units ahead at chest height. If either check fails, the
            // cannon is placed at the rider's own position.
            if (Physics.Raycast(ray, out hit, 5, 1 << PhysicsLayer.FLOOR) &&
                !Physics.Raycast(wallRay, mOpenDistance + 0.5f, 1 << PhysicsLayer.WALL_AGAINST_PALYER | 1 << PhysicsLayer.TRANSPARENT_WALL))
            {
                GetTransform().position = hit.point + new Vector3(0, 1.1f, 0);
            }
            else
            {
                GetTransform().position = rider.GetTransform().position + new Vector3(0, 1.1f, 0);
                Debug.Log("载具下面没有地面,或者中间有墙。");
            }
            GetTransform().localRotation = rider.GetTransform().localRotation;

            // Skill values add to Speed and scale life. For example, a vehicle-energy skill of 0.2
            // multiplies life by 1.2.
            Speed += player.GetSkills().GetSkill(SkillsType.VEHICLE_SPEED);
            life *= (1 + player.GetSkills().GetSkill(SkillsType.VEHICLE_ENERGY));
        }
        PlayAnimation(AnimationString.VEHICLE_OPEN, WrapMode.ClampForever, 0.5F, 1);
        AudioManager.GetInstance().PlaySoundSingleAt(GetOpenSoundName(), GetTransform().position);
        // The rider stays frozen until Loop calls GetOn.
        rider.SetState(Player.FREEZE_STATE);
    }
    
    public Player GetMainRider()
    {
        return mMainRider;
    }
    
    /// <summary>
    /// The sub-rider becomes this cannon's rider, and only a local sub-rider is frozen.
    /// </summary>
    public void SetMainRider(Player mainRider, Player subRider)
    {
        mMainRider = mainRider;
        rider = subRider;
        subRider.mVehicle = this;
        if (rider.IsLocal())
        {
            rider.SetState(Player.FREEZE_STATE);
        }
    }
    
    public override void Loop()
    {
        if (mState == EInnerState.Open)
        {
            // Mounting starts once 60% of the open animation has played and the rider is in the
            // playing state.
            if (AnimationPlayed(AnimationString.VEHICLE_OPEN, 0.6f) && rider.InPlayingState())
            {   
                GetOn();
            }
        }
        else if (mState == EInnerState.GetOn)
        {
            // The main rider has left the vehicle. Only the local rider runs GetOff and gets the
            // third-person camera back, but the cannon object is hidden on every machine.
            if (mMainRider == null || mMainRider.mVehicle == null)
            {
                if(rider.IsLocal())
                {
                    GetOff();
                    ThirdPersonStandardCameraScript script = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
                    script.Enable = true;
                }
                entityObject.SetActive(false);
                return;
            }
        }
        else if (mState == EInnerState.FinishGetOn)
        {
            if (mMainRider == null || mMainRider.mVehicle == null)
            {
                if (rider.IsLocal())
                {
                    GetOff();
                    ThirdPersonStandardCameraScript script = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
                    script.Enable = true;
                }
                entityObject.SetActive(false);
                return;
            }
            // For two seconds after FinishGetOn, the rider turns toward GetForward at 3 rad/s and
            // slides to the seat at 5 units/s.
            if (Time.time - mFinishGetOnTime < 2.0f)
            {
                Vector3 needDirect = Vector3.RotateTowards(rider.GetTransform().forward, GetForward(), 3.0f * Time.deltaTime, 10000.0f);
                rider.GetTransform().LookAt(rider.GetPosition() + needDirect);
                Vector3 pos = Vector3.MoveTowards(rider.GetTransform().localPosition, AttachedLocalPosition, 5.0f * Time.deltaTime);
                rider.GetTransform().localPosition = pos;

                if (rider.IsLocal())
                {
                    // Lerp clamps its t value, so alpha goes 1 → 0 over the first second (0.5 at
                    // 0.5 s) and stays 0 until 2 s.
                    HideHead(Mathf.Lerp(1.0f, 0.0f, Time.time - mFinishGetOnTime));
                }
            }
            
            if (rider.IsLocal())
            {
                // Passive weapons fire only on the rider's own machine.
                foreach (VehicleWeapon weapon in mPassiveWeaponList)
                {
                    weapon.Attack();
                }
            }

            AutoDestroyGunEffect();
        }
        else if (mState == EInnerState.Close)
        {
            // Runs every frame while closed: the shoot idle clip is stopped and the HUD aim goes
            // back to the rider's own weapon sprite.
            animation.Stop(AnimationString.VEHICLE_SHOOT + "_idle02");
            if (rider.IsLocal() && HUDBase.instance != null)
            {
                HUDBase.instance.m_Aim.ChangeWeapon(rider.GetWeapon().AimSpriteString);
            }
        }
    }
    
    /// <summary>
    /// Does the same as GetOff, except that it sends no get-off request over the network.
    /// </summary>
    public void ForceGetOff()
    {
        mState = EInnerState.Close;
        rider.mVehicleState = EPlayerVehicleState.NONE;
        
        StopAllSound();
        StopGunEffect();

        rider.SetState(Player.GET_OFF_CARRIER_STATE);
        rider.GetTransform().parent = null;
        rider.GetCharacterController().enabled = true;
        if (rider.GetNavMeshObstacle() != null)
        {
            rider.GetNavMeshObstacle().radius = 1;
        }
        rider.GetObject().tag = TagName.PLAYER_ROOT;
        if (rider.IsLocal())
        {
            // Casts from 1 unit above the rider, 2 units down onto the floor, and sets the rider
            // 0.1 above the hit. If there is no hit, the rider stays where they are.
            Ray ray = new Ray(rider.GetPosition() + new Vector3(0, 1, 0), Vector3.down);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit, 2, 1 << PhysicsLayer.FLOOR))
            {
                rider.GetTransform().position = hit.point + new Vector3(0, 0.1f, 0);
            }
            rider.GetObject().layer = PhysicsLayer.PLAYER;
            HUDBase.instance.HideShowVehicleGetOff(false);
            GameApp.GetInstance().GetGameWorld().GetCamera().ChangeTarget(rider.GetTransform());
            if (rider.IsLocal() && HUDBase.instance != null)
            {
                HUDBase.instance.m_Aim.ChangeWeapon(rider.GetWeapon().AimSpriteString);
            }
        }
        else
        {
            rider.GetObject().layer = PhysicsLayer.REMOTE_PLAYER;
        }
       
        if (rider.IsLocal())
        {
            ShowHead();
        }

        if (mMainRider != null && mMainRider.mVehicle != null)
        {
            // The main vehicle is told that its second seat is now empty.
            VehicleLongSword vehicle = mMainRider.mVehicle as VehicleLongSword;
            vehicle.SubRiderGetOff();
        }
    }
    
    public override void GetOff()
    {
        mState = EInnerState.Close;
        rider.mVehicleState = EPlayerVehicleState.NONE;

        StopAllSound();
        StopGunEffect();

        rider.SetState(Player.GET_OFF_CARRIER_STATE);
        rider.GetTransform().parent = null;
        rider.GetCharacterController().enabled = true;
        if (rider.GetNavMeshObstacle() != null)
        {
            rider.GetNavMeshObstacle().radius = 1;
        }
        
        rider.GetObject().tag = TagName.PLAYER_ROOT;        
        if (rider.IsLocal())
        {
            Ray ray = new Ray(rider.GetPosition() + new Vector3(0, 1, 0), Vector3.down);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit, 2, 1 << PhysicsLayer.FLOOR))
            {
                rider.GetTransform().position = hit.point + new Vector3(0, 0.1f, 0);
            }
            rider.GetObject().layer = PhysicsLayer.PLAYER;
            HUDBase.instance.HideShowVehicleGetOff(false);
            GameApp.GetInstance().GetGameWorld().GetCamera().ChangeTarget(rider.GetTransform());


            // In multiplayer the local rider reports a voluntary dismount with true. DeadOff sends
            // false.
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                VehicleGetOffRequest request = new VehicleGetOffRequest(true);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
            if (rider.IsLocal() && HUDBase.instance != null)
            {
                HUDBase.instance.m_Aim.ChangeWeapon(rider.GetWeapon().AimSpriteString);
            }
        }
        else
        {
            rider.GetObject().layer = PhysicsLayer.REMOTE_PLAYER;
        }
        if (rider.IsLocal())
        {
            ShowHead();
        }

        if (mMainRider != null && mMainRider.mVehicle != null)
        {
            VehicleLongSword vehicle = mMainRider.mVehicle as VehicleLongSword;
            vehicle.SubRiderGetOff();
        }
    }
    
    /// <summary>
    /// Unlike GetOff, this path sets no get-off state and does not snap the rider to the floor.
    /// </summary>
    public override void DeadOff()
    {
        mState = EInnerState.Close;
        rider.mVehicleState = EPlayerVehicleState.NONE;

        StopAllSound();
        StopGunEffect();
        
        rider.GetTransform().parent = null;
        rider.GetCharacterController().enabled = true;
        if (rider.GetNavMeshObstacle() != null)
        {
            rider.GetNavMeshObstacle().radius = 1;
        }
        
        rider.GetObject().tag = TagName.PLAYER_ROOT;        
        if (rider.IsLocal())
        {
            rider.GetObject().layer = PhysicsLayer.PLAYER;
            HUDBase.instance.HideShowVehicleGetOff(false);
            GameApp.GetInstance().GetGameWorld().GetCamera().ChangeTarget(rider.GetTransform());
            if (rider.IsLocal() && HUDBase.instance != null)
            {
                HUDBase.instance.m_Aim.ChangeWeapon(rider.GetWeapon().AimSpriteString);
            }


            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                VehicleGetOffRequest request = new VehicleGetOffRequest(false);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
        }
        else
        {
            rider.GetObject().layer = PhysicsLayer.REMOTE_PLAYER;
        }
        if (rider.IsLocal())
        {
            ShowHead();
        }

        if (mMainRider != null && mMainRider.mVehicle != null)
        {
            VehicleLongSword vehicle = mMainRider.mVehicle as VehicleLongSword;
            vehicle.SubRiderGetOff();
        }
    }
    public override void FinishGetOn()
    {
        // This timestamp starts the two-second settling phase in Loop.
        mFinishGetOnTime = Time.time;
        mState = EInnerState.FinishGetOn;       

        if (rider.IsLocal())
        {
            HUDBase.instance.HideShowVehicleGetOff(true);
        }
           
        // The tag goes back to PLAYER_ROOT on every exit path.
        rider.GetObject().tag = TagName.VEHICLE_ROOT;
        if (rider.IsLocal() && HUDBase.instance != null)
        {
            HUDBase.instance.m_Aim.ChangeWeapon("front star13");
        }
    }
    
    /// <summary>
    /// Applies the same alpha to the rider's head, body, hands and feet, and to the main rider's as
    /// well when there is one. At alpha 0 the renderers are also disabled.
    /// </summary>
    public override void HideHead(float alpha)
    {
        if (alpha == 0)
        {
            rider.GetHeadObj().renderer.enabled = false;
            rider.GetBodyObj().renderer.enabled = false;
            rider.GetHandObj().renderer.enabled = false;
            rider.GetFootObj().renderer.enabled = false;
            rider.GetBagObj().SetActive(false);
        }
        // The shader is saved only while it is not already the alpha shader, so per-frame calls
        // keep the original one instead of saving the alpha shader.
        if (rider.GetHeadObj().renderer.material.shader != Shader.Find("StarWarfare/SNDM_new_Alpha"))
        {
            oldShader = rider.GetHeadObj().renderer.material.shader;
        }
        
        rider.GetHeadObj().renderer.material.shader = Shader.Find("StarWarfare/SNDM_new_Alpha");
        rider.GetHeadObj().renderer.material.SetFloat("_Alpha", alpha);
        Material[] mats = rider.GetBodyObj().renderer.materials;
        for (int i = 0; i < mats.Length; ++i)
        {
            mats[i].shader = Shader.Find("StarWarfare/SNDM_new_Alpha");
            mats[i].SetFloat("_Alpha", alpha);
        }
   
        rider.GetHandObj().renderer.material.shader = Shader.Find("StarWarfare/SNDM_new_Alpha");
        rider.GetHandObj().renderer.material.SetFloat("_Alpha", alpha);
        rider.GetFootObj().renderer.material.shader = Shader.Find("StarWarfare/SNDM_new_Alpha");
        rider.GetFootObj().renderer.material.SetFloat("_Alpha", alpha);
        rider.GetBagObj().SetActive(false);

        // With no main rider, only the sub-rider is faded.
        if (mMainRider == null)
        {
            return;
        }
        
        if (alpha == 0)
        {
            mMainRider.GetHeadObj().renderer.enabled = false;
            mMainRider.GetBodyObj().renderer.enabled = false;
            mMainRider.GetHandObj().renderer.enabled = false;
            mMainRider.GetFootObj().renderer.enabled = false;
            mMainRider.GetBagObj().SetActive(false);
        }
        if (mMainRider.GetHeadObj().renderer.material.shader != Shader.Find("StarWarfare/SNDM_new_Alpha"))
        {
            mMainRiderOldShader = mMainRider.GetHeadObj().renderer.material.shader;
        }
              
        mMainRider.GetHeadObj().renderer.material.shader = Shader.Find("StarWarfare/SNDM_new_Alpha");
        mMainRider.GetHeadObj().renderer.material.SetFloat("_Alpha", alpha);
        mats = mMainRider.GetBodyObj().renderer.materials;
        for (int i = 0; i < mats.Length; ++i)
        {
            mats[i].shader = Shader.Find("StarWarfare/SNDM_new_Alpha");
            mats[i].SetFloat("_Alpha", alpha);
        }
        mMainRider.GetHandObj().renderer.material.shader = Shader.Find("StarWarfare/SNDM_new_Alpha");
        mMainRider.GetHandObj().renderer.material.SetFloat("_Alpha", alpha);
        mMainRider.GetFootObj().renderer.material.shader = Shader.Find("StarWarfare/SNDM_new_Alpha");
        mMainRider.GetFootObj().renderer.material.SetFloat("_Alpha", alpha);
        mMainRider.GetBagObj().SetActive(false);
    }
    
    public override void ShowHead()
    {
        // When no shader was saved, the default shader is used instead.
        if (oldShader == null)
        {
            oldShader = Shader.Find("StarWarfare/SNDM_new");
        }
        rider.GetHeadObj().renderer.material.shader = oldShader;
        Material[] mats = rider.GetBodyObj().renderer.materials;
        for (int i = 0; i < mats.Length; ++i)
        {
            mats[i].shader = oldShader;
        }
        rider.GetHandObj().renderer.material.shader = oldShader;
        rider.GetFootObj().renderer.material.shader = oldShader;
        rider.GetBagObj().SetActive(true);
        rider.GetHeadObj().renderer.enabled = true;
        rider.GetBodyObj().renderer.enabled = true;
        rider.GetHandObj().renderer.enabled = true;
        rider.GetFootObj().renderer.enabled = true;
        // Cleared so that the next HideHead saves the current shader again.
        oldShader = null;

        if (mMainRider == null)
        {
            return;
        }

        if (mMainRiderOldShader == null)
        {
            mMainRiderOldShader = Shader.Find("StarWarfare/SNDM_new");
        }

        mMainRider.GetHeadObj().renderer.material.shader = mMainRiderOldShader;
        mats = mMainRider.GetBodyObj().renderer.materials;
        for (int i = 0; i < mats.Length; ++i)
        {
            mats[i].shader = mMainRiderOldShader;
        }
        mMainRider.GetHandObj().renderer.material.shader = mMainRiderOldShader;
        mMainRider.GetFootObj().renderer.material.shader = mMainRiderOldShader;
        mMainRider.GetBagObj().SetActive(true);
        mMainRider.GetHeadObj().renderer.enabled = true;
        mMainRider.GetBodyObj().renderer.enabled = true;
        mMainRider.GetHandObj().renderer.enabled = true;
        mMainRider.GetFootObj().renderer.enabled = true;
        mMainRiderOldShader = null;
    }
    
    public override void AttachRider()
    {
        if (rider != null)
        {
            // Parented to the cannon root, so the rider follows the whole vehicle.
            // AdjustAnimationInLateUpdate then positions them on the seat.
            rider.GetTransform().parent = GetTransform();
        }
    }
    
	public override void PlayAnimation(string name, WrapMode mode, float blendTime)
    {
        // Every name containing "shoot" is mapped to the single layer-1 idle clip. Any other name
        // plays nothing here and only stops that clip.
        if (name.Contains("shoot"))
		{
            name = AnimationString.VEHICLE_SHOOT + "_idle02";
            base.PlayAnimation(name, mode, blendTime);
        }
        else
		{
            animation.Stop(AnimationString.VEHICLE_SHOOT + "_idle02");
		}
        
    }
    
    public override float GetDeltaHeight()
    {
        return 0.6f;
    }
}
