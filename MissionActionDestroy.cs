/*
 * Removes scene objects whose MissionIDScript id matches the configured id and plays an optional
 * effect at them. LevelStart loads the effect prefab from Resources once and keeps the instance
 * hidden. StartAction scans the tagged destruction objects, destroys each match and moves the
 * shared effect there.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionActionDestroy : MissionAction
{
    //  [MissionIDScript]  required in the target destruction object
    private List<GameObject> mDestroyObject = new List<GameObject>();

    public MissionActionDestroy() { }

    public override void LoadConfig()
    {
        GameDataTable dataTable = GetDataTable();

        for (int row = 0; row < dataTable.Count; ++row)
        {
            int id = dataTable.GetInt(row, 0);
            if (id == ID)
            {
                mDestroyID = dataTable.GetInt(row, 1);
                mDestroyVFX = dataTable.GetString(row, 2);
                break;
            }
        }
    }

    public override void LevelStart()
    {
        // An empty path in column 2 means no effect, and VFX stays null.
        if (mDestroyVFX != string.Empty)
        {
            UnityEngine.Object vfx = Resources.Load(mDestroyVFX);
            VFX = UnityEngine.Object.Instantiate(vfx, Vector3.zero, Quaternion.identity) as GameObject;
            VFX.SetActive(false);
        }
    }
    public override void StartAction()
    {
        // Gets all gameObjects with missionDestroy tag
        GameObject[] missionDestruction = GameObject.FindGameObjectsWithTag(TagName.MISSION_DESTRUCTION);
        MissionIDScript missionIDScript;
        foreach (GameObject destroyObject in missionDestruction)
        {
            if (destroyObject != null)
            {
                missionIDScript = destroyObject.GetComponent<MissionIDScript>();
                if (missionIDScript.id == mDestroyID)
                { Debug.Log("Destroy " + destroyObject.name);

                    // Unity defers Destroy until the end of the frame, so the object's position is
                    // still readable on the following lines.
                    UnityEngine.Object.Destroy(destroyObject);

                    if (VFX != null)
                    {
                        // There is one effect instance, so when several objects match, it ends up
                        // at the last one.
                        VFX.transform.position = destroyObject.transform.position;
                        VFX.SetActive(true);
                    }
                }
            }
        }
    }


    private int mDestroyID;
    private GameObject VFX;
    private string mDestroyVFX = string.Empty;
}
