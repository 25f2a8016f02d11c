/*
 * Runs a boss-fight mission. LoadConfig picks one boss kind from the mission's table row.
 * LevelStart either spawns two co-op bosses chosen in the user state, or spawns that configured
 * boss from a prefab at a tagged spawn point. Each spawned boss goes into mBossList, which
 * CheckIfComplete polls until every boss is dead; it then grants achievements and, in multiplayer,
 * a share of boss gold. The world's BossTotalHp, BossTotalDamage and OnlineBossGold counters are
 * reset at level start and read again at completion to scale that reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionBoss : Mission
{
    /// <summary>
    /// Boss kind from config. It stays NONE when no row matches or the name is unknown, and it
    /// drives both the single-boss spawn switch and the per-boss achievement checks.
    /// </summary>
    EMissionBossType mBossType;
    /// <summary>
    /// Bosses of the current level, cleared at each LevelStart; entries 0 and 1 feed the two
    /// progress methods.
    /// </summary>
    List<EnemyBoss> mBossList = new List<EnemyBoss>();

    public MissionBoss()
    {

    }

    public override void LoadConfig(int i)
    {
        base.LoadConfig(i);
        // Scans for the first row whose column 0 equals this mission's ID; column 1 of that row
        // holds the boss name.
        GameDataTable tb = GetDataTable();
        mBossType = EMissionBossType.NONE;
        for (int row = 0; row < tb.Count; ++row)
        {
            int j = tb.GetInt(row, 0);
            if (j == ID)
            {
                string bossName = tb.GetString(row, 1);

                mBossType = EMissionBossType.NONE;
                // IsDefined needs the exact member name, so a name differing only in case is
                // rejected here even though Parse below ignores case.
                if (System.Enum.IsDefined(typeof(EMissionBossType), bossName))
                {
                    mBossType = (EMissionBossType)System.Enum.Parse(typeof(EMissionBossType), bossName, true);
                }
                else
                {
                    Debug.LogError("Invalid Boss Type: " + bossName);
                }
                break;
            }
        }
    }

    public override void LevelStart()
    {
        base.LevelStart();
        mBossList.Clear();

        GameApp.GetInstance().GetGameWorld().DisableNavMeshObstacle();
        mProcess = EMissionProcess.NORMAL;
        // The shared boss counters are reset before spawning, because the spawn code below adds
        // into them and the completion reward reads them.
        GameApp.GetInstance().GetGameWorld().BossTotalHp = 0;
        GameApp.GetInstance().GetGameWorld().BossTotalDamage = 0;
        GameApp.GetInstance().GetGameWorld().OnlineBossGold = 0;

        // The co-op path is taken only in multiplayer when a first boss type has been chosen;
        // otherwise the configured boss is spawned below, in multiplayer too.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetUserState().Boss1Type != EnemyType.NA)
        {
            BossCoop lBossCoop = new BossCoop();
            lBossCoop.Init();
            EnemyBoss lBoss1 = GameWorld.SpawnBoss(GameApp.GetInstance().GetUserState().Boss1Type, 99, lBossCoop.mBoss1Position);
            EnemyBoss lBoss2 = GameWorld.SpawnBoss(GameApp.GetInstance().GetUserState().Boss2Type, 100, lBossCoop.mBoss2Position);
            lBossCoop.SetBoss(lBoss1, lBoss2);
            GameApp.GetInstance().GetGameWorld().SetBoosCoop(lBossCoop);

            mBossList.Add(lBoss1);
            mBossList.Add(lBoss2);

            // Total HP is the sum of both bosses, e.g. 4000 + 6000 = 10000, and later divides the
            // damage dealt in the reward formula.
            GameApp.GetInstance().GetGameWorld().BossTotalHp = lBoss1.MaxHp + lBoss2.MaxHp;
        }
        else
        {
            // Spawn points are matched to bosses by array index, so boss i needs at least i + 1
            // tagged points.
            GameObject[] bossSpawnPointList = GameObject.FindGameObjectsWithTag(TagName.BOSS_SPAWN_POINT);
            // Holds one prefab path per boss in mBossList order, so mBossPath[i] and mBossList[i]
            // describe the same boss.
            List<string> mBossPath = new List<string>();
            EnemyBoss enemyBoss = null;
            switch (mBossType)
            {
                case EMissionBossType.SLASHER:
                    enemyBoss = new Slasher();
                    mBossPath.Add("Enemy/" + Global.QUALITY_LEVEL_1 + "/Boss/Slasher");
                    break;
                case EMissionBossType.DEADEYE:
                    enemyBoss = new DeadEye();
                    mBossPath.Add("Enemy/" + Global.QUALITY_LEVEL_1 + "/Boss/DeadEye");
                    break;
                case EMissionBossType.FROSTSTONE:
                    enemyBoss = new FrostStone();
                    mBossPath.Add("Enemy/" + Global.QUALITY_LEVEL_1 + "/Boss/FrostStone");
                    break;
                case EMissionBossType.CERBERLISK:
                    enemyBoss = new Cerberlisk();
                    mBossPath.Add("Enemy/" + Global.QUALITY_LEVEL_1 + "/Boss/Cerberlisk");
                    break;

                case EMissionBossType.CRIMSONQUEEN:
                    enemyBoss = new CrimsonQueen();
                    mBossPath.Add("Enemy/" + Global.QUALITY_LEVEL_1 + "/Boss/CrimsonQueen");
                    break;
            }
            mBossList.Add(enemyBoss);
            GameApp.GetInstance().GetUserState().CoopBossType = enemyBoss.EnemyType; 

            for (int i = 0; i < mBossList.Count; ++i)
            {
                if (bossSpawnPointList.Length > i)
                {
                    GameObject bossResource = Resources.Load(mBossPath[i]) as GameObject;
                    if (null != bossResource)
                    {
                        GameObject go = GameObject.Instantiate(bossResource, bossSpawnPointList[i].transform.position, bossSpawnPointList[i].transform.rotation) as GameObject;
                        mBossList[i].Init(go);
                        // The ID is a shared offset plus the boss index; the name "E_" + ID is the
                        // key under which the world registers the enemy.
                        mBossList[i].EnemyID = (short)(Global.ENEMY_SPAWN_ID_OFFSET[5] + i);
                        go.name = "E_" + mBossList[i].EnemyID;
                        GameApp.GetInstance().GetGameWorld().AddEnemy(go.name, mBossList[i]);
                        GameApp.GetInstance().GetGameWorld().BossTotalHp += mBossList[i].MaxHp;
                        // Gold is summed only in this path and becomes the base for the
                        // multiplayer reward at completion.
                        GameApp.GetInstance().GetGameWorld().OnlineBossGold += mBossList[i].GetLootCash();

                        // Each boss kind starts in its own opening state, passed to SetState
                        // together with true.
                        if (enemyBoss.EnemyType == EnemyType.SLASHER)
                        {
                            mBossList[i].SetState(EnemyBoss.BOSS_INIT_STATE, true);
                        }
                        else if (enemyBoss.EnemyType == EnemyType.DEAD_EYE)
                        {
                            mBossList[i].SetState(DeadEye.DEAD_EYE_BORN_STATE, true);
                        }
                        else if (enemyBoss.EnemyType == EnemyType.FROST_STONE)
                        {
                            mBossList[i].SetState(FrostStone.FROST_STONE_BORN_STATE, true);
                        }
                        else if (enemyBoss.EnemyType == EnemyType.CERBERLISK)
                        {
                            mBossList[i].SetState(Cerberlisk.CERBERLISK_INIT_STATE, true);
                        }
                        else if (enemyBoss.EnemyType == EnemyType.CRIMSON_QUEEN)
                        {
                            mBossList[i].SetState(CrimsonQueen.CRIMSON_QUEEN_BORN_STATE, true);
                        }

                        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                        {
                            // In multiplayer the spawn is sent as a request carrying the boss
                            // type, spawn position and ID.
                            EnemySpawnRequest lRequest = new EnemySpawnRequest(mBossList[i].EnemyType, EnemySpawnType.BOSS, bossSpawnPointList[i].transform.position, 0, mBossList[i].EnemyID, false, false);
                            GameApp.GetInstance().GetNetworkManager().SendRequest(lRequest);
                        }
                    }
                    else
                    {
                        Debug.LogError("Failed to load resource: " + mBossPath[i]);
                    }

                }
                else
                {
                    Debug.LogError("Missing boss spawn points");
                }
            }
        }
    }

    public override EMissionProcess CheckIfComplete()
    {
        // Evaluated only while the mission is still NORMAL and a local player exists. After
        // success it just returns SUCCESS, so achievements and cash are granted once. An empty
        // boss list counts as all dead.
        if (EMissionProcess.NORMAL == mProcess && GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
        {
            bool allBossDead = true;
            foreach (EnemyBoss boss in mBossList)
            {
                if (!boss.IsDead)
                {
                    allBossDead = false;
                    break;
                }
            }

            if (allBossDead)
            {
                mProcess = EMissionProcess.SUCCESS;

                GameWorld lGameWorld = GameApp.GetInstance().GetGameWorld();
                LocalPlayer lLocalPlayer = lGameWorld.GetLocalPlayer();
                // Achievement checks read per-player flags and counters gathered during the fight,
                // e.g. Frost Stone needs at least Global.ACHIEVEMENT_SPIKES ice spikes destroyed.
                if (mBossType == EMissionBossType.SLASHER)
                {
                    if (!lLocalPlayer.mGetSlasherWaveHited)
                    {
                        GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_DodgeSlaserWave();
                    }
                }

                if (mBossType == EMissionBossType.FROSTSTONE)
                {
                    if (lLocalPlayer.IceSpikeDestroy >= Global.ACHIEVEMENT_SPIKES)
                    {
                        GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_50Spikes();
                    }
                }

                if (mBossType == EMissionBossType.CERBERLISK)
                {
                    if (!lLocalPlayer.mGetFireDamage)
                    {
                        GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_NoFireDamage();
                    }
                }

                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                {
                    int lBossCash = lGameWorld.OnlineBossGold;
                    // With more than one player, gold is scaled as gold × (0.5 + 0.5 × players ×
                    // BossTotalDamage / BossTotalHp). For example, 1000 gold with 2 players and
                    // 3000 of 6000 HP gives 1000; 6000 of 6000 gives 1500. With one player, or
                    // zero total HP, the gold stays unscaled.
                    if (lGameWorld.PlayerCountForBoss > 1 && lGameWorld.BossTotalHp > 0)
                    {
                        // The int cast truncates the scaled value toward zero.
                        lBossCash = (int)(lBossCash * (0.5f + 0.5f * lGameWorld.PlayerCountForBoss * lGameWorld.BossTotalDamage / lGameWorld.BossTotalHp));
                    }
                    lLocalPlayer.AddBossCash(lBossCash);

                    lLocalPlayer.SetBossMithril(lGameWorld.OnlineBossMithril);
                }
            }
        }

        return mProcess;
    }

    public override float GetProgressPercentage()
    {
        // Returns the first boss's remaining health fraction, e.g. 300 of 1200 HP gives 0.25; with
        // no bosses it returns 0.
        if (mBossList.Count > 0)
        {
            return (float)mBossList[0].Hp / (float)mBossList[0].MaxHp;
        }
        return 0.0f;
    }

    public float GetBoss2ProgressPercentage()
    {
        // Only the co-op path fills a second entry, so this stays 0 in single-boss fights.
        if (mBossList.Count > 1)
        {
            return (float)mBossList[1].Hp / (float)mBossList[1].MaxHp;
        }
        return 0.0f;
    }

    public List<EnemyBoss> GetBossList()
    {
        // Returns the mission's own list rather than a copy, so a caller that edits it changes
        // what CheckIfComplete sees.
        return mBossList;
    }
}
