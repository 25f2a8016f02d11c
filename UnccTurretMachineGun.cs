/*
 * Runs a turret machine gun that fires one ray bullet per shot and takes turns across its gun
 * points for the tracer. mCurrentGunPoint picks that barrel and advances after every Attack and
 * CreateTrajectory call, while a single shared spark sits at the centre of all barrels. Hits come
 * from a ray through the reticle, with impact marks from the V2 shoot-mark pool, and a looping
 * sound brackets the firing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnccTurretMachineGun : VehicleWeapon
{
    /// <summary>
    /// This is the index of the barrel for the next tracer. It wraps modulo the gun point count, so
    /// with three points it runs 0, 1, 2, 0.
    /// </summary>
    protected int mCurrentGunPoint;
    public UnccTurretMachineGun()
    {
    }
    //virtual function
	public override void Init(Player player, float baseDamage, float damageRatio,
		float damageRadius, float attackFrequency, PlayerDamageType damageType, float bulletSpeed)
	{
        base.Init(player, baseDamage, damageRatio, damageRadius, attackFrequency, damageType, bulletSpeed);
        mWeaponType = EVehicleWeaponType.UNCC_TURRET_MACHINE_GUN;
        // Init restarts the rotation at the first gun point.
        mCurrentGunPoint = 0;
	}

    public override void CreateGunEffect()
    {
        GameObject fireSource = Resources.Load(EffectName.V2_SPARK) as GameObject;
        mGunFireObjectList = new List<GameObject>();
        if (mGunPointTransformList.Count > 0)
        {
            Vector3 pos = Vector3.zero;
            foreach (Transform t in mGunPointTransformList)
            {
                pos = pos + t.position;
            }
            // The spark is placed at the average of all gun point positions and parented to the
            // first point so it moves with the turret. For example, points at (-1,0,2) and (1,0,2)
            // give (0,0,2).
            GameObject gun = Object.Instantiate(fireSource, pos / mGunPointTransformList.Count, Quaternion.identity) as GameObject;
            gun.transform.parent = mGunPointTransformList[0];
            mGunFireObjectList.Add(gun);
    
        }
        StopGunEffect();
    }
	public override bool IsTypeOfLoopShooting()
	{
		return true;
	}

	public override void StartLoopingSound()
	{
        AudioManager.GetInstance().PlaySoundSingleLoop(AudioName.UNCC_TURRET_SHOOT, mPlayer.GetObject(), mPlayer.GetTransform());
    }

	public override void EndLoopingSound()
	{
		AudioManager.GetInstance().StopSound(AudioName.UNCC_TURRET_SHOOT, mPlayer.GetObject());
	}

    public override void StopGunEffect()
    {
        foreach (GameObject go in mGunFireObjectList)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
        }
    }
    public override void CreateTrajectory()
    {
		base.CreateTrajectory();
		if (mGunPointTransformList.Count > 0
		&& mGunPointTransformList[0] != null)
		{
			// There is only one spark, at index 0, shared by every barrel.
			mGunFireObjectList[0].SetActive(true);
		}
        // The current barrel is reset to the player's facing and then pitched by AngleV, so
        // rotations never build up between shots.
        mGunPointTransformList[mCurrentGunPoint].rotation = mPlayer.GetTransform().rotation;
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
    public override void Attack()
    {
        if (CoolDown())
        {
            mLastAttackTime = Time.time;
            Camera viewCamera = Camera.main;
            Transform viewPoint = viewCamera.transform;
            ThirdPersonStandardCameraScript cameraScript = Camera.main.GetComponent<ThirdPersonStandardCameraScript>();
            Ray ray = new Ray();
            Vector3 point = viewCamera.ScreenToWorldPoint(new Vector3(cameraScript.ReticlePosition.x, Screen.height - cameraScript.ReticlePosition.y, 0.1f));
            RaycastHit hitInfo = new RaycastHit();
            hitInfo.point = viewPoint.position + ((point - viewPoint.position).normalized) * 80;
            if (mGunPointTransformList.Count > 0
            && mGunPointTransformList[0] != null)
            {
                mGunFireObjectList[0].SetActive(true);
            }
            // There is no facing check here. The hit ray always starts at the camera, 1.8 units
            // along the reticle direction.
            Vector3 rayDir = (point - viewPoint.position).normalized;
            // The tracer runs from the current barrel toward the aim point 80 units from the
            // camera and has no effect on the hit.
            Vector3 bulletDir = (hitInfo.point - mGunPointTransformList[mCurrentGunPoint].position).normalized;

            List<Ray> listRay = new List<Ray>();
            ray = new Ray(viewPoint.position + rayDir * 1.8f, rayDir);
            listRay.Add(ray);
            BulletRay bullet = BulletScript.CreateBullet(BulletType.Ray, mPlayer) as BulletRay;
            if (bullet != null)
            {
                DamageProperty damageProperty = CreateDamageProperty();
                // Only one ray is passed, so each Attack makes a single hit test, whichever barrel
                // shows the tracer.
                bullet.ShootDetect(damageProperty, listRay, 40, GameApp.GetInstance().GetGameWorld().GetEffectPool(EffectPoolType.V2_SHOOT_MARK), 1000, 0, 1, false);

            }
            GameObject t = GameApp.GetInstance().GetGameWorld().GetEffectPool(EffectPoolType.V2_TRAJECTORY).CreateObject(mGunPointTransformList[mCurrentGunPoint].transform.position, bulletDir, Quaternion.identity);
            if (t != null)
            {
                FireLineScript fScript = t.GetComponent<FireLineScript>();
                fScript.beginPos = mGunPointTransformList[mCurrentGunPoint].position;
                fScript.endPos = mGunPointTransformList[mCurrentGunPoint].position + bulletDir * 100;
            }
            // Attack shares this counter with CreateTrajectory, so mixing the two calls still
            // visits the barrels in turn.
            mCurrentGunPoint = (mCurrentGunPoint + 1) % mGunPointTransformList.Count;
        }
    }

}
