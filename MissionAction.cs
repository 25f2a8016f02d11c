/*
 * Base for timed mission actions. LoadConfig reads the action's row from a data table, and
 * LevelStart resolves scene objects from those values, so it needs LoadConfig first. OnTrigger
 * records the trigger time and hands the action to the mission manager, CanStart reports when
 * Delay has passed, and StartAction performs the action.
 */
using UnityEngine;

public abstract class MissionAction
{
    protected MissionAction() { }

    public int ID { get; set; }

    public float Delay { get; set; }

    public MissionActionType Type { get; set; }
    
    public EDifficultMode difficultMode { get; set; }

    public virtual void LoadConfig()
    {
    }

    public virtual void LevelStart()
    {
    }
    
    public virtual void StartAction()
    {
    }

    public void OnTrigger()
    {
        mStartTime = Time.time;
        MissionManager.GetInstance().AddAction(this);
    }

    public bool CanStart()
    {
        return (Time.time - mStartTime) > Delay;
    }

    protected GameDataTable GetDataTable()
    {
        string fileName = DataFileName.ACTION_LIST;
        if(difficultMode == EDifficultMode.HEROIC)
        {
            fileName = DataFileName.ACTION_LIST_HEROIC;
        }
        return GameDataManager.GetInstance().GetGameDataTable(fileName, Type.ToString());
    }

    private float mStartTime = 0.0f;
}
