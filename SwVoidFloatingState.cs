/*
 * Starts idle on entry and floats each frame using deltaTime; exit falls back to the base End.
 */
using UnityEngine;

public class SwVoidFloatingState : SwVoidState
{
    public override void Start(SwVoid swVoid)
    {
        base.Start(swVoid);
        swVoid.StartIdle();
    }

    public override void Update(SwVoid swVoid,float deltaTime)
    {
        base.Update(swVoid, deltaTime);
        swVoid.DoIdleFloating(deltaTime);
    }
}
