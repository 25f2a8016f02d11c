/*
 * Runs a vehicle rocket launcher that sends one pooled projectile from every gun point per shot
 * and, in multiplayer, reports each launch to the network. Attack builds an aim ray much like the
 * ATV assault rifle does. It then raycasts that ray against enemies, walls, floor and remote
 * players to pick a target point, and every projectile flies from its muzzle toward that point.
 * CreateTrajectory only lights the muzzle sparks and draws no tracer.
 */
using UnityEngine;
using System.Collections.Generic;

public class ATVMiniRPG : VehicleWeapon
{
    public ATVMiniRPG()
    {
    }
    //virtual function
    public override void Init(Player player, float baseDamage, float damageRatio,
float damageRadius, float attackFrequency, PlayerDamageType damageType, float bulletSpeed)
    {
        base.Init(player, baseDamage, damageRatio, damageRadius, attackFrequency, damageType, bulletSpeed);
        mWeaponType = EVehicleWeaponType.ATV_MINI_RPG;
        ExplodeSoundName = AudioName.GUN_03_RPG_BOOM;
    }

    public override void CreateGunEffect()
    {
        GameObject fireSource = Resources.Load(EffectName.V1_SPARK) as GameObject;
        mGunFireObjectList = new List<GameObject>();
        foreach (Transform t in mGunPointTransformList)
        {
            // There is one spark per gun point, parented so it moves with the barrel and hidden
            // until the next shot.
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
            Vector3 point = viewCamera.ScreenToWorldPoint(new Vector3(cameraScript.ReticlePosition.x, Screen.height - cameraScript.ReticlePosition.y, 0.1f));
            RaycastHit hitInfo = new RaycastHit();
            hitInfo.point = viewPoint.position + ((point - viewPoint.position).normalized) * 80;
            // The aim height is saved apart because the Raycast below overwrites hitInfo. This
            // way, later barrels in the off-axis case still use the original 80-unit aim height.
            float aimHeight = hitInfo.point.y;
            bool facingSameDir = true;
            Vector3 cameraFow = viewPoint.forward;
            cameraFow.y = 0;
            Vector3 playerFow = mPlayer.mVehicle.GetTransform().forward;
            playerFow.y = 0;
            // Camera and vehicle forward are compared flat. If they are more than 30 degrees
            // apart, each barrel aims along its own forward instead of through the reticle.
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
                Vector3 pojetileDir;
                if (facingSameDir)
                {
                    rayDir = (point - viewPoint.position).normalized;
                    pojetileDir = (hitInfo.point - mGunPointTransformList[i].position).normalized;
                    // When facing the same way, every barrel casts this same camera ray, nudged
                    // 1.8 units along the aim, so all projectiles share one target point.
                    ray = new Ray(viewPoint.position + rayDir * 1.8f, rayDir);
                }
                else
                {
                    pojetileDir = mGunPointTransformList[i].forward;
                    Vector3 posTemp = mGunPointTransformList[i].position + pojetileDir * 80;
                    // The off-axis aim point lies 80 units ahead of the barrel horizontally, at
                    // the saved aim height.
                    hitInfo.point = new Vector3(posTemp.x, aimHeight, posTemp.z);
                    ray = new Ray(mGunPointTransformList[i].position, hitInfo.point - mGunPointTransformList[i].position);

                }
                Vector3 targetPos;
                // The ray reaches at most 1000 units and stops only on the listed layers. After
                // it, hitInfo holds the real hit.
                if (Physics.Raycast(ray, out hitInfo, 1000.0f, (1 << PhysicsLayer.ENEMY) | (1 << PhysicsLayer.WALL_AGAINST_BULLET) | (1 << PhysicsLayer.TRANSPARENT_WALL) | (1 << PhysicsLayer.FLOOR) | (1 << PhysicsLayer.REMOTE_PLAYER)))
                {
                    targetPos = hitInfo.point;
                }
                else
                {
                    // With no hit, the target is 1000 units straight ahead of the camera, even for
                    // a barrel that was aiming off-axis.
                    targetPos = viewPoint.TransformPoint(0, 0, 1000);
                }
                // The direction is recomputed from the muzzle to the chosen target, so the earlier
                // pojetileDir only mattered for building the off-axis ray.
                pojetileDir = (targetPos - mGunPointTransformList[i].position).normalized;
                GameObject t = GameApp.GetInstance().GetGameWorld().GetEffectPool(EffectPoolType.W8_FIST).CreateObject(mGunPointTransformList[i].position, pojetileDir, Quaternion.identity);
                ProjectileScript projectile = t.GetComponent<ProjectileScript>();
                projectile.enabled = true;
                projectile.isLocal = true;
                projectile.dir = pojetileDir;
                projectile.flySpeed = mBulletSpeed;
                projectile.explodeRadius = mDamageRadius;
                // Life is set to 10, and damage is mDamage truncated, so for example 57.9 becomes
                // 57. The projectile also keeps this weapon as a back reference.
                projectile.life = 10.0f;
                projectile.damage = (int)mDamage;
                projectile.GunType = WeaponType.NoGun;
                projectile.VehicleWeaponType = EVehicleWeaponType.ATV_MINI_RPG;
                projectile.targetPos = targetPos;
                projectile.vehicleWeapon = this;

                // Only the weapon type, launch position, direction and speed go to the network,
                // once per barrel. Damage, radius and target point stay local.
                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                {
                    PlayerFireRocketRequest request = new PlayerFireRocketRequest(EVehicleWeaponType.ATV_MINI_RPG, mGunPointTransformList[i].position, pojetileDir, mBulletSpeed);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
            }
        }
    }
}
