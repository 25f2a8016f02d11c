/*
 * Base state whose entry, per-frame and exit hooks are empty, for subclasses to override.
 */
using UnityEngine;

public abstract class SwVoidState
{
    public virtual void Start(SwVoid swVoid)
    {
    }

    public virtual void Update(SwVoid swVoid, float deltaTime)
    {
    }

    public virtual void End(SwVoid swVoid)
    {

    }
}
