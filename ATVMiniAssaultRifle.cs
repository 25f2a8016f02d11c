/*
 * Runs a multi-barrel vehicle gun that fires an instant ray bullet from every gun point on each
 * shot. Sparks and gun points are matched by index, so CreateGunEffect must run after the gun
 * points are added. Attack aims through the reticle when the camera looks roughly the vehicle's
 * way, and otherwise it fires along each barrel. CreateTrajectory only shows sparks and tracers
 * along the barrels, and the firing sound loops between StartLoopingSound and EndLoopingSound.
 */
using UnityEngine;
using System.Collections.Generic;

public class ATVMiniAssaultRifle : VehicleWeapon
{
    public ATVMiniAssaultRifle()
    {
    }
    //virtual function
    public override void Init(Player player, float baseDamage, float damageRatio,
        float damageRadius, float attackFrequency, PlayerDamageType damageType, float bulletSpeed)
    {
        base.Init(player, baseDamage, damageRatio, damageRadius, attackFrequency, damageType, bulletSpeed);
        mWeaponType = EVehicleWeaponType.ATV_MINI_ASSAULT_RIFLE;
    }

    public override void CreateGunEffect()
    {
        GameObject fireSource = Resources.Load(EffectName.V1_SPARK) as GameObject;
        mGunFireObjectList = new List<GameObject>();
        foreach (Transform t in mGunPointTransformList)
        {
            // Each spark starts at its gun point and is parented to it, so it follows the barrel
            // as the vehicle moves. StopGunEffect then hides all of them until a shot.
            GameObject gun = Object.Instantiate(fireSource, t.position, Quaternion.identity) as GameObject;
            gun.transform.parent = t;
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
        AudioManager.GetInstance().PlaySoundSingleLoop(AudioName.ATV_MINI_SHOOT, mPlayer.GetObject(), mPlayer.GetTransform());
    }

    public override void EndLoopingSound()
    {
        AudioManager.GetInstance().StopSound(AudioName.ATV_MINI_SHOOT, mPlayer.GetObject());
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
        for (int i = 0; i < mGunPointTransformList.Count; i++)
        {
            if (mGunPointTransformList[i] != null)
            {
                mGunFireObjectList[i].SetActive(true);
            }
           

            // The barrel is first reset to the player's facing and then pitched by the player's
            // vertical angle around its own negative right axis, so the pitch never builds up over
            // repeated calls.
            mGunPointTransformList[i].rotation = mPlayer.GetTransform().rotation;
            mGunPointTransformList[i].rotation = Quaternion.AngleAxis(mPlayer.AngleV, -mGunPointTransformList[i].right) * mGunPointTransformList[i].rotation;

            Vector3 dir = mGunPointTransformList[i].transform.forward.normalized;
            GameObject t = GameApp.GetInstance().GetGameWorld().GetEffectPool(EffectPoolType.V1_TRAJECTORY).CreateObject(mGunPointTransformList[i].transform.position, dir, Quaternion.identity);
            if (t != null)
            {
                FireLineScript fScript = t.GetComponent<FireLineScript>();
                fScript.beginPos = mGunPointTransformList[i].position;
                fScript.endPos = mGunPointTransformList[i].position + dir * 100;
            }
        }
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
            // The reticle's y is subtracted from Screen.height, so it is taken as measured from
            // the top of the screen. The point sits 0.1 units in front of the camera and only
            // serves to give a direction through the reticle.
            Vector3 point = viewCamera.ScreenToWorldPoint(new Vector3(cameraScript.ReticlePosition.x, Screen.height - cameraScript.ReticlePosition.y, 0.1f));
            RaycastHit hitInfo = new RaycastHit();
            // hitInfo only holds an aim point 80 units from the camera along that reticle
            // direction.
            hitInfo.point = viewPoint.position + ((point - viewPoint.position).normalized) * 80;
            bool facingSameDir = true;
            Vector3 cameraFow = viewPoint.forward;
            cameraFow.y = 0;
            Vector3 playerFow = mPlayer.mVehicle.GetTransform().forward;
            playerFow.y = 0;
            // Only the flat directions are compared. For example, camera forward (0,0,1) and
            // vehicle forward (1,0,1) are 45 degrees apart, which is more than 30, so each barrel
            // fires along its own forward instead of at the reticle.
            if (Vector3.Angle(cameraFow, playerFow) > 30.0f)
            {
                facingSameDir = false;
            }
            for (int i = 0; i < mGunPointTransformList.Count; i++)
            {
                if (mGunPointTransformList[i] != null)
                {
                    mGunFireObjectList[i].SetActive(true);
                }
                Vector3 rayDir;
                Vector3 bulletDir;
                // A fresh list per gun point means each barrel makes its own BulletRay with a
                // single ray. When facing the same way, all those rays start at the camera, nudged
                // 1.8 units along the aim.
                List<Ray> listRay = new List<Ray>();
                if (facingSameDir)
                {
                    rayDir = (point - viewPoint.position).normalized;
                    bulletDir = (hitInfo.point - mGunPointTransformList[i].position).normalized;
                    ray = new Ray(viewPoint.position + rayDir * 1.8f, rayDir);
                    listRay.Add(ray);
                }
                else
                {
                    // Off-axis fire keeps the aim point's height but moves it 80 units ahead of
                    // this barrel horizontally, and the ray runs from the muzzle toward it.
                    bulletDir = mGunPointTransformList[i].forward;
                    Vector3 posTemp = mGunPointTransformList[i].position + bulletDir * 80;
                    hitInfo.point = new Vector3(posTemp.x, hitInfo.point.y, posTemp.z);
                    ray = new Ray(mGunPointTransformList[i].position, hitInfo.point - mGunPointTransformList[i].position);
                    listRay.Add(ray);
                }
                BulletRay bullet = BulletScript.CreateBullet(BulletType.Ray, mPlayer) as BulletRay;
                if (bullet != null)
                {
                    DamageProperty damageProperty = CreateDamageProperty();
                    bullet.ShootDetect(damageProperty, listRay, 40, null, 1000, 0, 1, false);
                }
                // The tracer follows bulletDir, which in the same-facing case runs from the muzzle
                // to the 80-unit aim point, not along the camera ray that does the hit test.
                GameObject t = GameApp.GetInstance().GetGameWorld().GetEffectPool(EffectPoolType.V1_TRAJECTORY).CreateObject(mGunPointTransformList[i].transform.position, bulletDir, Quaternion.identity);
                if (t != null)
                {
                    FireLineScript fScript = t.GetComponent<FireLineScript>();
                    fScript.beginPos = mGunPointTransformList[i].position;
                    fScript.endPos = mGunPointTransformList[i].position + bulletDir * 100;
                }
            }
        }
    }
}
