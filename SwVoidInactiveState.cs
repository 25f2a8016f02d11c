/*
 * Forwards entry, each frame and exit to the SwVoid's inactive handlers, skipping the base hooks.
 */
using UnityEngine;

public class SwVoidInactiveState : SwVoidState
{
    public override void Start(SwVoid swVoid)
    {
        swVoid.StartInactive();
    }

    public override void Update(SwVoid swVoid,float deltaTime)
    {
        swVoid.DoInactive();
    }

    public override void End(SwVoid swVoid)
    {
        swVoid.EndInactive();
    }
}
