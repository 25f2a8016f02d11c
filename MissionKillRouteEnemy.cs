/*
 * Counts kills of enemies that follow a route until a configured total is reached. LoadConfig
 * reads the total from the mission table, and LevelStart resets the count and creates a hidden
 * flag and portal. Other code calls SetFlag to mark the current target, SetDestination to show
 * where it heads, AddKillNum on each kill and FailTheMission to end the mission. CheckIfComplete
 * turns a reached count into success.
 */
using UnityEngine;

public class MissionKillRouteEnemy : Mission
{
    private int mTotalNumber;
    private int mCurrentNumber;
    private GameObject Flag;
    private GameObject Portal;

    public MissionKillRouteEnemy()
    {
    }

    public override void LoadConfig(int i)
    {
        base.LoadConfig(i);

        GameDataTable t = GetDataTable();

        int n = t.Count;
        for (int k = 0; k < n; k++)
        {
            int id = t.GetInt(k, 0);
            if (id == ID)
            {
                mTotalNumber = t.GetInt(k, 1);
                break;
            }
        }
    }

    public override void LevelStart()
    {
        base.LevelStart();

        mCurrentNumber = 0;
        mProcess = EMissionProcess.NORMAL;

		// Both effects are created once per level start and then reused by SetFlag and
		// SetDestination.
		Flag = UnityEngine.Object.Instantiate(Resources.Load(EffectName.FLAG_ON_ENEMY)) as GameObject;
		Flag.SetActive(false);

		Portal = UnityEngine.Object.Instantiate(Resources.Load(EffectName.PORTAL_OBJECT)) as GameObject;
		Portal.SetActive(false);
	}

    public override EMissionProcess CheckIfComplete()
    {
        if (mProcess == EMissionProcess.NORMAL && mCurrentNumber >= mTotalNumber)
        {
            mProcess = EMissionProcess.SUCCESS;
        }
        return mProcess;
    }

    public override float GetProgressPercentage()
    {
        return (float)mCurrentNumber / (float)mTotalNumber;
    }

    public override string GetProgressText()
    {
        return SummaryText + " [e4ce00](" + mCurrentNumber + " / " + mTotalNumber + ")[-]";
    }

    public void AddKillNum()
    {
        ++mCurrentNumber;
		// The flag stays hidden until SetFlag marks the next enemy.
		Flag.SetActive(false);
        TriggerAction();
    }

    public void FailTheMission()
    {
        // Only a running mission can fail, so an earlier success is kept.
        if (mProcess == EMissionProcess.NORMAL)
        {
            mProcess = EMissionProcess.FAIL;
        }
    }

	public void SetFlag(Enemy enemy)
	{
		Flag.transform.parent = enemy.GetTransform();
		// Parented to the enemy, the flag sits 4 units above it and moves with it.
		Flag.transform.localPosition = Vector3.up * 4;
		Flag.SetActive(true);
        GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_ACTION_BOSS, "routeEnemy", (enemy.GetTransform()));
	}

	public void SetDestination(GameObject point)
	{
		Portal.transform.position = point.transform.position;
		Portal.transform.rotation = point.transform.rotation;
		Portal.SetActive(true);
        GameApp.GetInstance().GetGameWorld().AddRadarPoint(TagName.MISSION_DESTINATION, "EnemyDestination", (point.transform));
	}
}
