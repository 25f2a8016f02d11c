/*
 * Around the base hooks, this state starts, steps and ends a scout's dash; the SwVoid must be a
 * SwVoidScout or the casts throw.
 */
using UnityEngine;

public class SwVoidDashState : SwVoidState
{
    public override void Start(SwVoid swVoid)
    {
        base.Start(swVoid);
        ((SwVoidScout)swVoid).StartDash();
    }

    public override void Update(SwVoid swVoid,float deltaTime)
    {
        base.Update(swVoid, deltaTime);
        ((SwVoidScout)swVoid).DoDash();
    }

    public override void End(SwVoid swVoid)
    {
        base.End(swVoid);
        ((SwVoidScout)swVoid).EndDash();
    }
}
