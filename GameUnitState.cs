/*
 * Base unit state whose hooks do nothing and which never reports finished unless overridden. One
 * state instance can serve many units, so GetData keeps per-unit data in the unit's StateData,
 * keyed by the state itself. It creates that data on first access.
 */
using UnityEngine;

public class GameUnitStateData
{
}

public class GameUnitState
{
    public virtual void Start(GameUnit gameUnit)
    {

    }
    public virtual void Update(GameUnit gameUnit)
    {

    }
    public virtual void End(GameUnit gameUnit)
    {

    }
    public virtual bool IsFinish(GameUnit gameUnit)
    {
        return false;
    }

    public virtual void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {

    }

    protected T GetData<T>(GameUnit gameUnit) where T : GameUnitStateData, new()
    {
        if (!gameUnit.StateData.ContainsKey(this))
        {
            gameUnit.StateData.Add(this, new T());
        }
        return (T)gameUnit.StateData[this];
    }

}
