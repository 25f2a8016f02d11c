/*
 * Runs a medic's auto-heal on entry, each frame with deltaTime, and on exit, skipping the base
 * hooks; it needs a SwVoidMedic.
 */
using UnityEngine;

public class SwVoidAutoHealState : SwVoidState
{
    public override void Start(SwVoid swVoid)
    {
        ((SwVoidMedic)swVoid).StartAutoHeal();
    }

    public override void Update(SwVoid swVoid,float deltaTime)
    {
        ((SwVoidMedic)swVoid).DoAutoHeal(deltaTime);
    }

    public override void End(SwVoid swVoid)
    {
        ((SwVoidMedic)swVoid).EndAutoHeal();
    }
}
