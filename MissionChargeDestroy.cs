/*
 * Runs a mission where one configured power charger and a set of numbered destructible objects are
 * enabled, and the player must destroy those objects. LoadConfig reads the charger id and item
 * ids. LevelStart matches scene objects by the number left after stripping a name prefix,
 * activating matches and hiding the rest. Destroyed items are counted through
 * IncreaseDestroyedNumber, and CheckIfComplete succeeds when that count equals the configured
 * total. Radar helpers mark the charger or the remaining items.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionChargeDestroy : Mission
{

    byte mPowerId;
    List<byte> mItemIdList;
    int mTotalNumber;
    int mDestroyedCount;
    public GameObject mPowerCharger;
    List<GameObject> mDestructibleItems;

    public MissionChargeDestroy()
    {

    }

    public override void LoadConfig(int i)
    {
        base.LoadConfig(i);
        GameDataTable tb = GetDataTable();
        mItemIdList = new List<byte>();

        for (int row = 0; row < tb.Count; ++row)
        {
            int j = tb.GetInt(row, 0);
            if (j == ID)
            {
                // Row layout: column 1 is the charger id, column 2 the item count, then that many
                // item ids from column 3 on; a repeated id is kept once.
                mPowerId = (byte)tb.GetInt(row, 1);
                mTotalNumber = tb.GetInt(row, 2);
                for (int k = 0; k < mTotalNumber; ++k)
                {
                    byte id = (byte)tb.GetInt(row, 3 + k);
                    if (!mItemIdList.Contains(id))
                    {
                        mItemIdList.Add(id);
                    }
                }
                break;
            }
        }

    }

    public override void LevelStart()
    {
        base.LevelStart();
        // The count and item list are rebuilt on each start, so earlier items are not carried
        // over.
        mDestroyedCount = 0;
        mDestructibleItems = new List<GameObject>();

        mProcess = EMissionProcess.NORMAL;
        // The world's destructible registry is cleared before the matching items are added back
        // below.
        GameApp.GetInstance().GetGameWorld().ClearDestructibleDictionary();
        Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();

        localPlayer.isPowerful = false;
        // For the Power

        GameObject[] mPowerChargerList = GameObject.FindGameObjectsWithTag(TagName.MISSION_POWER_CHARGER);

        foreach (GameObject p in mPowerChargerList)
        {
            int id = 0;
            // Scene names are prefix plus number; the remainder must parse as an int, otherwise
            // the object is logged and left as it is.
            string pName = p.name.Replace(MissionNamePrefix.POWER_CHARGER, string.Empty);
            if (int.TryParse(pName, out id))
            {

                // Only the charger whose number equals the configured id stays active and linked
                // to this mission; every other charger is disabled and hidden.
                if ((byte)id == mPowerId)
                {
                    MissionManager.SetMissionGameObjectState(p, true);
                    p.GetComponent<MissionPowerScript>().enabled = true;
                    p.GetComponent<MissionPowerScript>().SetMission(this);
                    mPowerCharger = p;

                    AddMissionChargerPoint();
                }
                else
                {
                    p.GetComponent<MissionPowerScript>().enabled = false;
                    MissionManager.SetMissionGameObjectState(p, false);
                }
            }
            else
            {
                Debug.Log("Failed to parse id. p = " + pName);
            }
        }

        GameObject[] mAllDestructibleItem = GameObject.FindGameObjectsWithTag(TagName.DESTRUCTIBLE);

        foreach (GameObject d in mAllDestructibleItem)
        {
            int id = 0;
            string pName = d.name.Replace(MissionNamePrefix.DESTRUCTIBLE, string.Empty);
            if (int.TryParse(pName, out id))
            {
                // Destructibles outside the configured list are hidden, and only listed ones are
                // linked to this mission and registered.
                if (!mItemIdList.Contains((byte)id))
                {
                    MissionManager.SetMissionGameObjectState(d, false);

                }
                else
                {
                    MissionManager.SetMissionGameObjectState(d, true);
                    mDestructibleItems.Add(d);

                    DestructibleObjectScript p = d.GetComponent<DestructibleObjectScript>();
                    p.SetOwnerMission(this);

                    GameApp.GetInstance().GetGameWorld().AddDestructible(d);
                }
            }
            else
            {
                Debug.Log("Failed to parse id. p = " + pName);
            }
        }

    }

    public override EMissionProcess CheckIfComplete()
    {
        // Needs an exact match between the count and mTotalNumber; once SUCCESS is set it is
        // returned from then on.
        if (EMissionProcess.NORMAL == mProcess && mDestroyedCount == mTotalNumber)
        {
            mProcess = EMissionProcess.SUCCESS;
        }

        return mProcess;
    }

    public override string GetProgressText()
    {
        // Shows the summary followed by e.g. "(2 / 5)" inside inline colour markup.
        return SummaryText + " [e4ce00](" + mDestroyedCount + " / " + mTotalNumber + ")[-]";
    }

    public void IncreaseDestroyedNumber()
    {
        mDestroyedCount += 1;
    }

    public void AddMissionDestructiblePoint()
    {
        string key = string.Empty;

        // Items already destroyed are skipped; keys use the item's list index, so an item gets the
        // same key on every call.
        for (int i = 0; i < mDestructibleItems.Count; i++)
        {
            DestructibleObjectScript p = mDestructibleItems[i].GetComponent<DestructibleObjectScript>();
            if (!p.mDestroyed)
            {
                key = RadarPointKeyName.CHARGE_DESTRUCTIBLE_ITEM + i.ToString();
                GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_ENEMY_BASE, key, mDestructibleItems[i].transform);
            }
        }
    }

    public void RemoveMissionDestructiblePoint()
    {
        // Removes the radar point of every item by its transform, whether destroyed or not.
        foreach (GameObject d in mDestructibleItems)
        {
            GameApp.GetInstance().GetGameWorld().RemoveRadarPointByTransform(d.transform);
        }
    }

    public void AddMissionChargerPoint()
    {
        GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_BOMB, RadarPointKeyName.POWER_CHARGER, mPowerCharger.transform);
    }

    public override float GetProgressPercentage()
    {
        // Fraction destroyed, e.g. 3 of 4 gives 0.75.
        return (float)mDestroyedCount / mTotalNumber;
    }
}
