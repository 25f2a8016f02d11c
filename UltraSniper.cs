/*
 * Sniper variant whose ExplodeAt shows an explosion effect and plays a blast sound at a point. On
 * the owning player's client only, it then runs an area hit check of radius 4.0 with three times
 * the gun's damage. Init must run first so ExplodeSoundName is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UltraSniper : Sniper
{
    const float EXPLODE_RADIUS = 4.0f;
    const float EXPLODE_DAMAGE_SCALE = 3.0f;



    public override WeaponType GetWeaponType()
    {
        return WeaponType.UltraSniper;
    }

    public override void Init(Player player)
    {
        base.Init(player);

        this.ExplodeSoundName = AudioName.GUN_03_RPG_BOOM;
    }

    public void ExplodeAt(Vector3 pos)
    {

        gameWorld.GetEffectPool(EffectPoolType.W9_EXPLOSION).CreateObject(pos, Vector3.zero, Quaternion.identity);

        AudioManager.GetInstance().PlaySoundAt(ExplodeSoundName, pos);

        if (player.IsLocal())
        {
            // The int cast truncates toward zero; a gun damage of 33 gives 99.0, so 99.
            DamageProperty damage = new DamageProperty(player, (int)(this.damage * EXPLODE_DAMAGE_SCALE));
            damage.criticalAttack = false;
            // This sits inside the outer IsLocal check, so isLocal ends true.
            if (player.IsLocal())
            {
                damage.isLocal = true;
            }
            else
            {
                damage.isLocal = false;
            }
            damage.wType = WeaponType.UltraSniper_Exp;
            damage.damageType = PlayerDamageType.EXPLOSION;
            damage.damageFactor = 1;
            damage.buff += player.GetSkills().GetSkill(SkillsType.ALL_DAMAGE);
            damage.weaponid = gunID;
            if (this.damageType != GunDamageType.BELLE)
            {
                SkillsType exType;
                // The offset of damageType from BULLET is added to BEAM, so BULLET maps to BEAM
                // and both enums must keep matching order.
                exType = (SkillsType)(damageType - GunDamageType.BULLET + SkillsType.BEAM);
                damage.buff += player.GetSkills().GetSkill(exType);
            }
            // If CreateBullet returns null or a non-projectile, the as cast yields null and no
            // damage is dealt.
            BulletProjectile explosionDetect = BulletScript.CreateBullet(BulletType.Projectile, player) as BulletProjectile;
            if (explosionDetect != null)
            {
                explosionDetect.ExplosionDetect(damage, null, false, 100, new HashSet<PenerateHitInfo>(), pos, EXPLODE_RADIUS, false, false);
            }
        }
    }


}
