/*
 * Drives the local player's HUD crosshair every frame. It enlarges the reticle while firing, picks
 * an aim-assist target and moves the cross onto it, and shows a lock-on mark sized by distance.
 * Every 0.2 s it switches the reticle to a hit sprite when an enemy is under it. Awake and Update
 * fetch the player from GameApp, and ChangeWeapon chooses between the single cross and the
 * four-piece ChargeDoublePistol cross and decides whether assist applies for the weapon. Update
 * stores AssistAim's result in mAimAssistedTarget, which the next AssistAim call may reuse for
 * mCheckTargetCD seconds and which other code reads through the public getters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StateAim : MonoBehaviour {

    /// <summary>
    /// Static handle set in Awake and cleared in OnDestroy, so it is null whenever no instance is
    /// alive.
    /// </summary>
    public static StateAim mInstance;

    /// <summary>
    /// Base reticle sprite name, replaced by ChangeWeapon with the weapon's aim sprite. The hit
    /// state uses this name plus "_1", and Update compares the current sprite against both forms so
    /// it only reassigns on a change.
    /// </summary>
    string crossSpriteName = "front star1";
    /// <summary>
    /// Charge bar sprite while no enemy is under the reticle; the next field is used while one is.
    /// </summary>
    string chargeSpriteName = "front star8_2";
    string chargeInAimSpriteName = "front star8_3";
    /// <summary>
    /// Sprite for the two charge halves of the ChargeDoublePistol cross; "_1" is appended for the
    /// hit state.
    /// </summary>
    string nightmareChargeSpriteName = "front star15";

    public UISprite m_Cross;
    public UISprite m_CrossHit;
    public UISprite m_CrossHitSwVoid;
    public UISprite ChargeBarSprite1;
    public UISprite LockonMark;

    /// <summary>
    /// Largest vertical offset from the viewport centre, in viewport units, that an assist
    /// candidate may have; 0.15 admits targets between 0.35 and 0.65 of the screen height.
    /// </summary>
    public float AssistAimToleranceY = 0.15f;
    public GameObject CrossObj;
    public Camera HUDCamera;
    /// <summary>
    /// A candidate qualifies if its distance from the player is within any entry, so the largest
    /// entry decides; shotguns halve each entry, and an empty array matches nothing.
    /// </summary>
    public float[] AssistAimDistance;
    /// <summary>
    /// Horizontal counterpart of AssistAimToleranceY; the first entry the target fits is used, and
    /// an empty array rejects every candidate.
    /// </summary>
    public float[] AssistAimToleranceX;
    public TweenRotation CrossRotationTween;
    public TweenScale CrossScaleTween;

    public UISprite CrossNightmareL, CrossNightmareR, CrossNightmareLCharge, CrossNightmareRCharge;

    private Player player = null;

    /// <summary>
    /// Time of the last reticle recolour pass, used to run that raycast block at most every 0.2 s.
    /// </summary>
    private float mLastUpdateAimColorTime = 0.0f;

    /// <summary>
    /// Set by ChangeWeapon from weapon type and vehicle state; AssistAim searches only when this
    /// and mAimAssistToggle are both true.
    /// </summary>
    private bool mNeedAimAssist = true;

    private bool mHasAimAssisted = false;

    /// <summary>
    /// Mirrors the user's auto-aim setting for the current mode (PVP in VS mode, PVE otherwise);
    /// stays true if the player is never found.
    /// </summary>
    private bool mAimAssistToggle = true;

    /// <summary>
    /// Per-second rotation rate AutoRecenter feeds into the camera input, x for horizontal and y
    /// for purely vertical corrections.
    /// </summary>
    public Vector2 CrossAutoRecenterSpeed = new Vector2(0.1f, 0.05f);

    /// <summary>
    /// Viewport position (0..1 on x and y, depth on z) of the assisted target, written through
    /// AssistAim's out parameter and zero when there is none.
    /// </summary>
    private Vector3 mAssistedAimPositionInViewport;

    private GameUnit mAimAssistedTarget = null;

    /// <summary>
    /// Reticle scale captured in Awake; mFireScale is derived from it and also applied to the four
    /// ChargeDoublePistol pieces.
    /// </summary>
    private Vector3 mBaseScale = Vector3.one;

    private Vector3 mFireScale = Vector3.one;

    /// <summary>
    /// Set to 0.3 s in Awake; after each shot of a slow weapon the cross stays enlarged until this
    /// timer is ready again.
    /// </summary>
    private Timer mAimFireTimer = new Timer();

    /// <summary>
    /// Seconds a previously chosen target is kept without searching again, as long as it is still
    /// in playing state.
    /// </summary>
    public float mCheckTargetCD = 0.2f;

    private float mLastCheckTargetTime = 0.0f;

    /// <summary>
    /// Re-armed whenever the reticle returns to its normal sprite; on the next switch to the hit
    /// sprite it allows one MakePixelPerfect call and is cleared.
    /// </summary>
    private bool mPrepareToReplayCrossTween = true;
    private bool mNeedReplayCrossTween = true;


    #region unity method
    //Awake
    void Awake()
    {
        mInstance = this;
        // Captured before ChangeWeapon runs, so the scale is taken from the prefab as placed in
        // the scene; the fire scale is 20% larger, e.g. a base of 1 gives 1.2.
        mBaseScale = m_Cross.transform.localScale;
        mFireScale = mBaseScale * 1.2f;
        this.mNeedAimAssist = true;
        this.mHasAimAssisted = false;
        // The local player may not exist yet at Awake; Update keeps retrying and completes this
        // setup once it appears.
        this.player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        if (this.player != null)
        {
            ChangeWeapon(player.GetWeapon().AimSpriteString);
        }
        mAimFireTimer.SetTimer(0.3f, false);
        this.mLastUpdateAimColorTime = Time.time;


        // The object is activated once and then hidden by moving it off-screen, because visibility
        // is driven by SetAcitve and IsActive through its position.
        LockonMark.gameObject.SetActive(true);
        SetAcitve(LockonMark, false);

        mNeedReplayCrossTween = true;
        mPrepareToReplayCrossTween = true;

        // VS mode reads the PVP auto-aim setting and other modes the PVE one; without a player the
        // default true is kept.
        if (this.player != null && GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            this.mAimAssistToggle = player.GetUserState().GetPVPAutoAim();
        }
        else if (this.player != null)
        {
            this.mAimAssistToggle = player.GetUserState().GetPVEAutoAim();
        }
    }
    void OnDestroy()
    {
        mInstance = null;
    }
    //Reset when the auto aim setting changes
    public void RefreshToggle()
    {
        // Dereferences player without a check; Update calls it only after player has been found.
        if (GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            this.mAimAssistToggle = player.GetUserState().GetPVPAutoAim();
        }
        else
        {
            this.mAimAssistToggle = player.GetUserState().GetPVEAutoAim();
        }
    }
    //Update
    void Update()
    {
        // Lazy pickup of the local player; on the frame it is found the toggle and reticle sprite
        // are synced once.
        if (player == null)
        {
            player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (player != null)
            {
                RefreshToggle();
                ChangeWeapon(player.GetWeapon().AimSpriteString);
            }
        }
        // True only while the weapon is a ChargeDoublePistol; it selects which sprites the
        // recolour pass below swaps.
        bool isChinaWeapon = false;
        if (player != null)
        {
            isChinaWeapon = false;
            if (player.GetWeapon() != null && player.GetWeapon().GetWeaponType() == WeaponType.ChargeDoublePistol)
            {
                // The four pieces follow the fire input directly, enlarged while fire is held and
                // at base scale otherwise, with no timer.
                if (player.inputController.inputInfo.fire)
                {
                    CrossNightmareL.transform.localScale = mFireScale;
                    CrossNightmareR.transform.localScale = mFireScale;
                    CrossNightmareLCharge.transform.localScale = mFireScale;
                    CrossNightmareRCharge.transform.localScale = mFireScale;
                }
                else
                {
                    CrossNightmareL.transform.localScale = mBaseScale;
                    CrossNightmareR.transform.localScale = mBaseScale;
                    CrossNightmareLCharge.transform.localScale = mBaseScale;
                    CrossNightmareRCharge.transform.localScale = mBaseScale;
                }

                isChinaWeapon = true;
            }

            // For non-sniper weapons, weapons with AttackFrequency of 0.4 or less stay enlarged
            // for as long as fire is held. Slower ones pulse: each shot sets JustMakeAShoot, which
            // restarts the 0.3 s timer. With AttackFrequency 1.0, a shot at time t keeps the cross
            // enlarged until t+0.3 and at base scale until the next shot.
            if (player.GetWeapon().GetWeaponType() != WeaponType.Sniper &&
                player.GetWeapon().GetWeaponType() != WeaponType.UltraSniper)
            {
                if (player.inputController.inputInfo.fire)
                {
                    if (player.GetWeapon().AttackFrequency <= 0.4f)
                    {
                        this.m_Cross.transform.localScale = mFireScale;
                    }
                    else
                    {
                        if (player.JustMakeAShoot)
                        {
                            // Clearing the flag here makes each shot restart the timer exactly
                            // once.
                            player.JustMakeAShoot = false;
                            mAimFireTimer.Do();
                            this.m_Cross.transform.localScale = mFireScale;
                        }
                        else
                        {
                            if (mAimFireTimer.Ready() == false)
                            {
                                this.m_Cross.transform.localScale = mFireScale;
                            }
                            else
                            {
                                this.m_Cross.transform.localScale = mBaseScale;
                            }
                        }
                    }
                }
                else
                {
                    this.m_Cross.transform.localScale = mBaseScale;
                }
            }
            else
            {
                // Snipers keep the base scale while fire is held; JustMakeAShoot is consumed only
                // once fire is released, so the 0.3 s pulse appears after release.
                if (player.inputController.inputInfo.fire)
                {
                    this.m_Cross.transform.localScale = mBaseScale;
                }
                else
                {
                    if (player.JustMakeAShoot)
                    {
                        player.JustMakeAShoot = false;
                        mAimFireTimer.Do();
                        this.m_Cross.transform.localScale = mFireScale;
                    }
                    else
                    {
                        if (mAimFireTimer.Ready() == false)
                        {
                            this.m_Cross.transform.localScale = mFireScale;
                        }
                        else
                        {
                            this.m_Cross.transform.localScale = mBaseScale;
                        }
                    }
                }

            }

            bool hasHitEnemy = false;
            // Runs every frame; the result replaces the cached target that AssistAim itself
            // consults on the next call, so a frame without a target clears the cache.
            mAimAssistedTarget = AssistAim(out mAssistedAimPositionInViewport);
            if (mAimAssistedTarget != null)
            {
                hasHitEnemy = true;
                //vec3 positionchange
                Vector3 viewportPos = new Vector3(mAssistedAimPositionInViewport.x, mAssistedAimPositionInViewport.y, 4.1f);
                Vector3 cross3DPos = HUDCamera.ViewportToWorldPoint(viewportPos);
                CrossObj.transform.position = cross3DPos;
                mHasAimAssisted = true;

                // Distance is clamped to at least 1 and mapped from 5..120 onto a mark scale of
                // 0.7..0.1; Lerp clamps t, so anything nearer than 5 gets 0.7 and beyond 120 gets
                // 0.1, while 62.5 gives t=0.5 and scale 0.4.
                float dist = Mathf.Max(Vector3.Distance(player.GetPosition(), this.mAimAssistedTarget.GetPosition()), 1.0f);
                float newSize = Mathf.Lerp(0.7f, 0.1f, (dist - 5) / (120 - 5));
                LockonMark.transform.localScale = Vector3.one * newSize;
            }
            else
            {
                mHasAimAssisted = false;
            }

            bool replay = false;
            // Computed before the visibility change below, so it is true only on the frame the
            // mark goes from hidden to shown, which restarts its size tweens.
            replay = !IsActive(LockonMark) && mHasAimAssisted;
            if (IsActive(LockonMark) != (mHasAimAssisted))
            {
                SetAcitve(LockonMark, mHasAimAssisted);
            }

            // replay tween
            if (replay)
            {
                this.LockonMark.GetComponent<TweenHeight>().Reset();
                this.LockonMark.GetComponent<TweenHeight>().PlayForward();
                this.LockonMark.GetComponent<TweenWidth>().Reset();
                this.LockonMark.GetComponent<TweenWidth>().PlayForward();
            }

            // Throttled block: clears enemy signs, checks what is under the reticle, and swaps
            // reticle sprites at most once every 0.2 s.
            if (Time.time - this.mLastUpdateAimColorTime > 0.2f)
            {
                
                this.mLastUpdateAimColorTime = Time.time;

                // Signs are hidden on every opponent first, so only the unit found below ends up
                // marked.
                ClearPlayerSign();

                if (mAimAssistedTarget != null)
                {

                    if (mAimAssistedTarget is RemotePlayer)
                    {
                        (mAimAssistedTarget as RemotePlayer).ShowPlayerSignObject();
                    }
                }
                else 
                {
                    //恢复中心位置
                    CrossObj.transform.localPosition = Vector3.zero;
                    // No assist target: the cross is recentred and a ray is cast from the camera
                    // through the reticle. The reticle y is flipped with Screen.height - y to
                    // match the bottom-left origin that ScreenToWorldPoint uses.
                    Camera cam = Camera.main;
                    Transform target = Camera.main.transform;
                    ThirdPersonStandardCameraScript cameraScript = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
                    Vector3 mouseInWorldSpacePos = cam.ScreenToWorldPoint(new Vector3(cameraScript.ReticlePosition.x, Screen.height - cameraScript.ReticlePosition.y, 0.1f));

                    //camera to aiming position
                    Vector3 cameraToAim = mouseInWorldSpacePos - target.position;

                    //make it a unit vector
                    Vector3 cameraToAimUnit = cameraToAim.normalized;
                    // The ray starts 1.8 units ahead of the camera along the aim direction and
                    // travels up to 1000 units against walls, floor, enemies, remote players and
                    // destructibles.
                    Ray ray = new Ray(target.position + 1.8f * cameraToAimUnit, cameraToAimUnit);
                    RaycastHit hitInfo;
                    if (Physics.Raycast(ray, out hitInfo, 1000.0f, (1 << PhysicsLayer.WALL_AGAINST_BULLET)
                                                                | (1 << PhysicsLayer.TRANSPARENT_WALL)
                                                                | (1 << PhysicsLayer.FLOOR)
                                                                | (1 << PhysicsLayer.ENEMY)
                                                                | (1 << PhysicsLayer.REMOTE_PLAYER)
                                                                        | (1 << PhysicsLayer.DESTRUCTIBLE)))
                    {
                        // Counts as an enemy hit for an enemy-layer collider, unless the local
                        // player is the boss, or for a destructible collider tagged FUNNEL on its
                        // root or DESTRUCTIBLE on its parent or root.
                        if ((player.IsBoss == false && hitInfo.collider.gameObject.layer == PhysicsLayer.ENEMY)
                            || (hitInfo.collider.gameObject.layer == PhysicsLayer.DESTRUCTIBLE && hitInfo.collider.transform.root.tag == TagName.FUNNEL)
                            || (hitInfo.collider.gameObject.layer == PhysicsLayer.DESTRUCTIBLE && (hitInfo.collider.transform.parent.tag == TagName.DESTRUCTIBLE || hitInfo.collider.transform.root.tag == TagName.DESTRUCTIBLE)))
                        {
                            hasHitEnemy = true;
                            // In boss-vs-player mode, aiming at an enemy-layer collider marks the
                            // first remote player flagged as boss.
                            if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer() && hitInfo.collider.gameObject.layer == PhysicsLayer.ENEMY)
                            {
                                foreach (RemotePlayer re in GameApp.GetInstance().GetGameWorld().GetRemotePlayers())
                                {
                                    if (re.IsBoss)
                                    {
                                        re.ShowPlayerSignObject();
                                        break;
                                    }
                                }
                            }
                        }
                        else if(hitInfo.collider.gameObject.layer == PhysicsLayer.REMOTE_PLAYER && GameApp.GetInstance().GetGameMode().IsVSMode())
                        {
                            // The remote user id is read from the collider's object name, or from
                            // the first PLAYER_ROOT child when a vehicle was hit. If no such child
                            // exists the id stays 0. int.Parse throws if the name is not an
                            // integer.
                            int remoteUserId = 0;
                            if(hitInfo.collider.gameObject.tag == TagName.PLAYER_ROOT)
                            {
                                remoteUserId = int.Parse(hitInfo.collider.gameObject.name);
                            }
                            else if(hitInfo.collider.gameObject.tag == TagName.VEHICLE_ROOT)
                            {
                                remoteUserId = 0;
                                for(int i=0;i<hitInfo.collider.gameObject.transform.childCount;++i)
                                {
                                    if(hitInfo.collider.gameObject.transform.GetChild(i).tag == TagName.PLAYER_ROOT)
                                    {
                                        remoteUserId = int.Parse(hitInfo.collider.gameObject.transform.GetChild(i).name);
                                        break;
                                    }
                                }
                            }
                            Player aimedPlayer = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(remoteUserId);
                            // Only players on another team count; a teammate under the reticle
                            // leaves hasHitEnemy unchanged.
                            if (aimedPlayer != null && aimedPlayer.IsSameTeam(this.player) == false)
                            {
                                aimedPlayer.ShowPlayerSignObject();
                                hasHitEnemy = true;
                            }
                        }
                    }
                }
                // hasHitEnemy is set either by the assist target or by the raycast. The sprite
                // swaps below only run when the current name differs, so they fire on transitions
                // and not on every pass.
                if (hasHitEnemy)
                {
                    if (isChinaWeapon)
                    {
                        if (CrossNightmareL.spriteName != crossSpriteName + "_1")
                        {
                            CrossNightmareL.spriteName = crossSpriteName + "_1";
                            CrossNightmareR.spriteName = crossSpriteName + "_1";
                            CrossNightmareLCharge.spriteName = nightmareChargeSpriteName + "_1";
                            CrossNightmareRCharge.spriteName = nightmareChargeSpriteName + "_1";

                            
                            
                            // MakePixelPerfect runs only on the first switch to the hit sprite
                            // after a revert re-armed mPrepareToReplayCrossTween.
                            if (this.mPrepareToReplayCrossTween)
                            {
                                CrossNightmareL.MakePixelPerfect();
                                CrossNightmareR.MakePixelPerfect();
                                mNeedReplayCrossTween = true;
                                this.mPrepareToReplayCrossTween = false;
                            }

                            if (this.mNeedReplayCrossTween)
                            {
                                mNeedReplayCrossTween = false;
                            }
                        }
                    }
                    else
                    {
                        if (m_Cross.spriteName != crossSpriteName + "_1")
                        {
                            m_Cross.spriteName = crossSpriteName + "_1";
                            ChargeBarSprite1.spriteName = chargeInAimSpriteName;

                            if (this.mPrepareToReplayCrossTween)
                            {
                                m_Cross.MakePixelPerfect();
                                mNeedReplayCrossTween = true;
                                this.mPrepareToReplayCrossTween = false;
                            }

                            if (this.mNeedReplayCrossTween)
                            {
                                mNeedReplayCrossTween = false;
                            }
                        }
                    }


                }
                else
                {
                    // Reverting to the normal sprites resizes them, and for m_Cross also resets
                    // its rotation. It then re-arms mPrepareToReplayCrossTween for the next hit.
                    if (isChinaWeapon)
                    {
                        if (CrossNightmareL.spriteName != crossSpriteName)
                        {
                            CrossNightmareL.spriteName = crossSpriteName;
                            CrossNightmareR.spriteName = crossSpriteName;
                            CrossNightmareLCharge.spriteName = nightmareChargeSpriteName;
                            CrossNightmareRCharge.spriteName = nightmareChargeSpriteName;


                            CrossNightmareL.MakePixelPerfect();
                            CrossNightmareR.MakePixelPerfect();
                            mPrepareToReplayCrossTween = true;
                        }

                    }
                    else
                    {
                        if (m_Cross.spriteName != crossSpriteName)
                        {
                            m_Cross.spriteName = crossSpriteName;
                            ChargeBarSprite1.spriteName = chargeSpriteName;
                            m_Cross.MakePixelPerfect();
                            this.m_Cross.transform.localRotation = Quaternion.identity;
                            mPrepareToReplayCrossTween = true;
                        }
                    }
                }
            }
            // The rail gun's energy percentage drives the charge bar fill each frame, which also
            // restores the fill after Hide zeroed it.
            if (player != null && player.GetWeapon().GetWeaponType() == WeaponType.RailGun)
            {
                RailGun temp = player.GetWeapon() as RailGun;
                float percentage = temp.GetEnergyPercentage();
                ChargeBarSprite1.fillAmount = percentage;
            }
            if (player != null && player.GetWeapon().GetWeaponType() == WeaponType.ChargeDoublePistol)
            {
                ChargeDoublePistol temp = player.GetWeapon() as ChargeDoublePistol;
                // The fill is mapped linearly from 0.06 at a quotient of 0 to 0.70 at 1; e.g. a
                // quotient of 0.5 gives 0.06 + 0.32 = 0.38.
                float percentage = temp.GetCharge() / 100;
                CrossNightmareLCharge.fillAmount = 0.06f + percentage * 0.64f;
                CrossNightmareRCharge.fillAmount = 0.06f + percentage * 0.64f;
            }
        }
    }
    #endregion
    /// <summary>
    /// Zeroes the charge fill before deactivating; Show does not restore it, so it stays empty
    /// until Update writes it again.
    /// </summary>
    public void Hide()
    {
        m_Cross.gameObject.SetActive(false);
        ChargeBarSprite1.fillAmount = 0;
        ChargeBarSprite1.gameObject.SetActive(false);
    }
    public void Show()
    {
        m_Cross.gameObject.SetActive(true);
        ChargeBarSprite1.gameObject.SetActive(true);
    }
    /// <summary>
    /// Only in VS mode with a known player; hides the sign on each opponent and leaves teammates'
    /// signs alone.
    /// </summary>
    private void ClearPlayerSign()
    {
        if (this.player != null && GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            foreach (RemotePlayer remotePlayer in GameApp.GetInstance().GetGameWorld().GetRemotePlayers())
            {
                if (remotePlayer.IsSameTeam(this.player) == false)
                {
                    remotePlayer.HidePlayerSignObject();
                }
            }
        }
    }
    /// <summary>
    /// Sets up the reticle for the current weapon. The ChargeDoublePistol on foot and not as boss
    /// shows the four-piece cross, forces assist on, stores the sprite name and returns early
    /// without touching m_Cross. Otherwise the single cross is shown, with the charge bar only for
    /// the rail gun.
    /// </summary>
    public void ChangeWeapon(string spriteName)
    {
        if (player != null && player.GetWeapon().GetWeaponType() == WeaponType.ChargeDoublePistol && !player.IsBoss && player.mVehicleState == EPlayerVehicleState.NONE)
        {
            CrossNightmareLCharge.gameObject.SetActive(true);
            CrossNightmareRCharge.gameObject.SetActive(true);
            CrossNightmareL.gameObject.SetActive(true);
            CrossNightmareR.gameObject.SetActive(true);
            m_Cross.gameObject.SetActive(false);

            this.crossSpriteName = spriteName;
            this.mNeedAimAssist = true;
            return;
        }
        else
        {
            CrossNightmareLCharge.gameObject.SetActive(false);
            CrossNightmareRCharge.gameObject.SetActive(false);
            CrossNightmareL.gameObject.SetActive(false);
            CrossNightmareR.gameObject.SetActive(false);
            m_Cross.gameObject.SetActive(true);

            if (player != null && player.GetWeapon().GetWeaponType() == WeaponType.RailGun)
            {
                ChargeBarSprite1.gameObject.SetActive(true);
            }
            else
            {
                ChargeBarSprite1.gameObject.SetActive(false);
            }
        }
        
        // Assist is enabled only on foot and only for the listed weapon types; snipers, unlisted
        // weapons, vehicles and a null player turn it off.
        if (player != null && player.mVehicleState == EPlayerVehicleState.NONE)
        {
            if (player.GetWeapon().GetWeaponType() == WeaponType.AssaultRifle
            || player.GetWeapon().GetWeaponType() == WeaponType.MachineGun
            || player.GetWeapon().GetWeaponType() == WeaponType.LaserRifle
            || player.GetWeapon().GetWeaponType() == WeaponType.DoublePistol
                || player.GetWeapon().GetWeaponType() == WeaponType.ChargeDoublePistol
            || player.GetWeapon().GetWeaponType() == WeaponType.RailGun
            || player.GetWeapon().GetWeaponType() == WeaponType.ShotGun
            || player.GetWeapon().GetWeaponType() == WeaponType.LaserShotGun
            )
            {
                this.mNeedAimAssist = true;
            }
            else
            {
                this.mNeedAimAssist = false;
            }
        }
        else
        {
            this.mNeedAimAssist = false;
        }
            
        
        // Applied after the weapon checks, so the single cross takes the new sprite at its native
        // pixel size.
        this.crossSpriteName = spriteName;
        this.m_Cross.spriteName = this.crossSpriteName;
        this.m_Cross.MakePixelPerfect();
    }

    /// <summary>
    /// Returns the unit to assist-aim at, or null, and writes its viewport position into
    /// adsorbViewportPoint, which stays Vector3.zero when nothing is chosen. A still-playing cached
    /// target is reused within the cooldown. Otherwise every candidate must pass distance,
    /// in-front, tolerance and line-of-sight checks, and the one nearest the screen centre
    /// horizontally wins.
    /// </summary>
    private GameUnit AssistAim(out Vector3 adsorbViewportPoint)
    {
        GameUnit adsorbUnit = null;
        adsorbViewportPoint = Vector3.zero;
        
        if (this.mNeedAimAssist && this.mAimAssistToggle)
        {
            // Sentinel larger than any viewport offset, so the first candidate that passes always
            // becomes the best; it is shared by the enemy and funnel loops.
            float minDeltaX = 999.0f;
            Camera cam = Camera.main;
            
            //check assisted target is ok to lock

            if (Time.time - this.mLastCheckTargetTime < this.mCheckTargetCD && this.mAimAssistedTarget != null)
            {
                // In VS mode only a cached RemotePlayer is honoured, and other modes accept a
                // cached Enemy or Funnel; anything else falls through to a fresh search.
                if (GameApp.GetInstance().GetGameMode().IsVSMode())
                {
                    RemotePlayer remotePlayer = this.mAimAssistedTarget as RemotePlayer;
                    if (remotePlayer != null && remotePlayer.InPlayingState())
                    {
                        adsorbUnit = remotePlayer;
                        //vec3 positionchange
                        adsorbViewportPoint = cam.WorldToViewportPoint(remotePlayer.GetPosition() + Vector3.up * 1.2f);
                        return adsorbUnit;
                    }
                }
                else
                {
                    Enemy enemy = this.mAimAssistedTarget as Enemy;
                    if (enemy != null && enemy.InPlayingState())
                    {
                        adsorbUnit = enemy;
                        //vec3 positionchange
                        adsorbViewportPoint = cam.WorldToViewportPoint(enemy.GetColliderCenterPosition());
                        return adsorbUnit;
                    }
                    
                    Funnel pfunnel = this.mAimAssistedTarget as Funnel;
                    if (pfunnel != null && pfunnel.InPlayingState())
                    {
                        adsorbUnit = pfunnel;
                        //vec3 positionchange
                        adsorbViewportPoint = cam.WorldToViewportPoint(pfunnel.GetPosition());
                        return adsorbUnit;
                    }
                }
            }
            
            //find new assist target
            if (GameApp.GetInstance().GetGameMode().IsVSMode() && !GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
            {
                List<RemotePlayer> pList = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
                
                foreach (RemotePlayer v in pList)
                {
                    if (!v.InPlayingState() || v.IsSameTeam(this.player))
                        continue;

                    // Distance is clamped to at least 1, and the same value later limits the
                    // line-of-sight ray.
                    float dist = Mathf.Max(Vector3.Distance(player.GetPosition(), v.GetPosition()), 1.0f);
                    bool isMatchDistance = false;
                    // With entries [20, 40] and a shotgun, the thresholds become 10 and 20, so a
                    // target at 15 qualifies through the second entry.
                    for (int i = 0; i < AssistAimDistance.Length; i++)
                    {
                        float distance = AssistAimDistance[i];
                        if(player.GetWeapon().GetWeaponType() == WeaponType.ShotGun
                        || player.GetWeapon().GetWeaponType() == WeaponType.LaserShotGun)
                        {
                            distance *= 0.5f;
                        }
                        if (dist <= distance)
                        {
                            isMatchDistance = true;
                            break;
                        }
                    }

                    if (isMatchDistance)
                    {
                        // Subtracting 0.5 turns the viewport point into an offset from the screen
                        // centre; z is depth, so z > 0 means the target is in front of the camera.
                        Vector3 playerInViewport = cam.WorldToViewportPoint(v.GetPosition() + Vector3.up * 1.2f) - new Vector3(0.5f, 0.5f, 0.0f);

                        if (playerInViewport.z > 0.0f)
                        {
                            // The first X tolerance the target fits decides, and the break below
                            // ends the loop whether or not the target became the best.
                            for (int i = 0; i < AssistAimToleranceX.Length; i++)
                            {
                                if (Mathf.Abs(playerInViewport.x) <= AssistAimToleranceX[i] && Mathf.Abs(playerInViewport.y) <= AssistAimToleranceY)
                                {
                                    // Uses <=, so a later candidate with an equal horizontal
                                    // offset replaces an earlier one.
                                    if (Mathf.Abs(playerInViewport.x) <= minDeltaX)
                                    {
                                        Vector3 cameraToEnemy = v.GetPosition() + Vector3.up * 1.2f - cam.transform.position;
                                            
                                        //make it a unit vector
                                        Vector3 cameraToEnemyUnit = cameraToEnemy.normalized;
                                        // The ray starts 1.8 units behind the camera and is dist
                                        // long, measured player-to-target. Any default, wall or
                                        // floor collider within that length rejects the candidate.
                                        Ray ray = new Ray(cam.transform.position - 1.8f * cameraToEnemyUnit, cameraToEnemyUnit);
                                        RaycastHit hitInfo;
                                        if (!Physics.Raycast(ray, out hitInfo, dist, (1 << PhysicsLayer.DEFAULT)
                                            | (1 << PhysicsLayer.WALL_AGAINST_BULLET)
                                            | (1 << PhysicsLayer.FLOOR)))
                                        {
                                            minDeltaX = Mathf.Abs(playerInViewport.x);

                                            adsorbUnit = v;
                                            //vec3 positionchange
                                            adsorbViewportPoint = cam.WorldToViewportPoint(v.GetPosition() + Vector3.up * 1.2f);
                                            // The cooldown clock is restarted only when a
                                            // candidate is accepted.
                                            this.mLastCheckTargetTime = Time.time;
                                        }
                                        
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Enemies are stored in a Hashtable and iterated through its values as Enemy.
                System.Collections.Hashtable pList = GameApp.GetInstance().GetGameWorld().GetEnemies();

                foreach (Enemy v in pList.Values)
                {
                    // Boss-type enemies and enemies not in playing state are never assist targets.
                    if (Enemy.IsBoss(v.EnemyType) || !v.InPlayingState())
                        continue;

                    float dist = Mathf.Max(Vector3.Distance(player.GetPosition(), v.GetPosition()), 1.0f);
                    bool isMatchDistance = false;
                    for (int i = 0; i < AssistAimDistance.Length; i++)
                    {
                        float distance = AssistAimDistance[i];
                        if(player.GetWeapon().GetWeaponType() == WeaponType.ShotGun
                        || player.GetWeapon().GetWeaponType() == WeaponType.LaserShotGun)
                        {
                            distance *= 0.5f;
                        }
                        if (dist <= distance)
                        {
                            isMatchDistance = true;
                            break;
                        }
                    }

                    if(isMatchDistance)
                    {
                        Vector3 enemyInViewport = cam.WorldToViewportPoint(v.GetColliderCenterPosition()) - new Vector3(0.5f, 0.5f, 0.0f);

                        if(enemyInViewport.z > 0.0f)
                        {
                            for (int i = 0; i < AssistAimToleranceX.Length; i++)
                            {
                                if (Mathf.Abs(enemyInViewport.x) <= AssistAimToleranceX[i] && Mathf.Abs(enemyInViewport.y) <= AssistAimToleranceY)
                                {
                                    if (Mathf.Abs(enemyInViewport.x) <= minDeltaX)
                                    {
                                        Vector3 cameraToEnemy = v.GetColliderCenterPosition() - cam.transform.position;
                                            
                                        //make it a unit vector
                                        Vector3 cameraToEnemyUnit = cameraToEnemy.normalized;
                                        Ray ray = new Ray(cam.transform.position - 1.8f * cameraToEnemyUnit, cameraToEnemyUnit);
                                        RaycastHit hitInfo;
                                        if (!Physics.Raycast(ray, out hitInfo, dist, (1 << PhysicsLayer.DEFAULT)
                                            | (1 << PhysicsLayer.WALL_AGAINST_BULLET)
                                            | (1 << PhysicsLayer.FLOOR)))
                                        {
                                            minDeltaX = Mathf.Abs(enemyInViewport.x);

                                            adsorbUnit = v;
                                            adsorbViewportPoint = cam.WorldToViewportPoint(v.GetColliderCenterPosition());
                                            this.mLastCheckTargetTime = Time.time;
                                        }

                                    }
                                    break;
                                }
                            }
                        }
                    }
                }

                // Funnels come from CrimsonQueen.Instance and the list is empty when it is null.
                // Because minDeltaX carries over, a funnel wins only if it is nearer the centre
                // than the best enemy, or equally near.
                CrimsonQueen cq = CrimsonQueen.Instance;
                List<Funnel> clist = new List<Funnel>();
                if (cq != null) { clist = cq.GetRpgList();}
                foreach (Funnel v in clist)
                {
                    if (!v.InPlayingState())
                        continue;

                    float dist = Mathf.Max(Vector3.Distance(player.GetPosition(), v.GetPosition()), 1.0f);
                    bool isMatchDistance = false;
                    for (int i = 0; i < AssistAimDistance.Length; i++)
                    {
                        float distance = AssistAimDistance[i];
                        if (player.GetWeapon().GetWeaponType() == WeaponType.ShotGun
                        || player.GetWeapon().GetWeaponType() == WeaponType.LaserShotGun)
                        {
                            distance *= 0.5f;
                        }
                        if (dist <= distance)
                        {
                            isMatchDistance = true;
                            break;
                        }
                    }

                    if (isMatchDistance)
                    {
                        Vector3 enemyInViewport = cam.WorldToViewportPoint(v.GetPosition()) - new Vector3(0.5f, 0.5f, 0.0f);

                        if (enemyInViewport.z > 0.0f)
                        {
                            for (int i = 0; i < AssistAimToleranceX.Length; i++)
                            {
                                if (Mathf.Abs(enemyInViewport.x) <= AssistAimToleranceX[i] && Mathf.Abs(enemyInViewport.y) <= AssistAimToleranceY)
                                {
                                    if (Mathf.Abs(enemyInViewport.x) <= minDeltaX)
                                    {
                                        Vector3 cameraToEnemy = v.GetPosition() - cam.transform.position;

                                        //make it a unit vector
                                        Vector3 cameraToEnemyUnit = cameraToEnemy.normalized;
                                        Ray ray = new Ray(cam.transform.position - 1.8f * cameraToEnemyUnit, cameraToEnemyUnit);
                                        RaycastHit hitInfo;
                                        if (!Physics.Raycast(ray, out hitInfo, dist, (1 << PhysicsLayer.DEFAULT)
                                            | (1 << PhysicsLayer.WALL_AGAINST_BULLET)
                                            | (1 << PhysicsLayer.FLOOR)))
                                        {
                                            minDeltaX = Mathf.Abs(enemyInViewport.x);

                                            adsorbUnit = v;
                                            adsorbViewportPoint = cam.WorldToViewportPoint(v.GetPosition());
                                            this.mLastCheckTargetTime = Time.time;
                                        }

                                    }
                                    break;
                                }
                            }
                        }
                    }
                }

            }
            
        }
        return adsorbUnit;
    }

    /// <summary>
    /// When a target is assisted, this builds a camera rotation step toward it. The x step has a
    /// fixed size, speed.x times deltaTime, in the direction of the offset, and y is scaled to keep
    /// the offset's direction. With an offset of (0.2, 0.1), speed.x 0.1 and dt 0.02, the step is
    /// x=0.002 and y=0.001. Offsets within 0.001 horizontally move vertically only, at speed.y.
    /// </summary>
    private void AutoRecenter()
    {
        if (this.mHasAimAssisted)
        {
            float xInput = 0.0f;
            float yInput = 0.0f;
            Vector2 aimVector = new Vector2(this.mAssistedAimPositionInViewport.x - 0.5f, this.mAssistedAimPositionInViewport.y - 0.5f);
            if (Mathf.Abs(aimVector.x) > 0.001f)
            {
                xInput = this.CrossAutoRecenterSpeed.x * Time.deltaTime * aimVector.x / Mathf.Abs(aimVector.x);
                yInput = Mathf.Abs(xInput) * aimVector.y / Mathf.Abs(aimVector.x);
            }
            else if (Mathf.Abs(aimVector.y) > 0.001f)
            {
                yInput = this.CrossAutoRecenterSpeed.y * Time.deltaTime * aimVector.y / Mathf.Abs(aimVector.y);
            }

            Vector2 manualRotation = player.InputController.CameraRotation;
            // The step is written only while manual camera rotation is below 0.01 on both axes, so
            // player input always takes priority.
            if (Mathf.Abs(manualRotation.x) < 0.01f)
            {
                if (Mathf.Abs(player.InputController.CameraRotation.y) < 0.01f)
                {
                    player.InputController.CameraRotation = new Vector2(xInput, yInput);
                }
            }
        }
    }

    /// <summary>
    /// True when the most recent Update found an assist target.
    /// </summary>
    public bool HasAimAssisted
    {
        get
        {
            return this.mHasAimAssisted;
        }
    }
    public Vector3 AssistedAimPositionInViewport
    {
        get
        {
            return mAssistedAimPositionInViewport;
        }
    }
    /// <summary>
    /// Hides a sprite by moving it to (-10000, -10000) instead of deactivating it; showing it puts
    /// it back at local origin, discarding any earlier offset.
    /// </summary>
    void SetAcitve(UISprite sprite, bool active)
    {
        if(!active)
        {
            sprite.transform.localPosition = new Vector3(-10000, -10000, 0);
        }
        else
        {
            sprite.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
    /// <summary>
    /// Paired with SetAcitve: any x above -9999 counts as shown.
    /// </summary>
    bool IsActive(UISprite sprite)
    {
        return sprite.transform.localPosition.x > -9999;
    }

    /// <summary>
    /// Restarts the hit-marker fade from its start each time it is called, plus the SwVoid marker
    /// when requested; nothing happens if m_CrossHit is unassigned.
    /// </summary>
    public void HitTarget(bool isSwVoidHit = false)
    {
        if (m_CrossHit != null)
        {
            this.m_CrossHit.gameObject.SetActive(true);
            this.m_CrossHit.GetComponent<TweenAlpha>().Reset();
            this.m_CrossHit.GetComponent<TweenAlpha>().PlayForward();
            if (isSwVoidHit)
            {
                this.m_CrossHitSwVoid.gameObject.SetActive(true);
                this.m_CrossHitSwVoid.GetComponent<TweenAlpha>().Reset();
                this.m_CrossHitSwVoid.GetComponent<TweenAlpha>().PlayForward();
            }
        }
    }

    /// <summary>
    /// Runs after Update every frame, so with a ChargeDoublePistol m_Cross stays hidden even where
    /// ChangeWeapon or Show activated it.
    /// </summary>
    public void LateUpdate()
    {
        if (player != null && player.GetWeapon() != null && player.GetWeapon().GetWeaponType() == WeaponType.ChargeDoublePistol)
        {
            m_Cross.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The unit chosen by the most recent AssistAim call, or null when none qualified.
    /// </summary>
    public GameUnit GetAssistedTarget()
    {
        return mAimAssistedTarget;
    }

}
