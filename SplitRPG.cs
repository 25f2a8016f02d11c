/*
 * Implements a weapon that shows a short-lived aiming line, fires a pooled rocket flagged to
 * split, and turns each split into one or two half-damage homing rockets. Split takes a position
 * and flight direction and picks two sideways rockets when the player has the ROCKET_SPLIT skill,
 * otherwise one rocket pointing straight up. GenerateSmallRPG gives each small rocket a target
 * from GetNearestAimPlayer in VS modes or GetNearestAimEnemy otherwise, and records its ID in
 * trackingID for the network request. In multiplayer, the main shot and every small rocket each
 * send a PlayerFireRocketRequest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplitRPG : TrackingRPG {

    /// <summary>
    /// ID of the target chosen for the latest small rocket, or -1 when none was found.
    /// GenerateSmallRPG resets it on every call and reads it only to build its request.
    /// </summary>
    private int trackingID;

    /// <summary>
    /// Homing search limits: 30 units against enemies and 8 against remote players. ForwardAngle
    /// keeps only targets within 60 degrees of the player's facing.
    /// </summary>
    private float PVETrackingRadius = 30f;
    private float PVPTrackingRadius = 8f;
    private float ForwardAngle = 60f;

    public override WeaponType GetWeaponType() {
        return WeaponType.SplitRPG;
    }

    public override void Init( Player player ) {
        base.Init( player );
        // In the final-boss and boss-versus-player modes, the enemy search radius doubles from 30
        // to 60.
        if ( GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL || GameApp.GetInstance().GetGameMode().IsBossVSPlayer() ) {
            PVETrackingRadius *= 2f;
        }
    }

    public override void CreateTrajectoryUI( GameObject avatar, GameObject gunObj, GameObject gunObjL ) {
        AudioManager.GetInstance().PlaySoundAt( FireSoundName, avatar.transform.position );
        if ( gunObj.animation != null && gunObj.animation["open"] != null ) {
            gunObj.animation.Play( "open" );
        }

        gunfire = GetGunFire( gunObj );

        Vector3 fireDir = gunfire.forward.normalized;

        // The same pool serves preview and real shots, so each use sets which scripts run. Here
        // the projectile logic is off, and only the line and the auto-destroy run.
        GameObject rocket = EffectPool.GetInstance().GetEffectPool( EffectPoolType.W28_ROCKET ).CreateObject( gunfire.position, Vector3.zero, gunfire.rotation );

        ProjectileScript rocketScript = rocket.GetComponent<ProjectileScript>();
        rocketScript.enabled = false;

        FireLineScript fireLations = rocket.GetComponent<FireLineScript>();
        fireLations.enabled = true;
        
        fireLations.beginPos = gunfire.position;
        // The line runs 100 units from the muzzle along its normalized forward direction.
        fireLations.endPos = gunfire.position + fireDir * 100;

        AutoDestroyScript autoDestroy = rocket.GetComponent<AutoDestroyScript>();
        autoDestroy.enabled = true;
        // The preview removes itself after 1 second.
        autoDestroy.life = 1f;
        autoDestroy.type = AutoDestroyType.UNABLE;
        autoDestroy.destroySound = ExplodeSoundName;
    }

    public override void Attack( float deltaTime ) {
        lastAttackTime = Time.time;
        AudioManager.GetInstance().PlaySound( FireSoundName );
        PlayAttackAnimation();

        // Each shot spends enegyConsume from the user state.
        GameApp.GetInstance().GetUserState().UseEnegy(enegyConsume);

        if (aas != null) {
            aas.StartAnimation();
        }

        Vector3 position = Vector3.zero;
        // Only the out position from GetWeaponRay is used. It becomes the rocket's dir and the
        // third argument of the fire request.
        Ray bulletRay = GetWeaponRay( gunfire, out position );

        GameObject rocket = gameWorld.GetEffectPool( EffectPoolType.W28_ROCKET ).CreateObject( gunfire.position, position, Quaternion.identity );
        AutoDestroyScript ads = rocket.GetComponent<AutoDestroyScript>();
        // Turns off the preview-only scripts that CreateTrajectoryUI may have left enabled on this
        // pooled object.
        if ( ads != null ) {
            ads.enabled = false;
        }
        FireLineScript fls = rocket.GetComponent<FireLineScript>();
        if ( fls != null ) {
            fls.enabled = false;
        }

        ProjectileScript rRocketScript = rocket.GetComponent<ProjectileScript>();
        rRocketScript.enabled = true;
        rRocketScript.isLocal = true;
        rRocketScript.dir = position;
        rRocketScript.flySpeed = bulletSpeed;
        rRocketScript.explodeRadius = GetBombRange();
        rRocketScript.hitForce = hitForce;

        rRocketScript.life = 10;
        rRocketScript.damage = ( int )damage;
        rRocketScript.GunType = WeaponType.SplitRPG;
        rRocketScript.targetPos = aimTarget;
        rRocketScript.weapon = this;
        // isSpliting marks this as the rocket that will split. The small rockets from
        // GenerateSmallRPG get isSplited instead.
        rRocketScript.isSpliting = true;

        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer()) {
            // This request carries no tracking ID. Each small rocket sends its own request that
            // includes one.
            PlayerFireRocketRequest request = new PlayerFireRocketRequest(gunID, gunfire.position, position);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }

    public override void Loop( float deltaTime ) {
    }

    public void Split( Vector3 position, Vector3 projectileDir ) {
        if (player.GetSkills().HasSkill(SkillsType.ROCKET_SPLIT)) {
            AudioManager.GetInstance().PlaySoundAt(FireSoundName, position);
            // Tilting the flight direction upward before turning it gives rising side shots. For
            // example, dir (0,0,1) becomes (0,1,1). Turning that 90 degrees about Y gives (1,1,0),
            // about (0.707,0.707,0), and -90 degrees gives about (-0.707,0.707,0).
            Vector3 target1 = projectileDir + Vector3.up;
            Vector3 leftDir = Quaternion.Euler(0, 90, 0) * target1;
            Vector3 dir1 = leftDir.normalized;
            Vector3 rightDir = Quaternion.Euler(0, -90, 0) * target1;
            Vector3 dir2 = rightDir.normalized;

            GenerateSmallRPG(position, dir1, 1);
            GenerateSmallRPG(position, dir2, 2);
        } else {
            AudioManager.GetInstance().PlaySoundAt(FireSoundName, position);
            // Without the skill, a single rocket leaves the split point straight up.
            Vector3 dir3 = Vector3.up;
            GenerateSmallRPG(position, dir3, 1);
        }
    }

    /// <summary>
    /// The index chooses the pool: 1 uses W28_ROCKET1 and 2 uses W28_ROCKET2. Split only ever
    /// passes these two values.
    /// </summary>
    public void GenerateSmallRPG( Vector3 position, Vector3 projectileDir, int index ) {
        GameObject smallRPGObj = null;
        if ( index == 1 ) {
            smallRPGObj = gameWorld.GetEffectPool( EffectPoolType.W28_ROCKET1 ).CreateObject( position, projectileDir, Quaternion.identity );
        } else if ( index == 2 ) {
            smallRPGObj = gameWorld.GetEffectPool( EffectPoolType.W28_ROCKET2 ).CreateObject( position, projectileDir, Quaternion.identity );
        }

        AutoDestroyScript ads = smallRPGObj.GetComponent<AutoDestroyScript>();
        if ( ads != null ) {
            ads.enabled = false;
        }
        FireLineScript fls = smallRPGObj.GetComponent<FireLineScript>();
        if ( fls != null ) {
            fls.enabled = false;
        }

        ProjectileScript rocketScript = smallRPGObj.GetComponent<ProjectileScript>();
        rocketScript.enabled = true;
        rocketScript.isLocal = true;
        rocketScript.dir = projectileDir;
        rocketScript.flySpeed = bulletSpeed;
        rocketScript.explodeRadius = GetBombRange();
        rocketScript.hitForce = hitForce;

        rocketScript.life = 10;
        // The cast applies before the division, so the result is an integer. For example, damage
        // 45.7 becomes 45 and then 22.
        rocketScript.damage = ( int )damage / 2;
        rocketScript.GunType = WeaponType.SplitRPG;
        // The initial aim point is two units along the rocket's direction from the split point.
        rocketScript.targetPos = position + projectileDir * 2;
        rocketScript.weapon = this;
        rocketScript.isSplited = true;

        trackingID = -1;
        // VS modes search for remote players, and all other modes search for enemies.
        // GetNearestAimEnemy only searches in single or coop mode, so other modes leave
        // trackingEnemy null.
        if ( GameApp.GetInstance().GetGameMode().IsVSMode() ) {
            rocketScript.trackingPlayer = GetNearestAimPlayer( position );
            if ( rocketScript.trackingPlayer != null ) {
                trackingID = rocketScript.trackingPlayer.GetChannelID();
            }
        } else {
            rocketScript.trackingEnemy = GetNearestAimEnemy( position );
            if ( rocketScript.trackingEnemy != null ) {
                trackingID = rocketScript.trackingEnemy.EnemyID;
            }
        }

        if ( GameApp.GetInstance().GetGameMode().IsMultiPlayer() ) {
            PlayerFireRocketRequest request = new PlayerFireRocketRequest( gunID, position, projectileDir, trackingID );
            GameApp.GetInstance().GetNetworkManager().SendRequest( request );
        }
    }

    private void PlayAttackAnimation() {
        if ( gun.animation != null && gun.animation["open"] != null ) {
            gun.animation.Play( "open" );
        }
    }

    public Enemy GetNearestAimEnemy( Vector3 position ) {
        // Weapons held by robot units never give rockets a homing target.
        if ( player.GameUnitType == EGameUnitType.ROBOT ) return null;
        Enemy enemy = null;
        if ( GameApp.GetInstance().GetGameMode().IsSingle() || GameApp.GetInstance().GetGameMode().IsCoopMode() ) {
            Hashtable enemies = gameWorld.GetEnemies();
            // The best distance starts at the radius, so only targets strictly nearer count. On
            // equal distances, the first one found stays.
            float minDistance = PVETrackingRadius;
            foreach ( Enemy et in enemies.Values ) {
                Ray ray = new Ray();
                Vector3 dir = ( et.GetColliderCenterPosition() - position ).normalized;
                ray = new Ray( position, dir );
                RaycastHit hit = new RaycastHit();
                // The ray runs from the split point toward the enemy's collider centre. Walls and
                // floor are in the mask, so they block it. The hit is checked only for the enemy
                // layer, not for being this particular enemy.
                if ( Physics.Raycast( ray, out hit, PVETrackingRadius, ( 1 << PhysicsLayer.ENEMY ) | ( 1 << PhysicsLayer.WALL_AGAINST_BULLET ) | ( 1 << PhysicsLayer.FLOOR ) ) ) {
                    if ( hit.collider.gameObject.layer == PhysicsLayer.ENEMY &&
                        Vector3.Angle( player.GetTransform().forward, et.GetPosition() - player.GetPosition() ) < ForwardAngle ) {
                        // Distance is measured to GetPosition, not to the collider centre used for
                        // the ray.
                        float dis = Vector3.Distance( position, et.GetPosition() );
                        if ( dis < minDistance ) {
                            enemy = et;
                            minDistance = dis;
                        }
                    }
                }
            }
        }
        return enemy;
    }

    public Player GetNearestAimPlayer( Vector3 position ) {
        if ( player.GameUnitType == EGameUnitType.ROBOT ) return null;
        Player remotePlayer = null;
        if ( GameApp.GetInstance().GetGameMode().IsVSMode() ) {
            List<RemotePlayer> remotePlayers = gameWorld.GetRemotePlayers();
            float minDistance = PVPTrackingRadius;
            foreach ( RemotePlayer rPlayer in remotePlayers ) {
                Ray ray = new Ray();
                // The ray aims one unit above the remote player's position.
                Vector3 dir = ( rPlayer.GetPosition() + Vector3.up - position ).normalized;
                ray = new Ray( position, dir );
                RaycastHit hit = new RaycastHit();

                // The ENEMY layer is also in the mask, because a player's colliders can sit on
                // that layer. The branch below handles that case.
                if ( Physics.Raycast( ray, out hit, PVPTrackingRadius, ( 1 << PhysicsLayer.REMOTE_PLAYER ) | ( 1 << PhysicsLayer.WALL_AGAINST_BULLET ) | ( 1 << PhysicsLayer.FLOOR ) | ( 1 << PhysicsLayer.ENEMY ) ) ) {
                    if ( hit.collider.gameObject.layer == PhysicsLayer.REMOTE_PLAYER ) {
                        // IsFriendForce excludes players on the shooter's side.
                        if ( Vector3.Angle( player.GetTransform().forward, rPlayer.GetPosition() - player.GetPosition() ) < ForwardAngle && !rPlayer.IsFriendForce( player ) ) {
                            float dis = Vector3.Distance( position, rPlayer.GetPosition() );
                            if ( dis < minDistance ) {
                                remotePlayer = rPlayer;
                                minDistance = dis;
                            }
                        }
                    } else if ( hit.collider.gameObject.layer == PhysicsLayer.ENEMY ) {
                        // The player is also accepted when the hit collider's root object is
                        // tagged PLAYER_ROOT, as long as it is within the forward angle and not
                        // on the shooter's side.
                        GameObject obj = Enemy.GetRootObjectByCollider( hit.collider );
                        if ( obj.tag == TagName.PLAYER_ROOT &&
                            Vector3.Angle( player.GetTransform().forward, rPlayer.GetPosition() - player.GetPosition() ) < ForwardAngle && !rPlayer.IsFriendForce( player ) ) {
                            float dis = Vector3.Distance( position, rPlayer.GetPosition() );
                            if ( dis < minDistance ) {
                                remotePlayer = rPlayer;
                                minDistance = dis;
                            }
                        }
                    }
                }
            }
        }
        return remotePlayer;
    }
}
