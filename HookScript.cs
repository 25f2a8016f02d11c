/*
 * Flies a hook forward each frame, optionally steering toward a target unit, and destroys it once
 * its lifetime runs out. Trigger contacts decide the outcome based on who owns the hook and
 * whether the game is in VS mode. A locally owned hook that hits an enemy player sends a hook
 * request over the network and attaches a pulling component to that player. It then calls
 * LocalExplode, which builds skill-based damage and runs an area explosion through a projectile
 * bullet. Hooks owned by someone else only show the blast effect. SetBeginPos should be called
 * before any hit, because beginPos is the point the hooked player is pulled toward and otherwise
 * stays at the zero vector.
 */
using UnityEngine;
using System.Collections.Generic;

public class HookScript : MonoBehaviour
{
    /// <summary>
    /// Lifetime in seconds, measured from Start; it is also passed as an argument to
    /// ExplosionDetect.
    /// </summary>
    public const float life = 10;
    public Player owner;

    private Vector3 beginPos;
    /// <summary>
    /// When null, the hook keeps flying along its current heading.
    /// </summary>
    private GameUnit targetUnit;
    private float startTime;

    private GameWorld gameWorld;
    public float flySpeed = 13f;
    protected HashSet<PenerateHitInfo> penetratingTargets = new HashSet<PenerateHitInfo>();

    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        // SetTargetUnit fetches gameWorld itself as well, so its lookup works even when it is
        // called before Start has run.
        gameWorld = GameApp.GetInstance().GetGameWorld();
    }

    // Update is called once per frame
    void Update()
    {
        // Homing happens only while the target is playing; otherwise the hook keeps the last
        // direction it faced.
        if (targetUnit != null && targetUnit.InPlayingState())
        {
            // Aims one unit above the target's position, for example a target at (5,0,5) gives the
            // aim point (5,1,5).
            transform.LookAt(targetUnit.GetPosition() + new Vector3(0, 1f, 0));
        }
        
        // Moves flySpeed units per second in world space, so with 13 and a lifetime of 10 the hook
        // travels at most about 130 units.
        transform.Translate(transform.forward * Time.deltaTime * flySpeed, Space.World);
    }

    void LateUpdate()
    {
        if (Time.time - startTime >= life)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // A hook with no owner is removed on its first contact.
        if (owner != null)
        {
            if (owner.IsLocal())
            {
                if (GameApp.GetInstance().GetGameMode().IsVSMode())
                {
                    if (other.gameObject.layer == PhysicsLayer.REMOTE_PLAYER)
                    {
                        int userID = 0;
                        bool inVehicle = false;
                        // The user ID is parsed from the name of the player root, or from the
                        // first child player root when a vehicle is hit; int.Parse throws if the
                        // name is not numeric.
                        if (other.gameObject.tag == TagName.PLAYER_ROOT)
                        {
                            userID = int.Parse(other.gameObject.name);
                        }
                        else if (other.gameObject.tag == TagName.VEHICLE_ROOT)
                        {
                            userID = 0;
                            for (int i = 0; i < other.gameObject.transform.childCount; i++)
                            {
                                if (other.gameObject.transform.GetChild(i).tag == TagName.PLAYER_ROOT)
                                {
                                    userID = int.Parse(other.gameObject.transform.GetChild(i).name);
                                    break;
                                }
                            }
                            // A player in a vehicle still takes the explosion but is not pulled.
                            inVehicle = true;
                        }
                        // An ID of 0 means no player root was found, so nothing happens and the
                        // hook keeps flying.
                        if (userID != 0)
                        {
                            RemotePlayer remotePlayer = gameWorld.GetRemotePlayerByUserID(userID);
                            if (remotePlayer != null && !remotePlayer.IsSameTeam(owner))
                            {
                                if (!inVehicle)
                                {
                                    HookPlayer(remotePlayer);
                                }
                                LocalExplode();
                            }
                        }
                    }
                    else if (other.gameObject.layer == PhysicsLayer.ENEMY)
                    {
                        // On the enemy layer, only boss remote players make the hook explode;
                        // other contacts are ignored.
                        GameObject root = Enemy.GetRootObjectByCollider(other);
                        if (root.tag == TagName.PLAYER_ROOT)
                        {
                            int userID = int.Parse(root.name);
                            RemotePlayer remotePlayer = gameWorld.GetRemotePlayerByUserID(userID);
                            if (remotePlayer != null && remotePlayer.IsBoss)
                            {
                                LocalExplode();
                            }
                        }
                    }
                }
                else
                {
                    // Outside VS mode, the local hook ignores the PLAYER layer and explodes on any
                    // other collider.
                    if (owner.IsLocal() && other.gameObject.layer == PhysicsLayer.PLAYER)
                    {
                        return;
                    }
                    else if (!owner.IsLocal() && other.gameObject.layer == PhysicsLayer.REMOTE_PLAYER)
                    {
                        if (other.gameObject == owner.GetObject())
                        {
                            return;
                        }
                    }
                    else
                    {
                        LocalExplode();
                    }
                }
            }
            else
            {
                // A hook owned by someone else deals no damage here; it only shows the effect on
                // character layers and skips its own owner.
                if (other.gameObject.layer == PhysicsLayer.REMOTE_PLAYER 
                    || other.gameObject.layer == PhysicsLayer.ENEMY 
                    || other.gameObject.layer == PhysicsLayer.PLAYER)
                {
                    if (other.gameObject == owner.GetObject())
                    {
                        return;
                    }
                    PlayExplodeAnimation();
                    Destroy(gameObject);
                }
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void LocalExplode()
    {
        if (owner.IsLocal())
        {
            // Base damage comes from the owner's HOOK special skill.
            int damage = owner.GetSkills().GetSpecialSkillDamage(AdvancedSkill.ESpecialSkillType.HOOK);

            DamageProperty p = new DamageProperty(owner, damage);
            p.criticalAttack = true;
            p.mAttackerType = AttackerType.PLAYER_SPECIAL_SKILL;
            p.isLocal = true;
            p.wType = WeaponType.NoGun;
            p.damageType = PlayerDamageType.EXPLOSION;
            p.isActiveSkill = true;
            p.weaponid = 27;
            p.buff += owner.GetSkills().GetSkill(SkillsType.ALL_DAMAGE);
            if (p.damageType != PlayerDamageType.BLUNT)
            {
                // Maps the damage type onto the matching skill by offset from DAMAGE_BLUNT. This
                // relies on the SkillsType damage entries following the PlayerDamageType order,
                // with the value 1 lining up with DAMAGE_BLUNT.
                SkillsType buff = SkillsType.DAMAGE_BLUNT + ((int)p.damageType - 1);
                p.buff += owner.GetSkills().GetSkill(buff);
            }

            // A projectile bullet is created only to run its area explosion at the hook's position
            // with the damage built above.
            BulletProjectile bullet = BulletScript.CreateBullet(BulletType.Projectile, owner) as BulletProjectile;
            if (bullet != null)
            {
                bullet.ExplosionDetect(p, null, false, 80, penetratingTargets, transform.position, life, false, true);
            }

            PlayExplodeAnimation();
        }
        // Runs on every path, so the hook is always removed even when the owner is not local.
        Destroy(gameObject);
    }

    public void PlayExplodeAnimation()
    {
        GameObject explode = gameWorld.GetEffectPool(EffectPoolType.W3_ROCKET_BOOM_9).CreateObject(transform.position, Vector3.zero, Quaternion.identity);
    }

    public Vector3 GetWeaponDir(Vector3 pos)
    {
        // For the local player, the reticle's y is flipped with Screen.height before conversion to
        // a world point. A point 80 units from the camera along that line is then taken, and the
        // direction from pos to it is returned.
        if (owner.GameUnitType == EGameUnitType.LOCAL_PLAYER)
        {
            Camera mainCamera = Camera.main;
            Transform cameraTransform = mainCamera.transform;
            ThirdPersonStandardCameraScript thirdPersonCamera = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();

            Vector3 targetPoint = new Vector3();
            bool getTarget = false;

            if (!getTarget) {
                targetPoint = mainCamera.ScreenToWorldPoint(new Vector3(thirdPersonCamera.ReticlePosition.x, 
                    Screen.height - thirdPersonCamera.ReticlePosition.y, 0.1f));
            }

            // Example: with the camera at the origin looking along +Z, targetPos is (0,0,80); from
            // pos (1,0,0) the result is (-1,0,80) normalized.
            Vector3 targetPos = cameraTransform.position + (targetPoint - cameraTransform.position).normalized * 80f;

            return (targetPos - pos).normalized;
        }
        else if (owner.GameUnitType == EGameUnitType.ROBOT)
        {
            Robot robot = owner as Robot;

            // A robot's zero aim direction falls back to its forward vector.
            Vector3 direction = robot.AimDirection;
            if (direction.Equals(Vector3.zero))
            {
                direction = owner.GetTransform().forward;
            }

            return direction;
        }

        // Any other unit type logs an error and gets a zero direction.
        Debug.LogError("game unit type is wrong: " + owner.GameUnitType);
        return Vector3.zero;
    }

    public void SetBeginPos(Vector3 pos)
    {
        beginPos = pos;
    }

    public void SetTargetUnit(int playerId)
    {
        gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld != null)
        {
            RemotePlayer remotePlayer = gameWorld.GetRemotePlayerByUserID(playerId);
            if (remotePlayer != null)
            {
                targetUnit = remotePlayer;
            }
            // The local player is checked after remote players, so it wins on a matching ID; when
            // nothing matches, the previous target is kept.
            LocalPlayer localPlayer = gameWorld.GetLocalPlayer();
            if (localPlayer != null && localPlayer.GetChannelID() == playerId)
            {
                targetUnit = localPlayer;
            }
        }
    }

    public void HookPlayer(Player player)
    {
        // First informs the network of the hit player's channel ID and the pull point, then adds a
        // HookForceScript locally. Every call adds another component.
        HookHitPlayerRequest data = new HookHitPlayerRequest(player.GetChannelID(), beginPos);
        GameApp.GetInstance().GetNetworkManager().SendRequest(data);

        HookForceScript hookForce = player.GetObject().AddComponent<HookForceScript>();
        hookForce.Init(beginPos, player);
    }
}
