/*
 * Loops the shop animation and spawns a small flash near its start and again near its end. It then
 * hides the object for a random 8 to 20 seconds and restarts the cycle once that timer is ready.
 * inPlayed and outPlayed make each flash happen once per cycle and are reset on every restart.
 */
using UnityEngine;

public class SwVoidShopState : SwVoidState
{
    Timer disableTimer;
    bool inPlayed;
    bool outPlayed;

    public override void Start(SwVoid swVoid)
    {
        swVoid.PlayAnimation(AnimationString.SWVOID_SHOP, WrapMode.Loop);
        inPlayed = false;
        outPlayed = false;
    }

    public override void Update(SwVoid swVoid, float deltaTime)
    {
        if (swVoid.GetObject().activeSelf == true)
        {
            if (swVoid.AnimationPlayed(AnimationString.SWVOID_SHOP, 0.01f) && !inPlayed)
            {
                // Both flashes spawn at the child named by GetCenter, using its position and
                // rotation.
                Transform Camera = swVoid.GetTransform().FindChild(swVoid.GetCenter());
                GameObject PortEffect;
                PortEffect = EffectPool.GetInstance().GetEffectPool(EffectPoolType.VD5_FLASH_SMALL).CreateObject(Camera.position, Vector3.zero, Camera.rotation); 
                inPlayed = true;
            }
            else if (swVoid.AnimationPlayed(AnimationString.SWVOID_SHOP, 0.98f) && !outPlayed)
            {
                Transform Camera = swVoid.GetTransform().FindChild(swVoid.GetCenter());
                GameObject PortEffect;
                PortEffect = EffectPool.GetInstance().GetEffectPool(EffectPoolType.VD5_FLASH_SMALL).CreateObject(Camera.position, Vector3.zero, Camera.rotation);
                outPlayed = true;
            }
            else if (swVoid.AnimationPlayed(AnimationString.SWVOID_SHOP, 0.99f))
            {
                float Interval = Random.RandomRange(8.0f, 20.0f);
                disableTimer = new Timer(Interval , false );
                swVoid.GetObject().SetActive(false);
            }
        }
        else if (disableTimer != null && disableTimer.Ready() )
        {
            swVoid.GetObject().SetActive(true);
            swVoid.PlayAnimation(AnimationString.SWVOID_SHOP, WrapMode.Loop);
            inPlayed = false;
            outPlayed = false;
        }
    }

    public override void End(SwVoid swVoid)
    {
    }
}
