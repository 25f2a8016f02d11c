/*
 * Spawns a boss enemy at a named spawn marker in the scene. LoadConfig reads the boss type and
 * marker number from the action's table row. LevelStart finds the tagged marker object and its
 * EnemySpecialPositionScript. StartAction spawns the boss at the marker's BornStart position, puts
 * special bosses into their born-start state and flags stage mission 0 as having its boss
 * appeared.
 */
using UnityEngine;

public class MissionActionBoss : MissionAction
{

    public MissionActionBoss()
    {
    }

    public EnemyType BossType 
    {
        get {
            return mBossType;
        }
    }

    public override void LoadConfig()
    {
        GameDataTable dataTable = GetDataTable();

        for(int row = 0; row < dataTable.Count; ++ row)
        {
            int id = dataTable.GetInt(row, 0);
            if(id == ID)
            {
                string bossTypeString = dataTable.GetString(row, 1);
                // An unknown type name is only logged, leaving mBossType at EnemyType.NA.
                if (System.Enum.IsDefined(typeof(EnemyType), bossTypeString))
                {
                    mBossType = (EnemyType)System.Enum.Parse(typeof(EnemyType), bossTypeString, true);
                }
                else
                {
                    Debug.LogError("[INVALID BOSS TYPE]: lootTypeString = " + bossTypeString);
                }
                mTransformId = dataTable.GetInt(row, 2);

                break;
            }
        }
    }

    public override void LevelStart()
    {
        mCounter = 0;
        // A marker number of 0 skips the lookup, so mPositionScript stays unset.
        if (mTransformId != 0)
        {
            string name = MissionNamePrefix.ACTION_BOSS + mTransformId.ToString();
            bool bFound = false;

            GameObject[] list = GameObject.FindGameObjectsWithTag(TagName.MISSION_ACTION_BOSS);
            foreach (GameObject go in list)
            {
                if (name == go.name)
                {
                    bFound = true;
                    mPositionScript = go.GetComponent<EnemySpecialPositionScript>();
                    if (null == mPositionScript)
                    {
                        Debug.LogError("[MISSING EnemySpecialPositionScript] ActionID = " + ID + ", mTransformId = " + mTransformId);
                    }
                    break;
                }
            }

            if (!bFound)
            {
                Debug.LogError("[NO TRANSFORM FOUND MISSION_ACTION_BOSS] ActionID = " + ID + ", mTransformId = " + mTransformId);
            }
        }
    }
    
    public override void StartAction()
    {
        // The spawn id is the fifth entry of the offset table plus the counter, so successive boss
        // spawns in a level get consecutive ids.
        Enemy en = GameApp.GetInstance().GetGameWorld().SpawnEnemy(mBossType, (short)(Global.ENEMY_SPAWN_ID_OFFSET[4] + mCounter),
            mPositionScript.BornStart.position, false, false, 1, GameApp.GetInstance().GetGameWorld().DifficultyLevel);
        EnemySpecial enSpecial = en as EnemySpecial;
        if(enSpecial != null)
        {
            enSpecial.PositionScript = mPositionScript;
            enSpecial.SetState(EnemySpecial.ENEMY_SPECIAL_BORN_START_STATE, true);
        }
        MissionManager.GetInstance().GetCurrentStageMission(0).mIsBossAppeared = true;
        mCounter += 1;
    }

    /// <summary>
    /// Static and shared by every boss action; the LevelStart of any boss action resets it to 0.
    /// </summary>
    private static int mCounter = 0;
    private int mTransformId;
    private EnemyType mBossType = EnemyType.NA;
    private EnemySpecialPositionScript mPositionScript;

}
