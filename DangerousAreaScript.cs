/*
 * Damages the local player at fixed intervals while a player-layer collider stays in this trigger.
 * The area can remove itself after ExistDuration. Each area has its own player-to-Timer map unless
 * Group is set; areas with the same Group share one map.
 */
using UnityEngine;
using System.Collections.Generic;
public class DangerousAreaScript : MonoBehaviour
{

    /// <summary>
    /// This map is static, so it outlives single areas. Every area in a group reads and consumes
    /// the same per-player timer, which means overlapping areas of one group do not add extra
    /// ticks.
    /// </summary>
    static Dictionary<int, Dictionary<GameUnit, Timer>> sSharedTimerDictionary = new Dictionary<int, Dictionary<GameUnit, Timer>>();

    public int Damage;
    public EDamageType DamageType;
    public enum EDamageType
    {
        CONSTANT =0,
        PERCENTAGE = 1,
    }
    public float ExistDuration;
    public float DamageInterval;

    /// <summary>
    /// A value of -1 means the area is ungrouped and keeps a private timer map.
    /// </summary>
    public int Group = -1;

    float startTime;

    Dictionary<GameUnit, Timer> TimerDictionary;
    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        if (Group == -1)
        {
            TimerDictionary = new Dictionary<GameUnit, Timer>();
        }
        else
        {
            if (!sSharedTimerDictionary.ContainsKey(Group))
                sSharedTimerDictionary.Add(Group, new Dictionary<GameUnit, Timer>());
            TimerDictionary = sSharedTimerDictionary[Group];
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A zero or negative ExistDuration makes the area last until something else destroys it.
        if (ExistDuration > 0f)
        {
            if (Time.time - startTime >= ExistDuration)
            {
                Destroy(gameObject);
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == PhysicsLayer.PLAYER)
        {
            // The layer check only picks the trigger. The damage always goes to the local player,
            // not to the collider that entered.
            Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (!TimerDictionary.ContainsKey(player))
            {
                Timer newTimer = new Timer(DamageInterval, true);
                TimerDictionary.Add(player, newTimer);
            }
            if (TimerDictionary[player].Ready())
            {
                // A flying player takes no damage, but the timer is still consumed below, so
                // landing does not cause an instant hit.
                bool fly = player.GetSkills().GetSkill(SkillsType.FLY) > 0f ? true : false;
                if (!fly)
                {
                    if (player.GetUserState().GetSelectedStageIndex() == 3 && player.GetUserState().GetSelectedSubStageIndex() == Global.BOSS_FINAL_SUB_STAGE_ID)
                    {
                        player.mGetFireDamage = true;
                    }
                    // PERCENTAGE treats Damage as a percent of MaxHp. For example, Damage 10 with
                    // MaxHp 500 gives 50.
                    if (DamageType == EDamageType.CONSTANT)
                        player.OnHit(new DamageProperty(null, Damage));
                    else if (DamageType == EDamageType.PERCENTAGE)
                        player.OnHit(new DamageProperty(null, Damage * player.MaxHp / 100));
                }
                TimerDictionary[player].Do();
            }
        }
    }
}
