/*
 * Drives automatic pickup for any SwVoid and, when the state is left, stamps endPickupTime with
 * the current game time.
 */
using UnityEngine;

public class SwVoidAutoPickState : SwVoidState
{
    public override void Start(SwVoid swVoid)
    {
        swVoid.StartAutoPickup();
    }

    public override void Update(SwVoid swVoid,float deltaTime)
    {
        swVoid.DoAutoPickup();
    }

    public override void End(SwVoid swVoid)
    {
        swVoid.endPickupTime = Time.time;
    }
}
