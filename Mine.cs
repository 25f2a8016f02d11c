/*
 * A placed mine that stays hidden until an eligible target enters its trigger sphere, then rises,
 * fades in and fires a projectile at that target. Init resets its state and starts Blink for the
 * owner and allies (a visible pulse) or Hide for everyone else. Both coroutines set IsReadyForExp
 * once the closing animation and fade-out finish. OnTriggerStay checks eligibility by game mode
 * and physics layer, clears the flag, and starts Appear. Appear fires through CreateProjectile on
 * the owner's client and deactivates the mine, or goes back to Blink or Hide when the target is
 * gone. A mine with no owner deactivates itself.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 地雷
/// </summary>
public class Mine : MonoBehaviour
{
    public Player owner;

    /// <summary>
    /// Fade-out time: alpha drops by deltaTime / 0.5 each frame, so a full fade from 1 takes about
    /// half a second.
    /// </summary>
    private const float hideTime = 0.5f;
    /// <summary>
    /// Fade-in time used by Appear: about 1.5 seconds pass between triggering and firing.
    /// </summary>
    private const float waitTime = 1.5f;
    /// <summary>
    /// Init writes this into the SphereCollider, so the sensing range is 30 whatever the prefab
    /// holds.
    /// </summary>
    private const float triggerRadius = 30.0f;

    public const float flySpeed = 50.0f;
    public const float bombRadius = 6.0f;

    private const string animationString = "open";

    public GameObject mineEntity;
    private Material mat;

    private GameWorld gameWorld;
    private Player localPlayer;

    /// <summary>
    /// Gate that is false until Hide or Blink completes and is cleared as soon as a trigger is
    /// accepted, so only one Appear sequence runs at a time.
    /// </summary>
    private bool IsReadyForExp;
    private GameUnit target;
    private Vector3 originalPosition;

    public void Init()
    {
        mat = mineEntity.renderer.material;
        mat.SetFloat("_Alpha", 1.0f);

        gameWorld = GameApp.GetInstance().GetGameWorld();
        localPlayer = gameWorld.GetLocalPlayer();

        gameObject.GetComponent<SphereCollider>().radius = triggerRadius;

        IsReadyForExp = false;
        target = null;

        // Anchor point: Hide and Blink pull the mine back toward it, and Appear lifts it toward
        // one unit above it.
        originalPosition = transform.position;

        // Stops any coroutine left over from an earlier Init of this object before starting a new
        // one.
        StopAllCoroutines();
        if (owner != null)
        {
            if (owner.IsLocal() || owner.IsFriendForce(localPlayer))
            {
                StartCoroutine(Blink());
            }
            else
            {
                StartCoroutine(Hide());
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (owner != null)
        {
            // In VS mode a target can be a remote player's collider, the local player's collider,
            // or an enemy-layer collider whose root is tagged as a player.
            if (GameApp.GetInstance().GetGameMode().IsVSMode())
            {
                if (other.gameObject.layer == PhysicsLayer.REMOTE_PLAYER)
                {
                    // The collider's object name is parsed as the remote player's user id.
                    RemotePlayer remotePlayer = gameWorld.GetRemotePlayerByUserID(int.Parse(other.gameObject.name));
					
                    if (remotePlayer != null
                        && remotePlayer != owner
                        && !remotePlayer.IsFriendForce(owner)
                        && IsReadyForExp
                        && !remotePlayer.GetSkills().HasSkill(SkillsType.FLY)
                        )
                    {
                        IsReadyForExp = false;

                        StopAllCoroutines();
                        target = remotePlayer;
                        StartCoroutine(Appear());
                    }
                }
                else if (other.gameObject.layer == PhysicsLayer.PLAYER)
                {
                    // The local player is a target only when the mine belongs to someone who is
                    // neither the local player nor an ally; flying players are ignored in every
                    // branch.
                    if (!owner.IsLocal() 
                        && !owner.IsFriendForce(localPlayer)
                        && IsReadyForExp
                        && !localPlayer.GetSkills().HasSkill(SkillsType.FLY)
                    )
                    {
                        IsReadyForExp = false;
						
                        StopAllCoroutines();
                        target = localPlayer;
                        StartCoroutine(Appear());
                    }
                }
                else if (other.gameObject.layer == PhysicsLayer.ENEMY)
                {
                    GameObject root = Enemy.GetRootObjectByCollider(other);

                    if (root.tag == TagName.PLAYER_ROOT)
                    {
                        int userid = int.Parse(root.name);
                        RemotePlayer remotePlayer = gameWorld.GetRemotePlayerByUserID(userid);

                        if (remotePlayer != null
                            && remotePlayer != owner
                            && !remotePlayer.IsFriendForce(owner)
                            && IsReadyForExp
                            && !remotePlayer.GetSkills().HasSkill(SkillsType.FLY))
                        {
                            IsReadyForExp = false;

                            StopAllCoroutines();
                            target = remotePlayer;
                            StartCoroutine(Appear());
                        }
                    }
                }
            }
            else
            {
                // Outside VS mode any enemy-layer collider triggers the mine. The target is
                // assigned only for roots tagged ENEMY_ROOT; if it stays null, Appear falls back
                // to Blink or Hide instead of firing.
                if (other.gameObject.layer == PhysicsLayer.ENEMY
                    && IsReadyForExp)
                {
                    IsReadyForExp = false;
                   
                    StopAllCoroutines();
                    GameObject root = Enemy.GetRootObjectByCollider(other);
                    if (root.tag == TagName.ENEMY_ROOT)
                    {
                        target = GameApp.GetInstance().GetGameWorld().GetEnemyByID(root.name);
                    }
                    StartCoroutine(Appear());
                }
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private IEnumerator Hide()
    {
        // The open clip is played backwards from its end, and the fade begins once it is 90
        // percent rewound.
        animation[animationString].speed = -1;
        animation[animationString].normalizedTime = 1;
        animation.Play(animationString);

        while (animation[animationString].normalizedTime > 0.1f)
        {
            yield return null;
        }

        while (mat.GetFloat("_Alpha") > 0)
        {
            float alpha = mat.GetFloat("_Alpha");
            mat.SetFloat("_Alpha", alpha - Time.deltaTime / hideTime);
			
			// Each frame closes a deltaTime / hideTime fraction of the remaining gap, so the mine
			// eases back to its anchor.
			transform.Translate((originalPosition - transform.position) * Time.deltaTime / hideTime, Space.World);
			
            yield return null;
        }

        IsReadyForExp = true;

        yield return null;
    }

    private void CreateProjectile()
    {
        // The shot is aimed from the mine's current raised position at the target's position.
        Vector3 dir = (target.GetPosition() - transform.position).normalized;
        Vector3 pos = transform.position;

        GameObject obj = gameWorld.GetEffectPool(EffectPoolType.MINE_PROJECTILE)
                                    .CreateObject(pos, dir, Quaternion.identity);
        obj.transform.localScale = Vector3.one;

        // The pooled effect object also carries auto-destroy and fire-line scripts; disabling them
        // leaves ProjectileScript alone to move and explode it.
        AutoDestroyScript autoDestroy = obj.GetComponent<AutoDestroyScript>();
        if (autoDestroy != null)
        {
            autoDestroy.enabled = false;
        }

        FireLineScript fireLine = obj.GetComponent<FireLineScript>();
        if (fireLine != null)
        {
            fireLine.enabled = false;
        }

        ProjectileScript script = obj.GetComponent<ProjectileScript>();
        script.enabled = true;
        script.isLocal = true;
        script.GunType = WeaponType.NoGun;

        script.dir = dir;
        script.flySpeed = flySpeed;

        script.explodeRadius = bombRadius;
        script.hitForce = 0.0f;
        script.life = 10.0f;
        // Damage comes from the owner's MINE special skill, not from any weapon.
        script.damage = owner.GetSkills().GetSpecialSkillDamage(AdvancedSkill.ESpecialSkillType.MINE);

        script.targetPos = target.GetPosition();
        script.isMine = true;

        // In multiplayer the shot is also sent to the network so other clients can show it.
        if(GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            PlayerFireRocketRequest request = new PlayerFireRocketRequest(AdvancedSkill.ESpecialSkillType.MINE, pos, dir);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }

    private IEnumerator Appear()
    {
        // The open clip plays forward at one third speed while alpha climbs from 0 to 1 over about
        // waitTime seconds.
        animation[animationString].speed = 1.0f / 3.0f;
        animation[animationString].normalizedTime = 0;
        animation.Play(animationString);

        mat.SetFloat("_Alpha", 0.0f);

        while (mat.GetFloat("_Alpha") < 1)
        {
            float alpha = mat.GetFloat("_Alpha");
            mat.SetFloat("_Alpha", alpha + Time.deltaTime / waitTime);
			
			transform.Translate((originalPosition + Vector3.up - transform.position) * Time.deltaTime / waitTime, Space.World);
			
            yield return null;
        }

        if (owner != null)
        {
            // The target must still be in a playing state. Only the owner's client creates the
            // projectile, but every client deactivates the mine.
            if (target != null && target.InPlayingState())
            {
                if (owner.IsLocal())
                {
                    CreateProjectile();
                }

                gameObject.SetActive(false);
            }
            else if (owner.IsLocal() || owner.IsFriendForce(localPlayer))
            {
                StartCoroutine(Blink());
            }
            else
            {
                StartCoroutine(Hide());
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
        yield return null;
    }

    private IEnumerator Blink()
    {
        // Same close-and-fade sequence as Hide, after which the mine is marked ready.
        animation[animationString].speed = -1;
        animation[animationString].normalizedTime = 1;
        animation.Play(animationString);

        while (animation[animationString].normalizedTime > 0.1f)
        {
            yield return null;
        }

        while (mat.GetFloat("_Alpha") > 0)
        {
            float alpha = mat.GetFloat("_Alpha");
            mat.SetFloat("_Alpha", alpha - Time.deltaTime / hideTime);
			
			transform.Translate((originalPosition - transform.position) * Time.deltaTime / hideTime, Space.World);
            yield return null;
        }
        IsReadyForExp = true;

        // This endless pulse lasts until StopAllCoroutines runs in OnTriggerStay or Init. Example:
        // at Time.time 1.0, PingPong with length 0.75 gives alpha 0.5.
        while (true)
        {
            mat.SetFloat("_Alpha", Mathf.PingPong(Time.time, 0.75f));
            yield return null;
        }
    }
}
