/*
 * Implements a rocket launcher whose rockets can home on an enemy. Attack only records the time
 * and clears attacked. On the local player, Loop waits until the attack clip passes 10 percent,
 * then spends energy, spawns a pooled rocket, configures its ProjectileScript and sets attacked,
 * so one rocket leaves per attack. Outside VS mode the homing target is the visible enemy nearest
 * the screen centre, found by GetNearestAimEnemy; in multiplayer the shot is also sent as a
 * PlayerFireRocketRequest. CreateTrajectoryUI reuses the same rocket effect as a straight-line
 * preview.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrackingRPG : Weapon
{
    protected const float shootLastingTime = 0.5f;

    protected static int sbulletCount = 0;
    protected AlphaAnimationScript aas = null;
    protected float life = 5;

    GameObject trajectoryObject;

    /// <summary>
    /// Starts unselected for battle and sets the fire and explosion sounds that CreateTrajectory,
    /// CreateTrajectoryUI and Loop play.
    /// </summary>
    public TrackingRPG()
    {
        IsSelectedForBattle = false;
        FireSoundName = AudioName.GUN_03_RPG;
        ExplodeSoundName = AudioName.GUN_03_RPG_BOOM;
    }

    public override WeaponType GetWeaponType()
    {
        return WeaponType.TrackingRPG;
    }

    public override string GetAnimationSuffix()
    {
        return "RPG";
    }

    public override string GetAnimationSuffixAlter()
    {
        return "RPG";
    }

    public override bool IsTypeOfLoopShootingWeapon()
    {
        return false;
    }

    public override EAimType GetIdleAimType()
    {
        return EAimType.ANGLE;
    }

    public override EAimType GetAttackAimType()
    {
        return EAimType.ANGLE;
    }

    /// <summary>
    /// Idle and attack both use the RPG camera zoom.
    /// </summary>
    public override void IdleZoom(float deltaTime)
    {
        GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToRPG(deltaTime);
    }

    public override void AttackZoom(float deltaTime)
    {
        GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToRPG(deltaTime);
    }

    /// <summary>
    /// Adds the fire sound at the player's position to the base trajectory.
    /// </summary>
    public override void CreateTrajectory()
    {
        base.CreateTrajectory();
        AudioManager.GetInstance().PlaySoundAt(FireSoundName, player.GetTransform().position);
    }

    public override void Init(Player player)
    {
        base.Init(player);

        // Optional; Loop checks it for null before starting its animation on each shot.
        aas = gun.GetComponent<AlphaAnimationScript>();
    }

    public override void UIInit(GameObject weaponObj, GameObject weaponObjL)
    {
        base.UIInit(weaponObj, weaponObjL);
    }

    /// <summary>
    /// Preview shot for display. The pooled rocket's ProjectileScript is disabled so it does not
    /// fly; instead FireLineScript draws a line from the muzzle 100 units along its forward
    /// direction. AutoDestroyScript gets a life of 1 and the explosion sound.
    /// </summary>
    public override void CreateTrajectoryUI(GameObject avatar, GameObject gunObj, GameObject gunObjL)
    {
        AudioManager.GetInstance().PlaySoundAt(FireSoundName, avatar.transform.position);
        // make smoke trail

        gunfire = GetGunFire(gunObj);
        
        Vector3 forward = gunfire.transform.forward.normalized;

        trajectoryObject = (GameObject)EffectPool.GetInstance()
                                                .GetEffectPool(EffectPoolType.W3_ROCKET)
                                                .CreateObject(gunfire.position, Vector3.zero, gunfire.rotation);

        trajectoryObject.GetComponent<ProjectileScript>().enabled = false;

        FireLineScript fls = trajectoryObject.GetComponent<FireLineScript>();
        fls.enabled = true;
        fls.beginPos = gunfire.position;
        fls.endPos = gunfire.position + forward * 100.0f;

        AutoDestroyScript ads = trajectoryObject.GetComponent<AutoDestroyScript>();
        ads.enabled = true;
        ads.life = 1;
        ads.type = AutoDestroyType.UNABLE;
        ads.destroySound = ExplodeSoundName;
    }

    public override void GunOn()
    {
        base.GunOn();
        PlayIdleAnimGunOn();
    }

    /// <summary>
    /// Chooses the remote player whose screen position is closest to the screen centre. Candidates
    /// must be on screen and in front of the camera, and in team mode they must not be teammates. A
    /// ray toward a point one unit above the player rejects the candidate if it first hits a
    /// collider on a non-player layer; if the ray hits nothing, the candidate still qualifies.
    /// </summary>
    public Player GetNearestAimPlayer()
    {
        Player result = null;

        List<RemotePlayer> tmpRemotePlayers = gameWorld.GetRemotePlayers();

        Vector2 aimTargetPosInScreen = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // Large starting value, so the first qualifying candidate always replaces it.
        float nearestDistance = 10000000000;
        foreach (RemotePlayer rp in tmpRemotePlayers)
        {
            if (rp != null)
            {
                if (GameApp.GetInstance().GetGameMode().IsTeamMode() && rp.IsSameTeam(player))
                {
                    continue;
                }

                Vector3 posInScreen = Camera.main.WorldToScreenPoint(rp.GetTransform().position);
                Vector2 onScreenPos = new Vector2(posInScreen.x, posInScreen.y);
                if (onScreenPos.x > 0 && onScreenPos.x < Screen.width && onScreenPos.y > 0 && onScreenPos.y < Screen.height && posInScreen.z > 0)
                {
                    Camera cam = Camera.main;
                    Transform cameraTransform = cam.transform;

                    ThirdPersonStandardCameraScript cameraScript = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
                    Ray centerRay = new Ray();
                    Vector3 rayDirection = (rp.GetTransform().position + Vector3.up * 1.0f - cameraTransform.position).normalized;
                    centerRay = new Ray(cameraTransform.position + rayDirection * 1.8f, rayDirection);
                    RaycastHit hit = new RaycastHit();
                    if (Physics.Raycast(centerRay, out hit, 1000, 1 << PhysicsLayer.WALL_AGAINST_BULLET | 1 << PhysicsLayer.TRANSPARENT_WALL | 1 << PhysicsLayer.FLOOR | 1 << PhysicsLayer.REMOTE_PLAYER))
                    {
                        if (hit.collider.gameObject.layer != PhysicsLayer.REMOTE_PLAYER)
                        {
                            continue;
                        }
                    }

                    float distance = Vector2.Distance(onScreenPos, aimTargetPosInScreen);
                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;
                        result = rp;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Enemy counterpart used for homing; robots, and any mode other than single or coop, get null.
    /// Enemies are ranked by screen distance to the centre. The visibility ray aims at the collider
    /// centre and rejects the enemy when the first hit is not on the enemy layer.
    /// </summary>
    public Enemy GetNearestAimEnemy()
    {
        if (player.GameUnitType == EGameUnitType.ROBOT)
        {
            return null;
        }

        Enemy result = null;

        if (GameApp.GetInstance().GetGameMode().IsSingle() || GameApp.GetInstance().GetGameMode().IsCoopMode())
        {
            Hashtable tmpEnemies = gameWorld.GetEnemies();
            object[] keys = new object[tmpEnemies.Count];
            tmpEnemies.Keys.CopyTo(keys, 0);
            Vector2 aimTargetPosInScreen = new Vector2(Screen.width / 2f, Screen.height / 2f);
            float nearestDistance = 10000000000;
            for (int i = 0; i < keys.Length; i++)
            {
                Enemy tmp = tmpEnemies[keys[i]] as Enemy;

                Vector3 posInScreen = Camera.main.WorldToScreenPoint(tmp.GetTransform().position);
                Vector2 onScreenPos = new Vector2(posInScreen.x, posInScreen.y);
                if (onScreenPos.x > 0 && onScreenPos.x < Screen.width && onScreenPos.y > 0 && onScreenPos.y < Screen.height && posInScreen.z > 0)
                {
                    Camera cam = Camera.main;
                    Transform cameraTransform = cam.transform;

                    ThirdPersonStandardCameraScript cameraScript = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
                    Ray centerRay = new Ray();
                    Vector3 rayDirection = (tmp.GetColliderCenterPosition() - cameraTransform.position).normalized;
                    // The ray starts 1.8 units out from the camera along its direction.
                    centerRay = new Ray(cameraTransform.position + rayDirection * 1.8f, rayDirection);
                    RaycastHit hit = new RaycastHit();
                    if (Physics.Raycast(centerRay, out hit, 1000, 1 << PhysicsLayer.ENEMY | 1 << PhysicsLayer.WALL_AGAINST_BULLET | 1 << PhysicsLayer.TRANSPARENT_WALL | 1 << PhysicsLayer.FLOOR | 1 << PhysicsLayer.REMOTE_PLAYER))
                    {
                        if (hit.collider.gameObject.layer != PhysicsLayer.ENEMY)
                        {
                            continue;
                        }
                    }

                    float distance = Vector2.Distance(onScreenPos, aimTargetPosInScreen);
                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;
                        result = tmp;
                    }
                }
            }
        }

        return result;
    }

    public override void Loop(float deltaTime)
    {
        if (player.IsLocal())
        {
            bool isFlying = player.GetSkills().GetSkill(SkillsType.FLY) > 0 ? true : false;		// 角色在飞行状态 重写武器动作播放
            string standModeKey;
            if (isFlying)
            {
                standModeKey = AnimationString.Fly + "_" + GetAnimationSuffix() + "_";
            }
            else
            {
                standModeKey = AnimationString.Stand + "_" + GetAnimationSuffix() + "_";
            }

            // Attack clears attacked and this block sets it after firing, so each attack fires one
            // rocket.
            if (false == attacked)
            {
                // The rocket leaves once the stand or fly attack clip, or the run-attack clip, has
                // played 10 percent.
                if (player.AnimationPlayed(standModeKey + AnimationString.Attack, 0.1f) || player.AnimationPlayed(standModeKey + AnimationString.RunAttack, 0.1f))
                {
                    GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);
                    if (aas != null)
                    {
                        aas.StartAnimation();
                    }

                    Vector3 aimForward;
                    Ray forwardRay = GetWeaponRay(gunfire, out aimForward);
                    GameObject rocket = gameWorld.GetEffectPool(EffectPoolType.W3_ROCKET).CreateObject(
                            gunfire.position,
                            aimForward,
                            Quaternion.identity);

                    // The same pooled effect serves the preview path, so the preview's
                    // auto-destroy and line components are turned off for a real shot.
                    rocket.GetComponent<AutoDestroyScript>().enabled = false;
                    rocket.GetComponent<FireLineScript>().enabled = false;

                    ProjectileScript rocketScript = rocket.GetComponent<ProjectileScript>();
                    rocketScript.dir = aimForward;
                    rocketScript.flySpeed = bulletSpeed;
                    rocketScript.explodeRadius = GetBombRange();
                    rocketScript.hitForce = hitForce;
                    rocketScript.life = life;
                    rocketScript.damage = (int)damage;
                    rocketScript.GunType = WeaponType.TrackingRPG;
                    rocketScript.targetPos = aimTarget;
                    rocketScript.bagIndex = (byte)GameApp.GetInstance().GetUserState().GetWeaponBagIndex(this);
                    rocketScript.weapon = this;

                    // -1 means no homing target; it stays -1 in VS mode and when no visible enemy
                    // is found.
                    int trackingEnemyId = -1;
                    if (GameApp.GetInstance().GetGameMode().IsVSMode())
                    {
                    }
                    else
                    {
                        rocketScript.trackingEnemy = GetNearestAimEnemy();
                        if (rocketScript.trackingEnemy != null)
                        {
                            trackingEnemyId = rocketScript.trackingEnemy.EnemyID;
                        }
                    }

                    // In multiplayer the shot, including the tracked enemy id, goes out through
                    // this request.
                    if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                    {
                        PlayerFireRocketRequest request = new PlayerFireRocketRequest(
                            (int)gunID, 
                            gunfire.position, 
                            aimForward, 
                            trackingEnemyId);
                        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                    }

                    AudioManager.GetInstance().PlaySound(FireSoundName);

                    attacked = true;
                }
            }
        }
    }

    public override void Attack(float deltaTime)
    {
        lastAttackTime = Time.time;
        attacked = false;
    }

    /// <summary>
    /// Empty override, so stopping fire does nothing for this weapon.
    /// </summary>
    public override void StopFire()
    {
    }
}
