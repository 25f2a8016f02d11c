/*
 * Spawns a projectile fired by another player or a vehicle. ReadData reads the mine flag and
 * weapon id, then, depending on the id, a vehicle weapon type and speed or a speed alone. It then
 * reads position and direction as shorts, and a tracking id for tracking and split rockets.
 * ProcessLogic picks an effect pool by weapon type, creates the projectile and sets its speed,
 * radius, gun type and target. Because the payload layout depends on weaponId, the reads must stay
 * in this order.
 */
using UnityEngine;

class PlayerFireRocketResponse : Response
{

    public byte weaponId;
    public EVehicleWeaponType vehicleWeaponType;
    public Vector3 pos;
    public Vector3 dir;
    public float bulletSpeed;

    private bool isMine;
    protected int trackingID;

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);

        // Only a byte equal to 1 counts as a mine.
        isMine = buffer.ReadByte() == 1;
        weaponId = buffer.ReadByte();
        // weaponId 0 marks a mine or vehicle projectile, which carries its own type and speed.
        // Weapon 31 carries only a speed; other weapons read no speed here.
        if (weaponId == 0)
        {
            vehicleWeaponType = (EVehicleWeaponType)buffer.ReadByte();
            // Speeds are sent in tenths, so a short of 455 becomes 45.5.
            bulletSpeed = buffer.ReadShort() / 10.0f;
        }
        else if(weaponId == 31)
        {
            bulletSpeed = buffer.ReadShort() / 10.0f;
        }
        short posX = buffer.ReadShort();
        short posY = buffer.ReadShort();
        short posZ = buffer.ReadShort();
        short dirX = buffer.ReadShort();
        short dirY = buffer.ReadShort();
        short dirZ = buffer.ReadShort();

        // A tracking id follows only for TrackingRPG and SplitRPG, so reading it depends on this
        // config lookup.
        if (weaponId != 0)
        {
            WeaponConfig config = Weapon.sGetWeaponConfigById(weaponId);
            if (config.mWeaponType == WeaponType.TrackingRPG || config.mWeaponType == WeaponType.SplitRPG)
            {
                trackingID = buffer.ReadInt();
            }
        }

        // Position is in tenths of a unit and direction in ten-thousandths, so posX 1234 gives
        // 123.4 and dirX 7071 gives 0.7071.
        float x = posX / 10.0f;
        float y = posY / 10.0f;
        float z = posZ / 10.0f;
        pos = new Vector3(x, y, z);
        x = dirX / 10000.0f;
        y = dirY / 10000.0f;
        z = dirZ / 10000.0f;
        dir = new Vector3(x, y, z);
    }

    public override void ProcessLogic()
    {
        GameWorld world = GameApp.GetInstance().GetGameWorld();
        if (world == null)
        {
            return;
        }
        // Unlike the other handlers, this one is skipped whenever the world is not playing, in
        // every mode.
        if(world.State != GameState.Playing){
             return;
        }
        // The default config is read only in the weaponId-not-zero branches below.
        WeaponConfig config = new WeaponConfig();
        // type stays NONE for weapon types without a case and for vehicle projectiles other than
        // ATV_MINI_RPG, and the NONE pool is still used.
        EffectPoolType type = EffectPoolType.NONE;

        if (weaponId != 0)
        {
            config = Weapon.sGetWeaponConfigById(weaponId);
            switch (config.mWeaponType)
            {
                case WeaponType.BowSword:
                    type = EffectPoolType.BOW_ROCKET;
                    break;
                case WeaponType.RPG:
                case WeaponType.TrackingRPG:
                    type = EffectPoolType.W3_ROCKET;
                    break;
                case WeaponType.SplitRPG:
                    // A SplitRPG with tracking id 0 uses the W28_ROCKET pool; any other id uses
                    // W28_ROCKET1.
                    if (trackingID == 0)
                        type = EffectPoolType.W28_ROCKET;
                    else
                        type = EffectPoolType.W28_ROCKET1;
                    break;
                case WeaponType.QuadrupleFist:
                    type = EffectPoolType.W8_FIST_EXP;
                    break;
                case WeaponType.Myth370Fist:
                    type = EffectPoolType.W31_ROCKET;
                    break;
                case WeaponType.Fist:
                    type = EffectPoolType.W8_FIST;
                    break;
                case WeaponType.TwinRPG:
                    type = EffectPoolType.W15_ROCKET;
                    break;
                case WeaponType.UltraSniper_Exp:
                    break;
                case WeaponType.Sword:
                    break;
                case WeaponType.MachineGun:
                    break;

                default:
                    break;
            }
        }
        else
        {
            if (isMine)
            {
                type = EffectPoolType.MINE_PROJECTILE;
            }
            else
            {
                if (vehicleWeaponType == EVehicleWeaponType.ATV_MINI_RPG)
                {
                    type = EffectPoolType.W8_FIST;
                }
            }
        }

        GameObject projectileObject = world.GetEffectPool(type).CreateObject(pos, dir, Quaternion.identity);
        // Scale is reset to one on every spawn from the pool.
        projectileObject.transform.localScale = Vector3.one;

        ProjectileScript script = projectileObject.GetComponent<ProjectileScript>();
        script.enabled = true;
        script.dir = dir;
        // Remote projectiles get a fixed life and damage of 10 and are marked as not local.
        script.life = 10;
        script.damage = 10;
        script.isLocal = false;
        script.isMine = isMine;

        if (weaponId != 0)
        {
            // Weapon 31 uses the speed from the message; other weapons use the config speed.
            if (weaponId != 31)
            {
                script.flySpeed = config.mBulletSpeed;
            }
            else
            {
                script.flySpeed = bulletSpeed;
            }

            script.explodeRadius = config.mExplodeRadius;
            script.GunType = config.mWeaponType;

            // A tracking id of -1 means no target. In VS modes the id is a player user id;
            // otherwise it selects an enemy by "E_" plus the id, so 42 gives E_42.
            if (config.mWeaponType == WeaponType.TrackingRPG && trackingID != -1)
            {
                if (GameApp.GetInstance().GetGameMode().IsVSMode())
                {

                    Player player = world.GetPlayerByUserID(trackingID);
                    if (player != null)
                    {
                        script.trackingPlayer = player;
                    }
                }
                else
                {
                    Enemy enemy = world.GetEnemyByID("E_" + trackingID);

                    if (enemy != null)
                    {
                        script.trackingEnemy = enemy;
                    }
                }
            }
            else if (config.mWeaponType == WeaponType.SplitRPG)
            {
                // For SplitRPG, id 0 marks the rocket that splits; any other id except -1 marks a
                // split piece that tracks its target the same way.
                if (trackingID == 0)
                {
                    script.isSpliting = true;
                }
                else if (trackingID != -1)
                {
                    script.isSplited = true;
                    if (GameApp.GetInstance().GetGameMode().IsVSMode())
                    {

                        Player player = world.GetPlayerByUserID(trackingID);
                        if (player != null)
                        {
                            script.trackingPlayer = player;
                        }
                    }
                    else
                    {
                        Enemy enemy = world.GetEnemyByID("E_" + trackingID);
                        if (enemy != null)
                        {
                            script.trackingEnemy = enemy;
                        }
                    }
                }
            }
            else if (config.mWeaponType == WeaponType.Myth370Fist)
            {
                script.isUseGravity = true;
            }
        }
        else
        {
            // Mines use a fixed speed of 50 and radius 6. Vehicle rockets use the sent speed and
            // radius 5 and keep their vehicle weapon type.
            if (isMine)
            {
                script.flySpeed = 50;
                script.explodeRadius = 6;
                script.GunType = WeaponType.NoGun;
            }
            else
            {
                script.flySpeed = bulletSpeed;
                script.explodeRadius = 5;
                script.GunType = WeaponType.NoGun;
                script.VehicleWeaponType = vehicleWeaponType;
            }
        }
    }
}
