/*
 * Places a prefab at a named scene marker when the action starts, optionally as a destructible or
 * twin object. LoadConfig reads the marker number, Resources path, breakable flag, hit points and
 * twin settings from columns 1 to 6. LevelStart copies the position and rotation of the tagged
 * marker object. StartAction instantiates the prefab there and then registers or configures it.
 */
using UnityEngine;

public class MissionActionObject : MissionAction
{
    public MissionActionObject()
    {
    }

    public override void LoadConfig()
    {
        GameDataTable dataTable = GetDataTable();

        for (int row = 0; row < dataTable.Count; ++row)
        {
            int id = dataTable.GetInt(row, 0);
            if (id == ID)
            {
                mTransformId = dataTable.GetInt(row, 1);
                mPrefabPath = dataTable.GetString(row, 2);
                mIsBreakable = dataTable.GetBoolean(row, 3);
                mMaxHp = dataTable.GetInt(row, 4);
                mIsTwin = dataTable.GetBoolean(row, 5);
                mTwinID = dataTable.GetInt(row, 6);
                break;
            }
        }
    }

    public override void LevelStart()
    {
        {
            // Unlike the pickup action, there is no special case for marker 0; a missing marker is
            // logged and the spawn position stays at Vector3.zero.
            string name = MissionNamePrefix.ACTION_OBJECT + mTransformId.ToString();
            bool bFound = false;

            GameObject[] actionObjects = GameObject.FindGameObjectsWithTag(TagName.MISSION_ACTION_OBJECT);
            foreach (GameObject go in actionObjects)
            {
                if (name == go.name)
                {
                    bFound = true;
                    mSpawnPosition = go.transform.position;
                    mSpawnRotation = go.transform.rotation;
                    break;
                }
            }

            if (!bFound)
            {
                Debug.LogError("[NO TRANSFORM FOUND MISSION ACTION OBJECT] ActionID = " + ID + ", mTransformId = " + mTransformId);
            }
        }
    }

    public override void StartAction()
    {
        Debug.Log(Time.time.ToString() + " : " + mPrefabPath);
        // Resources.Load returns null for a wrong path, and then nothing is spawned beyond a log
        // line.
        GameObject go = Resources.Load(mPrefabPath) as GameObject;
        if (go != null)
        {
            mGameObject = UnityEngine.Object.Instantiate(go, mSpawnPosition, mSpawnRotation) as GameObject;
            if (mIsBreakable)
            {
                DestructibleObjectScript script = mGameObject.GetComponent<DestructibleObjectScript>();
                if(null != script)//destructible object
                {
                    // Hit points apply only when the prefab carries DestructibleObjectScript.
                    script.MaxHp = mMaxHp;
                }

                int currentTime = GameApp.GetInstance().GetGameWorld().GetDestructibleCount();
                // Appending the current destructible count makes names distinct: a clone named
                // Crate(Clone) with three already registered becomes Crate(Clone)3.
                mGameObject.name += currentTime;
                GameApp.GetInstance().GetGameWorld().AddDestructible(mGameObject);
                if(mIsTwin && null != script)
                {
                    script.mTwinID = mTwinID;
                }
            }
            else if (mIsTwin)// twin block
            {
                // Non-breakable twin objects get the twin id and are initialized through
                // TwinBlockScript; breakable twins store it on the destructible script instead.
                mGameObject.GetComponent<TwinBlockScript>().ID = mTwinID;
                mGameObject.GetComponent<TwinBlockScript>().Init();
            }
        }
        else
        {
            Debug.Log("Can't find " + mPrefabPath);
        }
    }

    private bool mIsBreakable;
    private string mPrefabPath;
    private GameObject mGameObject;
    private int mMaxHp;
    private int mTransformId;
    private Vector3 mSpawnPosition;
    private Quaternion mSpawnRotation;
    private int mTwinID;
    private bool mIsTwin;
}
