/*
 * Changes only the tracer of the turret machine gun. It aims the current barrel by the vehicle's
 * rotation transform rather than the player's transform, then steps to the next barrel like its
 * parent does.
 */
using UnityEngine;

public class LongSwordMachineGun : UnccTurretMachineGun
{
    public LongSwordMachineGun()
    {
    }
    public override void CreateTrajectory()
    {
        // The parent's CreateTrajectory is not called, so the attack time that restarts the
        // cooldown is stamped here.
        mLastAttackTime = Time.time;
        if (mGunPointTransformList.Count > 0
        && mGunPointTransformList[0] != null)
        {
            mGunFireObjectList[0].SetActive(true);
        }
        // The barrel is reset and then pitched by AngleV on every call, so rotations never build
        // up between calls.
        mGunPointTransformList[mCurrentGunPoint].rotation = mPlayer.mVehicle.GetRotationTransform().rotation;
        mGunPointTransformList[mCurrentGunPoint].rotation = Quaternion.AngleAxis(mPlayer.AngleV, -mGunPointTransformList[mCurrentGunPoint].right) * mGunPointTransformList[mCurrentGunPoint].rotation;


        Vector3 dir = mGunPointTransformList[mCurrentGunPoint].transform.forward.normalized;
        GameObject t = GameApp.GetInstance().GetGameWorld().GetEffectPool(EffectPoolType.V2_TRAJECTORY).CreateObject(mGunPointTransformList[mCurrentGunPoint].transform.position, dir, Quaternion.identity);
        if (t != null)
        {
            FireLineScript fScript = t.GetComponent<FireLineScript>();
            fScript.beginPos = mGunPointTransformList[mCurrentGunPoint].position;
            fScript.endPos = mGunPointTransformList[mCurrentGunPoint].position + dir * 100;
        }
        mCurrentGunPoint = (mCurrentGunPoint + 1) % mGunPointTransformList.Count;
    }
}
