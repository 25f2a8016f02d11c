/*
 * RPG variant that uses the W15_ROCKET effect and plays the gun-on idle animation when drawn.
 */
using UnityEngine;

public class TwinRPG : RPG
{
    public TwinRPG()
        : base()
    {

    }

    protected override EffectPoolType GetRocketEffect()
    {
        return EffectPoolType.W15_ROCKET;
    }

    public override void GunOn()
    {
        base.GunOn();
        PlayIdleAnimGunOn();
    }
}
