/*
 * Runs the Crimson Queen's tracking-RPG attack in three phases: it opens, keeps firing RPG volleys
 * while turning toward its target, then closes. Start resets the per-unit data, records
 * LastRPGTime and sets how long the loop phase lasts. Update moves InnerState from 0 to 1 to 2
 * based on animation and clock checks. IsFinish reports done once the closing clip ends in phase
 * 2. Only the master player spawns RPGs, while animation, sound and phase changes run on every
 * client.
 */
using UnityEngine;

public class CrimsonQueenTrackingRPGState : EnemyState
{
    public CrimsonQueenTrackingRPGState()
    {

    }

    public override void Start(Enemy enemy)
    {
        MyData data = GetData<MyData>(enemy);
        data.InnerState = 0;
        data.HasSpawnedSecondWaveRPG = false;
        enemy.PlayAnimation("bee01", WrapMode.ClampForever);
        enemy.LookAtTargetHorizontal();
        CrimsonQueen crimsonQueen = (CrimsonQueen)enemy;
        crimsonQueen.LastRPGTime = Time.time;
        // Above mind state zero, the loop phase is lengthened by the second-wave delay, so the
        // second volley fires before the boss closes. For example, mind state 1 lasts
        // TRACKING_RPG_STATE2_DURATION + TRACKING_RPG_SECOND_WAVE_TIME.
        if (crimsonQueen.GetMindStateInt() > 0)
        {
            data.State2Duration = CrimsonQueenParameter.TRACKING_RPG_STATE2_DURATION + CrimsonQueenParameter.TRACKING_RPG_SECOND_WAVE_TIME;
        }
        else
        {
            data.State2Duration = CrimsonQueenParameter.TRACKING_RPG_STATE2_DURATION;
        }
        crimsonQueen.ClearTrackingRPGList();
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        MyData data = GetData<MyData>(enemy);
        CrimsonQueen boss = (CrimsonQueen)enemy;
        LookAtTargetPosition(enemy, CrimsonQueenParameter.TRACKING_RPG_BOSS_ROTATE_SPEED);
        // Phase 0 waits for "bee01" to finish and takes StartTime at that moment, so the
        // second-wave delay and State2Duration both count from the start of the loop clip, not
        // from Start.
        if (data.InnerState == 0)
        {
            if (enemy.IsAnimationTriggered(CrimsonQueenParameter.BEE_OPEN_SOUND_TIME))
            {
                enemy.PlaySound(AudioName.CRIMSONQUEEN_BEE_OPEN);
            }
            if (enemy.IsAnimationFinish())
            {
                enemy.PlayAnimation("bee02", WrapMode.Loop);
                data.StartTime = Time.time;
                data.InnerState++;
                if (enemy.IsMasterPlayer == true)
                {
                    // The volley size is indexed by mind state, so TRACKING_RPG_NUM needs an entry
                    // for every mind state the boss can reach.
                    boss.SpawnRPG(CrimsonQueenParameter.TRACKING_RPG_NUM[boss.GetMindStateInt()]);
                }
            }
        }
        else if (data.InnerState == 1)
        {
            // The flag limits the second wave to one volley. It is set on every client, so
            // non-master clients also stop re-checking.
            if (boss.GetMindStateInt() > 0 && !data.HasSpawnedSecondWaveRPG && Time.time - data.StartTime > CrimsonQueenParameter.TRACKING_RPG_SECOND_WAVE_TIME)
            {
                data.HasSpawnedSecondWaveRPG = true;
                if (enemy.IsMasterPlayer == true)
                {
                    boss.SpawnRPG(CrimsonQueenParameter.TRACKING_RPG_NUM[boss.GetMindStateInt()]);
                }
            }
            if (Time.time - data.StartTime > data.State2Duration)
            {
                enemy.PlayAnimation("bee03", WrapMode.ClampForever);
                enemy.PlaySound(AudioName.CRIMSONQUEEN_BEE_CLOSE);
                data.InnerState++;
            }
        }
        else if (data.InnerState == 2)
        {
        }
    }

    public override void End(Enemy enemy)
    {
    }

    public override bool IsFinish(GameUnit gameUnit)
    {
        MyData data = GetData<MyData>(gameUnit);
        // Both conditions are required. ClampForever holds "bee03" on its last frame, so once
        // finished the check stays true.
        return data.InnerState == 2 && gameUnit.IsAnimationFinish();
    }

    public class MyData : GameUnitStateData
    {
        public int InnerState;

        public float StartTime;

        public bool HasSpawnedSecondWaveRPG;

        public float State2Duration;
    }
}
