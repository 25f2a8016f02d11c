/*
 * A trigger on the projectile layer that reports its first valid contact to its demoman and then
 * disables itself.
 */
using UnityEngine;

public class SwVoidExplodeCollider : MonoBehaviour 
{
    public SwVoidDemoman mSwVoid;      
    public bool isLocal = false;
    
    void Awake()
    {
        gameObject.layer = PhysicsLayer.PROJECTILE;
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (!enabled)
            return;

        // A local charge ignores everything on the PLAYER layer, while a remote charge ignores
        // only its owner's object on the REMOTE_PLAYER layer.
        if (isLocal && other.gameObject.layer == PhysicsLayer.PLAYER)
            return;
        
        if (!isLocal && other.gameObject.layer == PhysicsLayer.REMOTE_PLAYER)
        {
            if (other.gameObject == mSwVoid.GetPlayer().GetObject())
                return;
        }

        mSwVoid.ColliderTouched(other.gameObject);

        //粘住玩家之后关闭碰撞器
        enabled = false;
    }
}
