/*
 * Moves a skill projectile straight ahead and applies its effect to whatever its trigger touches,
 * for at most ten seconds. Start reads the game mode to fix how often one unit can be affected.
 * Update moves the wave, and LateUpdate destroys it once its life has run out. OnTriggerEnter
 * turns the collider into a RemotePlayer, the local Player or an Enemy, picking lookups by VS
 * mode, physics layer and root tag. It then passes that unit to Impact, which runs only on the
 * owner's client and uses hitCountDic to cap repeat effects per unit.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImpactWave : MonoBehaviour
{
    /// <summary>
    /// World units per second along the wave's own forward axis, so over its 10-second life it
    /// travels about 130 units.
    /// </summary>
    public const float flySpeed = 13.0f;
    /// <summary>
    /// Lifetime in seconds, checked in LateUpdate. Impact also uses it as the heal multiplier when
    /// the game is not multiplayer.
    /// </summary>
    public const float life = 10.0f;
    private float startTime;

    public Player owner;
    private Player localPlayer;
    private GameWorld gameWorld;

    /// <summary>
    /// Highest number of contacts per unit that still take effect, set in Start to 1 or 2.
    /// </summary>
    private int MaxDamageCount;
    /// <summary>
    /// Contact count per unit, kept for the wave's whole life and counted up before the cap is
    /// checked.
    /// </summary>
    private Dictionary<GameUnit, int> hitCountDic = new Dictionary<GameUnit, int>();

    /// <summary>
    /// Value sent with PlayerHealOthersRequest when a friendly or local player is touched in
    /// multiplayer.
    /// </summary>
    private const int healDpsFacor = 10;

    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        gameWorld = GameApp.GetInstance().GetGameWorld();
        localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();

        hitCountDic.Clear();

        // The two boss modes allow one effect per unit, and every other mode allows two. With a
        // cap of 2, a unit's third contact brings its count to 3, and Impact returns early.
        if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL
            || GameApp.GetInstance().GetGameMode().ModePlay == Mode.GIANT_BETRAYAL)
        {
            MaxDamageCount = 1;
        }
        else
        {
            MaxDamageCount = 2;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity
        this.transform.Translate(this.transform.forward * Time.deltaTime * flySpeed, Space.World);
    }

    void LateUpdate()
    {
        // Measured from the time recorded in Start, so the wave is removed 10 seconds after it
        // spawns, whatever distance it has covered.
        var delta = Time.time - startTime;
        if (delta >= life)
        {
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // A wave without an owner cannot pick a side or a damage source, so it destroys itself on
        // its first contact.
        if (owner != null)
        {
            if (GameApp.GetInstance().GetGameMode().IsVSMode())
            {  // 只有多人模式才会PlayerHitPlayer
                // The collider can be a player root, whose name is a user ID, or a vehicle root.
                // For a vehicle, the first child tagged PLAYER_ROOT whose name parses to a nonzero
                // ID is used. If nothing parses, userID stays 0 and the lookup is done with 0.
                if (other.gameObject.layer == PhysicsLayer.REMOTE_PLAYER)
                {
                    int userID = 0;
                    if (other.gameObject.tag == TagName.PLAYER_ROOT)
                    {
                        int.TryParse(other.gameObject.name, out userID);
                    }
                    else if (other.gameObject.tag == TagName.VEHICLE_ROOT)
                    {
                        for (int i = 0; i < other.gameObject.transform.childCount; ++i)
                        {
                            if (other.gameObject.transform.GetChild(i).tag == TagName.PLAYER_ROOT)
                            {
                                int.TryParse(other.gameObject.transform.GetChild(i).name, out userID);
                                if (userID != 0)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    RemotePlayer remotePlayer = gameWorld.GetRemotePlayerByUserID(userID);
                    if (remotePlayer != null)
                    {
                        this.Impact(remotePlayer);
                    }
                }
                else if (other.gameObject.layer == PhysicsLayer.PLAYER)
                {
                    // Touching the local player's collider sends the local player to Impact, which
                    // treats it as friendly and heals.
                    this.Impact(this.localPlayer);
                }
                else if (other.gameObject.layer == PhysicsLayer.VOID_SHIELD)
                {
                    ShieldScript sc = other.transform.root.GetComponent<ShieldScript>();     // 虚空护盾
                    // A void shield reacts only on the owner's client, and only when the shield
                    // belongs to someone who is neither an ally nor the owner. The hit is reported
                    // with zero damage and this skill's weapon id.
                    if (owner.IsLocal() &&
                      !sc.ownedPlayer.IsFriendForce(owner) &&
                      sc.ownedPlayer != owner)
                    {
                        Player opponent = owner;
                        DamageProperty info = new DamageProperty(opponent, 0);
                        info.mAttackerType = AttackerType.PLAYER_SPECIAL_SKILL;
                        info.weaponid = (int)Skill.ESkillID.IMPACT_WAVE;//24;
                        sc.PlayerHitShield(info);
                    }
                }
                else if (other.gameObject.layer == PhysicsLayer.ENEMY)
                {
                    // multiple gameobjects may use the layer ENEMY, I'm using tag to find root gameobject
                    // 在unity3d里，很多单位都是用ENEMYlayer，所以通过tag来寻找根，进而查证单位类型
                    GameObject rootGameObject = Enemy.GetRootObjectByCollider(other);
                    // In VS mode, only ENEMY-layer hits whose root is a player are handled. The
                    // root name is read with int.Parse, so it must be numeric.
                    if (rootGameObject.tag == TagName.PLAYER_ROOT)
                    {
                        int userID = int.Parse(rootGameObject.name);
                        RemotePlayer remotePlayer = gameWorld.GetRemotePlayerByUserID(userID);
                        if (remotePlayer != null)
                        {
                            this.Impact(remotePlayer);
                        }
                    }
                }
            }
            else
            {
                if (other.gameObject.layer == PhysicsLayer.REMOTE_PLAYER)
                {
                    int userID = 0;
                    if (other.gameObject.tag == TagName.PLAYER_ROOT)
                    {
                        int.TryParse(other.gameObject.name, out userID);
                    }
                    else if (other.gameObject.tag == TagName.VEHICLE_ROOT)
                    {
                        for (int i = 0; i < other.gameObject.transform.childCount; ++i)
                        {
                            if (other.gameObject.transform.GetChild(i).tag == TagName.PLAYER_ROOT)
                            {
                                int.TryParse(other.gameObject.transform.GetChild(i).name, out userID);
                                if (userID != 0)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    RemotePlayer remotePlayer = gameWorld.GetRemotePlayerByUserID(userID);
                    if (remotePlayer != null)
                    {
                        this.Impact(remotePlayer);
                    }
                }
                else if (other.gameObject.layer == PhysicsLayer.PLAYER)
                {
                    this.Impact(this.localPlayer);
                }
                else if (other.gameObject.layer == PhysicsLayer.ENEMY)
                {
                    GameObject rootGameObject = Enemy.GetRootObjectByCollider(other);
                    // Outside VS mode, enemies are found by the name of their ENEMY_ROOT-tagged
                    // root object.
                    if (rootGameObject.tag == TagName.ENEMY_ROOT)
                    {
                        var enemy = GameApp.GetInstance().GetGameWorld().GetEnemyByID(rootGameObject.name);
                        Impact(enemy);
                    }
                }
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private void Impact(GameUnit target)
    {
        // Nothing happens on clients that do not own the wave, so each effect is started once, by
        // the shooter's client.
        if (this.owner.IsLocal())
        {
            var player = target as Player;
            if (player != null && player.InPlayingState())
            {
                // The count rises on every contact, including those past the cap, so a unit stays
                // capped for the rest of the wave's life.
                if (!this.hitCountDic.ContainsKey(player))
                {
                    hitCountDic.Add(player, 1);
                }
                else
                {
                    hitCountDic[player] += 1;
                }

                if (this.hitCountDic[player] > this.MaxDamageCount)
                    return;

                // Opponents are damaged over the network, unless a shield covers them for this
                // DamageProperty. The property is built with zero damage, attacker type and weapon
                // id.
                if (!player.IsFriendForce(this.localPlayer) && !player.IsLocal())
                {
                    Debug.Log("Hit " + player.GetChannelID());
                    var info = new DamageProperty(this.owner, 0);
                    info.mAttackerType = AttackerType.PLAYER_SPECIAL_SKILL;
                    info.weaponid = (int)Skill.ESkillID.IMPACT_WAVE;//24;
                    if (!player.IsInAnyShields(info))
                    {
                        var request = new PlayerHitPlayerRequest(info,
                            player.GetChannelID(), (byte)0);
                        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                    }
                }
                else
                {
                    // Allies and the local player are healed. In multiplayer this is a request
                    // with healDpsFacor. Otherwise the local player recovers its current DPS times
                    // life: for example, a DPS of 30 gives 30 × 10 = 300 HP.
                    if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                    {
                        Debug.Log("Heal " + player.GetChannelID());
                        var request = new PlayerHealOthersRequest(player.GetChannelID(),
                            healDpsFacor);
                        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                    }
                    else
                    {
                        this.localPlayer.RecoverHP(this.localPlayer.GetCurrentDps() * ImpactWave.life);
                    }
                }
            }

            // Enemies follow the same per-unit cap but are hit directly on this client. The damage
            // is the owner's IMPACT_WAVE special-skill damage, and isLocal is set.
            var enemy = target as Enemy;
            if (enemy != null && enemy.InPlayingState())
            {
                if (!this.hitCountDic.ContainsKey(enemy))
                {
                    hitCountDic.Add(enemy, 1);
                }
                else
                {
                    hitCountDic[enemy] += 1;
                }

                if (this.hitCountDic[enemy] > this.MaxDamageCount)
                    return;

                int damage = this.owner.GetSkills().GetSpecialSkillDamage(AdvancedSkill.ESpecialSkillType.IMPACT_WAVE);
                DamageProperty info = new DamageProperty(this.owner, damage);
                info.mAttackerType = AttackerType.PLAYER_SPECIAL_SKILL;
                info.weaponid = (int)Skill.ESkillID.IMPACT_WAVE;//24;
                info.isLocal = true;

                enemy.HitEnemy(this.owner, info);
            }
        }
    }
}
