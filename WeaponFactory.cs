/*
 * Builds weapon objects. The byte overload reads a row of the equipment weapon table, taking
 * column 15 as the weapon type and column 1 as the gun ID, and passes them to the type overload.
 * That overload picks the concrete Weapon subclass with a switch and stamps the ID on it. Access
 * goes through a singleton created on the first GetInstance call.
 */
using UnityEngine;

public class WeaponFactory
{
    //Singleton
    protected static WeaponFactory instance;

    /// <summary>
    /// Holds 34 entries, each starting at the enum's zero value.
    /// </summary>
    protected static WeaponType[] weaponIDToWeaponType = new WeaponType[34];

    public static WeaponFactory GetInstance()
    {
        // Created on first request with no locking; every later call returns the same object.
        if( instance == null )
            instance = new WeaponFactory();

        return instance;
    }

    public Weapon CreateWeapon( byte weaponRow )
    {
        GameDataTable weaponData = GameDataManager.GetInstance().GetGameDataTable( DataFileName.EQUIPMENT, DataSheetName.WEAPON );
        Weapon weapon = null;

        // Returns null when the table cannot be found, so callers must check the result.
        if( weaponData != null )
        { 
            // Casting to byte keeps only the low eight bits, so a cell value of 300 becomes 44.
            byte wType = (byte)weaponData.GetInt( weaponRow, 15 );
            byte wIndex = (byte)weaponData.GetInt( weaponRow, 1 );
            // The returned weapon is given both the table row, as RowID, and the row's gun ID.
            weapon = CreateWeapon( (WeaponType)wType, wIndex );
            weapon.RowID = weaponRow;
        }

        return weapon;
    }

    public Weapon CreateWeapon( WeaponType wType, byte wID  )
    {
        Weapon weapon = null;

        // Each case pairs one enum value with one class; Myth370Fist is the one whose class name
        // differs, creating MythFist.
        switch( wType )
        {
            case WeaponType.AssaultRifle:
                weapon = new AssaultRifle(  );
                break;

            case WeaponType.MachineGun:
                weapon = new MachineGun();
                break;

            case WeaponType.ShotGun:
                weapon = new ShotGun(  );
                break;

            case WeaponType.RPG:
                weapon = new RPG(  );
                break;

            case WeaponType.SplitRPG:
                weapon = new SplitRPG(  );
                break;

            case WeaponType.BowSword:
                weapon = new BowSword(  );
                break;

            case WeaponType.LaserRifle:
                weapon = new LaserRifle();
                break;

            case WeaponType.TwinRPG:
                weapon = new TwinRPG(  );
                break;

            case WeaponType.Fist:
                weapon = new Fist(  );
                break;

            case WeaponType.Myth370Fist:
                weapon = new MythFist(  );
                break;

            case WeaponType.QuadrupleFist:
                weapon = new QuadrupleFist(  );
                break;

            case WeaponType.LaserShotGun:
                weapon = new LaserShotGun();
                break;

            case WeaponType.Sniper:
                weapon = new Sniper();
                break;

            case WeaponType.TrackingRPG:
                weapon = new TrackingRPG();
                break;

            case WeaponType.DoublePistol:
                weapon = new DoublePistol();
                break;
            case WeaponType.RailGun:
                weapon = new RailGun();
                break;
            case WeaponType.UltraSniper:
                weapon = new UltraSniper();
                break;
            case WeaponType.Sword:
                weapon = new Sword();
                break;
            case WeaponType.ChargeDoublePistol:
                weapon = new ChargeDoublePistol();
                break;
        }

        // Any WeaponType without a case leaves weapon null, and setting GunID then throws
        // NullReferenceException.
        weapon.GunID = wID;

        return weapon;
    }
}
