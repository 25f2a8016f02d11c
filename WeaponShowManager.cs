/*
 * Supplies per-weapon lists of float timings for show slot 1 or 2, chosen by the weapon's
 * animation suffix. The constructor gives each slot-1 list two values and leaves most slot-2 lists
 * empty; shotgun has the same pair in both slots, and the sword uses one list for both. Every
 * return is a new list copied from the stored data, so callers can change results freely. Null or
 * unknown suffixes, showNum 0 and any other number yield an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponShowManager
{
	/// <summary>
	/// Built lazily by GetInstance; the constructor is public, so separate instances are possible.
	/// </summary>
	private static WeaponShowManager mInstance;

    private List<float> shotgun_show1;
    private List<float> shotgun_show2;
    private List<float> assault_show1;
    private List<float> assault_show2;
	private List<float> RPG_show1;
	private List<float> RPG_show2;
	private List<float> doubleP_show1;
	private List<float> doubleP_show2;
	private List<float> mBow_show1;
	private List<float> mBow_show2;
	private List<float> Sniper_show1;
	private List<float> Sniper_show2;
    private List<float> Fist_Show1;
    private List<float> Fist_Show2;
	private List<float> Railgun_Show1;
	private List<float> Railgun_Show2;
    private List<float> Sword_Show;

	/// <summary>
	/// Static suffix lookup tables, built the first time GetTimeList runs with showNum 1 or 2
	/// respectively.
	/// </summary>
	private static Dictionary<string, int> map4;
	private static Dictionary<string, int> map5;

    public WeaponShowManager(){

		shotgun_show1 = new List<float>();
		shotgun_show1.Add( 2.23f );
		shotgun_show1.Add( 2.6f );

		// Shotgun is the one weapon whose slot-2 list holds values, the same pair as slot 1.
		shotgun_show2 = new List<float>();
        shotgun_show2.Add( 2.23f );
        shotgun_show2.Add(2.6f);

        assault_show1 = new List<float>();
        assault_show1.Add( 1.67f );
        assault_show1.Add( 3.27f );

		// Empty on purpose as far as the code shows: slot 2 for this weapon returns an empty list.
		assault_show2 = new List<float>();

        RPG_show1 = new List<float>();
        RPG_show1.Add( 4.18f  );
        RPG_show1.Add( 4.5f  );

		RPG_show2 = new List<float>();

		doubleP_show1 = new List<float>();
        doubleP_show1.Add( 1.4f);
        doubleP_show1.Add( 2.62f );

		doubleP_show2 = new List<float>();
	
       	mBow_show1 = new List<float>();
	    mBow_show1.Add( 1.03f );
	    mBow_show1.Add( 1.5f );

		mBow_show2 = new List<float>();

		Sniper_show1 = new List<float>();
		Sniper_show1.Add( 1.36f );
		Sniper_show1.Add( 1.5f );
		
		Sniper_show2 = new List<float>();

        Fist_Show1 = new List<float>();
        Fist_Show1.Add(1f);
        Fist_Show1.Add(2.5f);

        Fist_Show2 = new List<float>();

		Railgun_Show1 = new List<float>();
		// The integer 1 converts implicitly to 1.0f.
		Railgun_Show1.Add( 1 );
		Railgun_Show1.Add( 2.5f );
		
		Railgun_Show2 = new List<float>();

        // A single list serves the sword in both slots, so both slots return copies of the same
        // values.
        Sword_Show = new List<float>();
        Sword_Show.Add(0.8f);
        Sword_Show.Add(4.5f);
    }

	public static WeaponShowManager GetInstance()
	{
		// No locking; the instance is created on the first call.
		if( mInstance == null )
		{
			mInstance = new WeaponShowManager();				
		}
		return mInstance;
	}

    /// <param name="showNum">1为一号武器,2为二号武器,0为第三武器</param>
    public List<float> GetTimeList( Weapon weapon, int showNum )
    {
        if (showNum == 1)
        {
		    //Switch with strings is prohibitively slow. Use a dictionary instead.
		    string suffix4 = weapon.GetAnimationSuffix();
		    // A null suffix skips the lookup and falls through to the log and the empty list.
		    if (suffix4 != null) {	//Don't even bother with the check if the suffix is invalid
				if (map4 == null) {
					map4 = new Dictionary<string, int>() {
						{ "shotgun",	0 },
						{ "assault",	1 },
						{ "RPG",		2 },
						{ "DoubleP",	3 },
						{ "LaserBow",	4 },
						{ "Sniper",		5 },
						{ "fist",		6 },
						{ "RailGun",	7 },
						{ "jiatelin",	7 },
                        { "LaserSword", 8 }
					};
				}
				int value;
				// Lookup uses the default case-sensitive string comparison, so Shotgun would not
				// match shotgun.
				if (map4.TryGetValue(suffix4, out value)) {
					// RailGun and jiatelin both map to 7, so they share the railgun list.
					switch(value) {
					// Copying means changes by the caller never reach the stored list.
					case 0: return new List<float>( shotgun_show1 );
					case 1: return new List<float>( assault_show1 );
					case 2: return new List<float>( RPG_show1 );
					case 3: return new List<float>( doubleP_show1 );
					case 4: return new List<float>( mBow_show1 );
					case 5: return new List<float>( Sniper_show1 );
					case 6: return new List<float>( Fist_Show1 );
					case 7: return new List<float>( Railgun_Show1 );
                    case 8: return new List<float>( Sword_Show );
					}
				}
            }
            // Reached for a null or unmapped suffix, and also if a mapped value ever lacked a
            // case; a null suffix prints as empty text.
            Debug.Log("Weapon Show Manager doesn't contain data for " + weapon.GetAnimationSuffix());
            return new List<float>();
        }
        else if (showNum == 2)
        {
		    string suffix5 = weapon.GetAnimationSuffix();
		    if (suffix5 != null) {	//Don't even bother with the check if the suffix is invalid
				if (map5 == null) {
					// Same keys as map4; only the lists returned below differ.
					map5 = new Dictionary<string, int>() {
						{ "shotgun",	0 },
						{ "assault",	1 },
						{ "RPG",		2 },
						{ "DoubleP",	3 },
						{ "LaserBow",	4 },
						{ "Sniper",		5 },
						{ "fist",		6 },
						{ "RailGun",	7 },
						{ "jiatelin",	7 },
                        { "LaserSword", 8 }
					};
				}
				int value;
				if (map5.TryGetValue(suffix5, out value)) {
					switch(value) {
					// For example, a shotgun with showNum 2 gets a copy holding 2.23 and 2.6.
					case 0: return new List<float>( shotgun_show2 );
					// Assault, RPG, pistols, bow, sniper, fist and railgun all return empty lists
					// in slot 2.
					case 1: return new List<float>( assault_show2 );
					case 2: return new List<float>( RPG_show2 );
					case 3: return new List<float>( doubleP_show2 );
					case 4: return new List<float>( mBow_show2 );
					case 5: return new List<float>( Sniper_show2 );
					case 6: return new List<float>( Fist_Show2 );
					case 7: return new List<float>( Railgun_Show2 );
                    case 8: return new List<float>( Sword_Show );
					}
				}
            }
            Debug.Log("Weapon Show Manager doesn't contain data for " + weapon.GetAnimationSuffix());
            return new List<float>();
        }
        else if (showNum == 0)
        {
            // Slot 0 never has data and returns an empty list without logging.
            return new List<float>();
        }

        // Any other showNum, such as 3 or -1, also gets an empty list without a log.
        return new List<float>();
    }
}
