/*
 * Around the base hooks, this state starts, steps and ends a heavy's shield; the SwVoid must be a
 * SwVoidHeavy or the casts throw.
 */
using UnityEngine;

public class SwVoidShieldState : SwVoidState
{
    public override void Start(SwVoid swVoid)
    {
        base.Start(swVoid);
        ((SwVoidHeavy)swVoid).StartShield();
    }

    public override void Update(SwVoid swVoid, float deltaTime)
    {
        base.Update(swVoid, deltaTime);
        ((SwVoidHeavy)swVoid).DoShield();
    }

    public override void End(SwVoid swVoid)
    {
        base.End(swVoid);
        ((SwVoidHeavy)swVoid).EndShield();
    }
}
