/*
 * Fires a homing rocket that steers toward a point near a player, then blows up after a fixed
 * lifetime. SetTransform must run first, because it sets the start position, heading, up vector
 * and clock that Update relies on. Each frame, Update turns mDirection a limited amount toward the
 * target and moves the rocket. When time runs out, it disables the object, spawns an explosion
 * effect and calls onDead.
 */
using UnityEngine;
using System;

public class CrimsonQueenTrackingRPG : EnemyShotScript
{
    [NonSerialized]
    public Player mTrackingPlayer;
    [NonSerialized]
    public Vector3 mDirection;
    [NonSerialized]
    public float mSpeed;
    [NonSerialized]
    public float mStartTime;
    /// <summary>
    /// This offset is in the player's local space, so it turns with the player.
    /// </summary>
    [NonSerialized]
    public Vector3 mOffset;

    Vector3 trackingPos;
    Vector3 mUp;

    public void SetTransform(Transform t)
    {
        transform.position = t.position;
        transform.eulerAngles = t.eulerAngles;
        // The up vector is stored once here, so LookAt keeps the launch roll.
        mUp = transform.up;
        mDirection = t.forward;
        mStartTime = Time.time;
    }

	// Update is called once per frame
	public void Update () 
    {

        if(mTrackingPlayer != null && mTrackingPlayer.InPlayingState())
        {
            // The aim point is one unit above the player plus the offset.
            trackingPos = mTrackingPlayer.GetTransform().position + Vector3.up
                + mTrackingPlayer.GetTransform().TransformDirection(mOffset);
            Vector3 direction_to_target = (trackingPos - transform.position).normalized;
            // Each frame the heading turns by at most the rotate speed times deltaTime radians, so
            // the rocket curves instead of snapping. A max magnitude change of 0 keeps the length
            // of mDirection.
            mDirection = Vector3.RotateTowards(mDirection, direction_to_target,
                CrimsonQueenParameter.TRACKING_RPG_ROTATE_SPEED*Time.deltaTime, 0.0f);
            transform.LookAt(transform.position + mDirection, mUp);
        }

        transform.Translate(mSpeed * mDirection * Time.deltaTime, Space.World);
        if(Time.time - mStartTime > CrimsonQueenParameter.TRACKING_RPG_DURATION)
        {
            // Deactivating stops further Update calls, so the explosion and onDead run once per
            // launch.
            gameObject.SetActive(false);
            GameApp.GetInstance().GetGameWorld().GetEffectPool(EffectPoolType.W3_ROCKET_BOOM_5)
                .CreateObject(gameObject.transform.position, Vector3.zero, Quaternion.identity);
            if (onDead != null)
            {
                onDead();
            }
        }
	}
}
