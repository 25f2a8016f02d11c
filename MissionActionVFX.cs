/*
 * Places a visual effect at a marker in the level and reveals it when the mission action fires.
 * LoadConfig reads this action's row from the data table to get a marker number and a Resources
 * prefab path. LevelStart finds the tagged marker whose name is the ACTION_VFX prefix plus that
 * number and spawns the prefab there, inactive. StartAction then only activates it, so the three
 * must run in that order.
 */
using System;
using GameDef;
using UnityEngine;

public class MissionActionVFX : MissionAction
{
    private string mPrefabPath;
    private GameObject mGameObject;
    private Int32 mTransformId;
    private Vector3 mSpawnPosition;
    private Quaternion mSpawnRotation;

    public override void LoadConfig()
    {
        GameDataTable gameDataTable = this.GetDataTable();
        for (int i = 0; i < gameDataTable.Count; i++)
        {
            int id = gameDataTable.GetInt(i, 0);
            // The first row whose first column equals ID wins; with no match the marker number
            // stays 0 and the path stays null.
            if (id == ID)
            {
                this.mTransformId = gameDataTable.GetInt(i, 1);
                this.mPrefabPath = gameDataTable.GetString(i, 2);
                break;
            }
        }
    }

    public override void LevelStart()
    {
        //------------ Find Object Position and create ------------
        string prefabObjectName = MissionNamePrefix.ACTION_VFX + this.mTransformId.ToString();
        bool fFlag = false;
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(TagName.MISSION_ACTION_VFX);
        foreach (GameObject g in gameObjects)
        {
            if ((null != g) && (prefabObjectName == g.name))
            {
                fFlag = true;
                this.mSpawnPosition = g.transform.position;
                this.mSpawnRotation = g.transform.rotation;
                GameObject vfxPrefab = Resources.Load(this.mPrefabPath) as GameObject;
                this.mGameObject = GameObject.Instantiate(vfxPrefab, this.mSpawnPosition, this.mSpawnRotation) as GameObject;
                this.mGameObject.SetActive(false);
                break;
            }
        }
        // With no matching marker nothing is spawned, and StartAction depends on mGameObject
        // having been created here.
        if (false == fFlag)
        {
            Debug.LogError("[NO TRANSFORM FOUND MISSION ACTION VFX] ActionID = " + this.ID + ", mTransformId = " + this.mTransformId);
        }
    }

    public override void StartAction()
    {
        Debug.Log(Time.time.ToString() + " : " + this.mPrefabPath);
        this.mGameObject.SetActive(true);
    }
}
