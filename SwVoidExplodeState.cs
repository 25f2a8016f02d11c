/*
 * After the base hooks, this state starts, steps and ends a demoman's explosion; the SwVoid must
 * be a SwVoidDemoman or the casts throw.
 */
using UnityEngine;

public class SwVoidExplodeState : SwVoidState
{
    public override void Start(SwVoid swVoid)
    {
        base.Start(swVoid);
        ((SwVoidDemoman)swVoid).StartExplode();
    }

    public override void Update(SwVoid swVoid,float deltaTime)
    {
        base.Update(swVoid, deltaTime);
        ((SwVoidDemoman)swVoid).DoExplode();
    }

    public override void End(SwVoid swVoid)
    {
        base.End(swVoid);
        ((SwVoidDemoman)swVoid).EndExplode();
    }
}
