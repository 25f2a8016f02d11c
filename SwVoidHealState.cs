/*
 * Around the base hooks, this state starts, steps and ends a medic's heal; unlike auto-heal, its
 * step takes no deltaTime.
 */
using UnityEngine;

public class SwVoidHealState : SwVoidState
{
    public override void Start(SwVoid swVoid)
    {
        base.Start(swVoid);
        ((SwVoidMedic)swVoid).StartHeal();
    }

    public override void Update(SwVoid swVoid,float deltaTime)
    {
        base.Update(swVoid, deltaTime);
        ((SwVoidMedic)swVoid).DoHeal();
    }

    public override void End(SwVoid swVoid)
    {
        base.End(swVoid);
        ((SwVoidMedic)swVoid).EndHeal();
    }
}
