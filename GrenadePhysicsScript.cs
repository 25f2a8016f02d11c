/*
 * Launches a rigidbody grenade with one impulse of 15 along dir in Start, scaled by
 * VSMath.GL_FLY_BOOTH in versus mode. It destroys itself after life seconds, so dir and life must
 * be set before Start.
 */
using UnityEngine;

public class GrenadePhysicsScript : MonoBehaviour
{
    protected Transform proTransform;
    public float life;
    public Vector3 dir;

    protected float createdTime;

    public void Start()
    {
        proTransform = transform;
        createdTime = Time.time;
        float force = 15;
        if (GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            force *= VSMath.GL_FLY_BOOTH;
        }
        rigidbody.AddForce(dir*force, ForceMode.Impulse);
    }

    public void Update()
    {
        if (Time.time - createdTime > life)
        {
            DestroyObject(gameObject);
        }
    }
}
