/*
 * Drops a loot pickup at a named scene marker, or at the local player when the marker number is 0.
 * LoadConfig reads the loot type, marker, scatter radius and two parameters that are passed
 * through to pickup creation. LevelStart caches the marker position. StartAction picks the final
 * point and creates the pickup only in single-player or on the master player.
 */
using UnityEngine;

public class MissionActionPickup : MissionAction
{
    public MissionActionPickup()
    {
    }

    public override void LoadConfig()
    {
        GameDataTable dataTable = GetDataTable();

        for(int row = 0; row < dataTable.Count; ++ row)
        {
            int id = dataTable.GetInt(row, 0);
            if(id == ID)
            {
                string typeString = dataTable.GetString(row, 1);
                if (System.Enum.IsDefined(typeof(LootType), typeString))
                {
                    mLootType = (LootType)System.Enum.Parse(typeof(LootType), typeString, true);
                }
                else
                {
                    Debug.LogError("[INVALID PICKUP TYPE]: lootTypeString = " + typeString);
                }

                mTransformId = dataTable.GetInt(row, 2);
                mRadius = dataTable.GetFloat(row, 3);
                mParameter1 = dataTable.GetFloat(row, 4);
                mParameter2 = dataTable.GetFloat(row, 5);
                break;
            }
        }
    }

    public override void LevelStart()
    {
        // Marker 0 skips the lookup; the position is taken from the player in StartAction instead.
        if (mTransformId != 0)
        {
            string name = MissionNamePrefix.ACTION_PICKUP + mTransformId.ToString();
            bool bFound = false;

            GameObject[] list = GameObject.FindGameObjectsWithTag(TagName.MISSION_ACTION_PICKUP);
            foreach (GameObject go in list)
            {
                if (name == go.name)
                {
                    bFound = true;
                    mSpawnPosition = go.transform.position;
                    break;
                }
            }

            if (!bFound)
            {
                Debug.LogError("[NO TRANSFORM FOUND MISSION_ACTION_PICKUP] ActionID = " + ID + ", mTransformId = " + mTransformId);
            }
        }
    }

    public override void StartAction()
    {
        // Marker 0 is resolved at action time, so the pickup appears wherever the player is when
        // the action fires.
        if(mTransformId == 0)
        {
            Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (null != player && null != player.GetTransform())
            {
                mSpawnPosition = player.GetTransform().position;
            }
        }

        Vector3 pos = mSpawnPosition;
        if (mRadius > 0)
        {
            // This holds a random angle in radians; with mRadius 3 and an angle of 90 degrees, the
            // point is offset by (0, 0, 3).
            float radius = Random.Range(0f, 360f) * Mathf.Deg2Rad;
            pos = mSpawnPosition + mRadius * new Vector3(Mathf.Cos(radius), 0f, Mathf.Sin(radius));
            Ray ray = new Ray(pos, Vector3.down);
            RaycastHit hit;
            int layerMask = 1 << PhysicsLayer.FLOOR;
            // A point with no FLOOR-layer hit within 2 units straight below it falls back to the
            // centre point.
            if (!Physics.Raycast(ray, out hit, 2f, layerMask))
            {
                pos = mSpawnPosition;
            }
            
        }
        // Other players in multiplayer create nothing here.
        if (GameApp.GetInstance().GetGameMode().IsSingle() || Lobby.GetInstance().IsMasterPlayer )
        {
			GameWorld.TryCreatePickUp(mLootType, pos, mParameter1, mParameter2, null);
        }
    }

    private LootType mLootType;
    private int mTransformId;
    private float mRadius;
    private float mParameter1;
    private float mParameter2;
    private Vector3 mSpawnPosition;

}
