/// <summary>
/// Maps each sound and music track the game plays to a string constant, so callers refer to a field
/// instead of retyping a path. Every value except MENU_MUSIC_NAME is a slash-separated path with no
/// file extension. No field is const or readonly, so any code can reassign one at runtime, and
/// every later reader then gets the new string. The paths sit under two roots, _Old/_Audio and
/// Audio, so the group heading above a field does not tell which tree its clip is in.
/// </summary>
public class AudioName
{
	
	/// <summary>
	/// CLICK and the fields after it through RANK_UP point into _Old/_Audio/menu. Changing one of
	/// these strings changes the sound for every reader of the field.
	/// </summary>
	public static string CLICK 			    = "_Old/_Audio/menu/click_ok";
	
	public static string CLICK_BACK         = "_Old/_Audio/menu/click_back";
	
	/// <summary>
	/// The field name and the path segment back_cancle both use this spelling. The string has to
	/// keep matching the clip's real name, whatever the field is called.
	/// </summary>
	public static string CANCLE             = "_Old/_Audio/menu/back_cancle";
	
	public static string PAUSE              = "_Old/_Audio/menu/pause";
	
	public static string PAUSE_BACK         = "_Old/_Audio/menu/pause_back";
	
	public static string SWITCH_ITEM        = "_Old/_Audio/menu/switch_items";
	
	public static string MOUNT_WEAPON       = "_Old/_Audio/menu/mount_weapon";
	
	public static string MOUNT_GEARS        = "_Old/_Audio/menu/mount_gears";
	
	public static string RANK_UP            = "_Old/_Audio/menu/rankup";
	
	/// <summary>
	/// MONEY_UP is grouped with the menu sounds but points into the _Old/_Audio/pickup folder, not
	/// menu.
	/// </summary>
	public static string MONEY_UP           = "_Old/_Audio/pickup/moneyup";
	
	
	//button
	
	public static string MENU_BOTTON_BUY 	          = "Audio/SFX/Menu/Menu_ButtonBuy";

	/// <summary>
	/// The Menu_ fields point into Audio/SFX/Menu, a different root from the CLICK group above. Two
	/// click-like sounds can therefore come from separate trees.
	/// </summary>
	public static string MENU_BOTTON_DRAG             = "Audio/SFX/Menu/Menu_ButtonDrag";

	/// <summary>
	/// The field says EQUIPPED, but the file name is Menu_ButtonEquipt. The path keeps the file's
	/// spelling, not the field's.
	/// </summary>
	public static string MENU_BOTTON_EQUIPPED         = "Audio/SFX/Menu/Menu_ButtonEquipt";

	public static string MENU_BOTTON_OK               = "Audio/SFX/Menu/Menu_ButtonOK";

	public static string MENU_BOTTON_SELECT           = "Audio/SFX/Menu/Menu_ButtonSelect";

	public static string MENU_MISSION_DIALOGUE        = "Audio/SFX/Menu/Menu_MissionDialogue";

	public static string MENU_MISSION_END_SUM         = "Audio/SFX/Menu/Menu_MissionEndSum";

	public static string MENU_MISSION_PROGRESS        = "Audio/SFX/Menu/Menu_MissionProgress";

	public static string MENU_MISSION_TEXT            = "Audio/SFX/Menu/Menu_MissionText";

	public static string MENU_BOTTON_CANCEL 	      = "Audio/SFX/Menu/Menu_ButtonCancel";

    /// <summary>
    /// The file name Menu_MainMenuDoorOpen is longer than the field name. Search by the path, not
    /// the field, to find the clip.
    /// </summary>
    public static string MENU_DOOR_OPEN 	          = "Audio/SFX/Menu/Menu_MainMenuDoorOpen";

    /// <summary>
    /// Unlike every other field, this holds a bare name with no folder part. It is not
    /// interchangeable with the path fields.
    /// </summary>
    public static string MENU_MUSIC_NAME = "MenuMusic";

	// bgm
	
	public static string BGM_MENU_SINGLE 	           =   "Audio/Prefab/menu_single";

	/// <summary>
	/// Both menu tracks point into Audio/Prefab, while the stage, result and boss tracks below
	/// point into Audio/BGM.
	/// </summary>
	public static string BGM_MENU_ONLINE               =   "Audio/Prefab/menu_online";

    public static string BGM_NORMAL_STAGE              = "Audio/BGM/single_level";

    /// <summary>
    /// The BGM_WIN and BGM_LOSE file names end in _loop. PLAYER_WIN and PLAYER_LOSE further down
    /// are separate clips in the Player folder.
    /// </summary>
    public static string BGM_WIN                       = "Audio/BGM/4_win_loop";

    public static string BGM_LOSE                      = "Audio/BGM/6_lose_loop";

    public static string BGM_BOSS                      = "Audio/BGM/7_boss";	
	
	//SFX 
	
	public static string PLAYER_WIN                   = "Audio/SFX/Player/3_win";
	
	/// <summary>
	/// PLAYER_WIN and PLAYER_LOSE live under Audio/SFX/Player, even though they are win and lose
	/// cues rather than player actions.
	/// </summary>
	public static string PLAYER_LOSE                  = "Audio/SFX/Player/5_lose";
	
	public static string PLAYER_DEAD                  = "Audio/SFX/Player/Player_Dead";
	
	public static string PLAYER_FLOAT                 = "Audio/SFX/Player/Player_Float";
	
	public static string PLAYER_FOOTSTEP              = "Audio/SFX/Player/Player_Footstep";
	
	public static string PLAYER_HIT_HEAVY             = "Audio/SFX/Player/Player_Hit_heavy";
	
	public static string PLAYER_HIT_LIGHT             = "Audio/SFX/Player/Player_Hit_light";
	
	public static string PLAYER_HURT                  = "Audio/SFX/Player/Player_Hurt";
	
	/// <summary>
	/// The field name is spelled SHILED as it stands. Its file, ShieldActive, has no Player_
	/// prefix, unlike the other player clips.
	/// </summary>
	public static string PLAYER_SHILED_ACTIVE         = "Audio/SFX/Player/ShieldActive";


    /// <summary>
    /// Among the ATV paths, Open and Idle use the Vechicle_01_ prefix while Move and Shoot use only
    /// 01_. Each string must match its file exactly.
    /// </summary>
    public static string ATV_MINI_OPEN                = "Audio/SFX/Vehicle/Vechicle_01_ATVmini_Open";
	
	public static string ATV_MINI_MOVE                = "Audio/SFX/Vehicle/01_ATVmini_Move";
	
	public static string ATV_MINI_IDLE                = "Audio/SFX/Vehicle/Vechicle_01_ATVmini_Idle";
	
	public static string ATV_MINI_SHOOT               = "Audio/SFX/Vehicle/01_ATVmini_Shoot";


    /// <summary>
    /// UNCC_TURRET_OPEN and UNCC_TURRET_SHOOT share the Vechicle_02_ prefix in Audio/SFX/Vehicle.
    /// </summary>
    public static string UNCC_TURRET_OPEN             = "Audio/SFX/Vehicle/Vechicle_02_Turret_Open";
	
	public static string UNCC_TURRET_SHOOT            = "Audio/SFX/Vehicle/Vechicle_02_Turret_Shoot";
	
	
	/// <summary>
	/// Weapon file names mix case, for example gun_03_RPG next to Gun_04_LaserShotgun. Keep the
	/// casing as written when editing.
	/// </summary>
	public static string GUN_01_SMG                   = "Audio/SFX/Weapon/gun_01_smg";
	
	public static string GUN_02_SHOTGUN               = "Audio/SFX/Weapon/gun_02_shotgun";
	
	public static string GUN_03_RPG                   = "Audio/SFX/Weapon/gun_03_RPG";
	
	/// <summary>
	/// The RPG has separate clips for firing and for the explosion, held in GUN_03_RPG and
	/// GUN_03_RPG_BOOM.
	/// </summary>
	public static string GUN_03_RPG_BOOM              = "Audio/SFX/Weapon/gun_03_RPG_boom";
	
	public static string GUN_04_LaserShotgun          = "Audio/SFX/Weapon/Gun_04_LaserShotgun";
	
	public static string GUN_05_LaserRifle            = "Audio/SFX/Weapon/Gun_05_LaserRifle";
	
	public static string GUN_06_DoublePistol          = "Audio/SFX/Weapon/Gun_06_DoublePistol";
	
	/// <summary>
	/// The railgun uses two clips, one for charging and one for the shot. The shot file ends in
	/// lowercase shoot.
	/// </summary>
	public static string GUN_07_RailgunCharge         = "Audio/SFX/Weapon/Gun_07_RailGun_Charge";
	
	public static string GUN_07_RailgunShot           = "Audio/SFX/Weapon/Gun_07_RailGun_shoot";
	
    /// <summary>
    /// SWORD_SWING, SWORD_HIT and MACHINE_GUN point back into _Old/_Audio. SWORD_LEFT, SWORD_RIGHT
    /// and SWORD_ROTATE below point into Audio/SFX/Weapon.
    /// </summary>
    public static string SWORD_SWING				  = "_Old/_Audio/light_sword/light_sword_swing01";
	
	public static string SWORD_HIT					  = "_Old/_Audio/light_sword/light_sword01";

    public static string MACHINE_GUN                  = "_Old/_Audio/machinegun/M-27B1_FiringSound_02";

	/// <summary>
	/// This charged-shot clip is separate from GUN_06_DoublePistol, and its file adds a
	/// _PowerAttack suffix.
	/// </summary>
	public static string GUN_06_ChargeDoublePistol    = "Audio/SFX/Weapon/Gun_06_DoublePistol_PowerAttack";
	
	/// <summary>
	/// The SWORD_LEFT and SWORD_RIGHT paths contain a space before left and right. That space is
	/// part of the string and must stay.
	/// </summary>
	public static string SWORD_LEFT					  = "Audio/SFX/Weapon/Weapon_BladeSwing1 left";
	
	public static string SWORD_RIGHT				  = "Audio/SFX/Weapon/Weapon_BladeSwing1 right";
	
	public static string SWORD_ROTATE				  = "Audio/SFX/Weapon/Weapon_BladeSwing2";	

    /// <summary>
    /// These enemy clips sit directly in Audio/SFX/Enemy. The boss clips below each have a
    /// subfolder.
    /// </summary>
    public static string ENEMY_AMBIENT1_DIGGER		  = "Audio/SFX/Enemy/Enemy_Ambient1_Digger";

    public static string ENEMY_SMASH01 = "Audio/SFX/Enemy/Enemy_smash1";

    public static string ENEMY_SMASH02 = "Audio/SFX/Enemy/Enemy_smash2";
	
	//boss1 slasher
	
	public static string SLASHER_ATTACK01			  = "Audio/SFX/Enemy/Slasher/Boss1_Attack01";
	
	/// <summary>
	/// Slasher clips are in Audio/SFX/Enemy/Slasher with the file prefix Boss1_. Numbers such as
	/// Attack01 and Attack03 come from the file names and are not a sequence.
	/// </summary>
	public static string SLASHER_ATTACK03			  = "Audio/SFX/Enemy/Slasher/Boss1_Attack03";
	
	public static string SLASHER_ATTACKED			  = "Audio/SFX/Enemy/Slasher/Boss1_Attacked";
	
	public static string SLASHER_DASH02				  = "Audio/SFX/Enemy/Slasher/Boss1_Dash02";
	
	public static string SLASHER_DEAD				  = "Audio/SFX/Enemy/Slasher/Boss1_Dead";
	
	public static string SLASHER_RAGE				  = "Audio/SFX/Enemy/Slasher/Boss1_Rage";
	
	public static string SLASHER_RANGE01			  = "Audio/SFX/Enemy/Slasher/Boss1_Range01";
	
	public static string SLASHER_RANGE02			  = "Audio/SFX/Enemy/Slasher/Boss1_Range02";
	
	public static string SLASHER_RUN				  = "Audio/SFX/Enemy/Slasher/Boss1_Run";
	
	public static string SLASHER_SPIKE_EXPLODE		  = "Audio/SFX/Enemy/Slasher/Boss1_Spike_Explode";
	
	public static string SLASHER_STEPBACK			  = "Audio/SFX/Enemy/Slasher/Boss1_Stepback";
	
	/// <summary>
	/// The Weapon_ entries are separate clips from the unprefixed Slasher attack and dash clips of
	/// the same number.
	/// </summary>
	public static string SLASHER_WEAPON_ATTACK01	  = "Audio/SFX/Enemy/Slasher/Boss1_Weapon_Attack01";
	
	public static string SLASHER_WEAPON_ATTACK02	  = "Audio/SFX/Enemy/Slasher/Boss1_Weapon_Attack02";
	
	public static string SLASHER_WEAPON_DASH02		  = "Audio/SFX/Enemy/Slasher/Boss1_Weapon_Dash02";
	
	public static string SLASHER_WEAPON_DROP		  = "Audio/SFX/Enemy/Slasher/Boss1_Weapon_Drop";
	
	public static string SLASHER_WEAPON_GET			  = "Audio/SFX/Enemy/Slasher/Boss1_Weapon_Get";
	
	public static string SLASHER_WEAPON_HIT			  = "Audio/SFX/Enemy/Slasher/Boss1_Weapon_Hit";
	
	public static string SLASHER_WEAPON_SPIN		  = "Audio/SFX/Enemy/Slasher/Boss1_Weapon_Spin";
	
	//boss2 deadeye
	
	public static string DEADEYE_ATTACK01			  = "Audio/SFX/Enemy/DeadEye/Boss2_Attack01";
	
	/// <summary>
	/// DeadEye clips are in Audio/SFX/Enemy/DeadEye with the prefix Boss2_. The folder's capital E
	/// must be kept.
	/// </summary>
	public static string DEADEYE_ATTACK03			  = "Audio/SFX/Enemy/DeadEye/Boss2_Attack03";
	
	public static string DEADEYE_ATTACKED			  = "Audio/SFX/Enemy/DeadEye/Boss2_Attacked";
	
	public static string DEADEYE_DEAD				  = "Audio/SFX/Enemy/DeadEye/Boss2_Dead";
	
	public static string DEADEYE_DASH				  = "Audio/SFX/Enemy/DeadEye/Boss2_Dash";
	
	public static string DEADEYE_LEAP_ATTACK		  = "Audio/SFX/Enemy/DeadEye/Boss2_Leapattack";
	
	/// <summary>
	/// The three laser file names carry a NonAni_ part that the field names leave out. LASER_LONG0
	/// and LASER_LONG1 are distinct clips.
	/// </summary>
	public static string DEADEYE_LASER_LONG0		  = "Audio/SFX/Enemy/DeadEye/Boss2_NonAni_LaserLong0";
	
    public static string DEADEYE_LASER_LONG1          = "Audio/SFX/Enemy/DeadEye/Boss2_NonAni_LaserLong1";
		
    public static string DEADEYE_LASER_SHORT          = "Audio/SFX/Enemy/DeadEye/Boss2_NonAni_LaserShort";
    
	public static string DEADEYE_RAGE				  = "Audio/SFX/Enemy/DeadEye/Boss2_Rage";
	
	public static string DEADEYE_RANGE03			  = "Audio/SFX/Enemy/DeadEye/Boss2_Range03";
	
	public static string DEADEYE_ROCK_ATTACK		  = "Audio/SFX/Enemy/DeadEye/Boss2_Rockattack";
	
	public static string DEADEYE_ROCK_FALL			  = "Audio/SFX/Enemy/DeadEye/Boss2_Rockfall";
	
	public static string DEADEYE_ROOF_DOWN			  = "Audio/SFX/Enemy/DeadEye/Boss2_Roofdown";
	
	public static string DEADEYE_RUN				  = "Audio/SFX/Enemy/DeadEye/Boss2_Run";
	
	public static string DEADEYE_ROOF_RANGE04		  = "Audio/SFX/Enemy/DeadEye/Boss2_Roofrange04";
	
	/// <summary>
	/// ROOF_RANGE04_END is a separate clip from ROOF_RANGE04. Its file name joins end with no
	/// underscore.
	/// </summary>
	public static string DEADEYE_ROOF_RANGE04_END	  = "Audio/SFX/Enemy/DeadEye/Boss2_Roofrange04end";
	
	
	//boss3 froststone
	
	public static string FROSTSTONE_RUN				  =	"Audio/SFX/Enemy/FrostStone/Boss3_Run";

    /// <summary>
    /// FrostStone clips use the prefix Boss3_. Their file names mix capitalised and lowercase
    /// words, as in Boss3_Run and Boss3_dash.
    /// </summary>
    public static string FROSTSTONE_RAGE              =     "Audio/SFX/Enemy/FrostStone/Boss3_Rage";
	
	public static string FROSTSTONE_ATTACK01		  = "Audio/SFX/Enemy/FrostStone/Boss3_Attack01";
	
	public static string FROSTSTONE_ATTACK02		  = "Audio/SFX/Enemy/FrostStone/Boss3_Attack02";
	
	public static string FROSTSTONE_SNOWBALL		  = "Audio/SFX/Enemy/FrostStone/Boss3_snowball1";
	
	/// <summary>
	/// Each snowball clip has a matching _end clip. In the file names, the first snowball is
	/// numbered 1 even though its field has no number.
	/// </summary>
	public static string FROSTSTONE_SNOWBALL_END	  = "Audio/SFX/Enemy/FrostStone/Boss3_snowball1_end";
	
	public static string FROSTSTONE_SNOWBALL2		  = "Audio/SFX/Enemy/FrostStone/Boss3_snowball2";
	
	public static string FROSTSTONE_SNOWBALL2_END	  = "Audio/SFX/Enemy/FrostStone/Boss3_snowball2_end";
	
	public static string FROSTSTONE_DASH			  = "Audio/SFX/Enemy/FrostStone/Boss3_dash";
	
	public static string FROSTSTONE_JUMP01			  = "Audio/SFX/Enemy/FrostStone/Boss3_jump01";
	
	public static string FROSTSTONE_JUMP_ATTACK		  = "Audio/SFX/Enemy/FrostStone/Boss3_jumpattack";
	
	public static string FROSTSTONE_JUMP02			  = "Audio/SFX/Enemy/FrostStone/Boss3_jump02";
	
	public static string FROSTSTONE_RANDOM			  = "Audio/SFX/Enemy/FrostStone/Boss3_Random";
	
	public static string FROSTSTONE_SPIKE			  = "Audio/SFX/Enemy/FrostStone/Boss3_spike";
	
	/// <summary>
	/// FROSTSTONE_SPIKE_END points to Boss3_spikeend, which has no underscore before end.
	/// </summary>
	public static string FROSTSTONE_SPIKE_END		  = "Audio/SFX/Enemy/FrostStone/Boss3_spikeend";
	
	public static string FROSTSTONE_ARMOR_UP		  = "Audio/SFX/Enemy/FrostStone/Boss3_Armorup";
	
	public static string FROSTSTONE_ATTACKED		  = "Audio/SFX/Enemy/FrostStone/Boss3_Attacked";
	
	public static string FROSTSTONE_DEAD			  = "Audio/SFX/Enemy/FrostStone/Boss3_Dead";
	
	//boss4 cerberlisk
	
	public static string CERBERLISK_RUN				  = "Audio/SFX/Enemy/Cerberlisk/Boss4_Run";
	
	/// <summary>
	/// Cerberlisk clips use the prefix Boss4_. Word order can differ from the field:
	/// CERBERLISK_3HIT_PRE points to Boss4_pre3hit.
	/// </summary>
	public static string CERBERLISK_ATTACK01		  = "Audio/SFX/Enemy/Cerberlisk/Boss4_Attack01";
	
	public static string CERBERLISK_ATTACK02		  = "Audio/SFX/Enemy/Cerberlisk/Boss4_Attack02";
	
	public static string CERBERLISK_3HIT_PRE		  = "Audio/SFX/Enemy/Cerberlisk/Boss4_pre3hit";
	
	public static string CERBERLISK_3HIT			  = "Audio/SFX/Enemy/Cerberlisk/Boss4_3hit";
	
	public static string CERBERLISK_3FIREBALL		  = "Audio/SFX/Enemy/Cerberlisk/Boss4_3fireball";
	
	public static string CERBERLISK_BIG_FIREBALL	  = "Audio/SFX/Enemy/Cerberlisk/Boss4_bigfireball";
	
	/// <summary>
	/// The big-fireball hit is its own clip, separate from CERBERLISK_BIG_FIREBALL.
	/// </summary>
	public static string CERBERLISK_BIG_FIREBALL_HIT  = "Audio/SFX/Enemy/Cerberlisk/Boss4_bigfireballhit";
	
	public static string CERBERLISK_PUSH			  = "Audio/SFX/Enemy/Cerberlisk/Boss4_push";
	
	public static string CERBERLISK_PRE_FIRE		  = "Audio/SFX/Enemy/Cerberlisk/Boss4_prefire";
	
	public static string CERBERLISK_PRE_WIND		  = "Audio/SFX/Enemy/Cerberlisk/Boss4_prewind";
	
	public static string CERBERLISK_DASH02			  = "Audio/SFX/Enemy/Cerberlisk/Boss4_dash02";
	
	public static string CERBERLISK_RAGE			  = "Audio/SFX/Enemy/Cerberlisk/Boss4_rage";
	
	/// <summary>
	/// CERBERLISK_Cyclone is the only field in this group with mixed case. Readers must use that
	/// exact spelling.
	/// </summary>
	public static string CERBERLISK_Cyclone			  = "Audio/SFX/Enemy/Cerberlisk/Boss4_cyclone";
	
	public static string CERBERLISK_ATTACKED		  = "Audio/SFX/Enemy/Cerberlisk/Boss4_Attacked";
	
	public static string CERBERLISK_DEAD		      = "Audio/SFX/Enemy/Cerberlisk/Boss4_Dead";
	
	//boss5 crimsonqueen
	
	public static string CRIMSONQUEEN_RUN             = "Audio/SFX/Enemy/CrimsonQueen/Boss5_run";
	
	/// <summary>
	/// CrimsonQueen clips use the prefix Boss5_. BEE_OPEN maps to bee01 and BEE_CLOSE maps to
	/// bee03.
	/// </summary>
	public static string CRIMSONQUEEN_BEE_OPEN        = "Audio/SFX/Enemy/CrimsonQueen/Boss5_bee01";
	
	public static string CRIMSONQUEEN_BEE_CLOSE       = "Audio/SFX/Enemy/CrimsonQueen/Boss5_bee03";
	
	public static string CRIMSONQUEEN_BOMB_DROP       = "Audio/SFX/Enemy/CrimsonQueen/Boss5_bombdrop";
	
	/// <summary>
	/// The bomb has separate clips for the drop and the landing.
	/// </summary>
	public static string CRIMSONQUEEN_BOMB_LAND		  = "Audio/SFX/Enemy/CrimsonQueen/Boss5_bombland";
	
	public static string CRIMSONQUEEN_LASER02		  = "Audio/SFX/Enemy/CrimsonQueen/Boss5_laser02";
	
	public static string CRIMSONQUEEN_LASER_BEE		  = "Audio/SFX/Enemy/CrimsonQueen/Boss5_laserbee";
		
	public static string CRIMSONQUEEN_ATTACK01		  = "Audio/SFX/Enemy/CrimsonQueen/Boss5_Attack01";
	
	public static string CRIMSONQUEEN_ATTACK02		  = "Audio/SFX/Enemy/CrimsonQueen/Boss5_Attack02";
	
	public static string CRIMSONQUEEN_RAGE			  = "Audio/SFX/Enemy/CrimsonQueen/Boss5_Rage";
	
	public static string CRIMSONQUEEN_ROCKET		  = "Audio/SFX/Enemy/CrimsonQueen/Boss5_rocket";
	
	public static string CRIMSONQUEEN_ATTACKED		  = "Audio/SFX/Enemy/CrimsonQueen/Boss5_Attacked";
	
	public static string CRIMSONQUEEN_DEAD		      = "Audio/SFX/Enemy/CrimsonQueen/Boss5_Dead";
	
	public static string CRIMSONQUEEN_DASH01		  = "Audio/SFX/Enemy/CrimsonQueen/Boss5_dash01";
	
	public static string CRIMSONQUEEN_DASH02		  = "Audio/SFX/Enemy/CrimsonQueen/Boss5_dash02";

    //sw void boss
    public static string VOID1_EXPLODE                = "Audio/SFX/SwVoid/Void1_Attack1";

    /// <summary>
    /// These Void clips sit in Audio/SFX/SwVoid, outside the Enemy tree. Field names differ from
    /// file names; for example, VOID1_EXPLODE_END points to Void1_Attack2.
    /// </summary>
    public static string VOID1_EXPLODE_END            = "Audio/SFX/SwVoid/Void1_Attack2";

    public static string VOID2_AUTOHEAL               = "Audio/SFX/SwVoid/Void2_Heal_Normal";

    public static string VOID2_HEAL                   = "Audio/SFX/SwVoid/Void2_Heal_Big";

    public static string VOID3_ATTACK                 = "Audio/SFX/SwVoid/Void3_Attack_Long";

    public static string VOID4_INVISIBLE              = "Audio/SFX/SwVoid/Void4_Invisible";

    /// <summary>
    /// VOID5_SCOUT points to the file Void5_Teleport. Search by the path string, not the field
    /// name, to find the clip.
    /// </summary>
    public static string VOID5_SCOUT                  = "Audio/SFX/SwVoid/Void5_Teleport";
}
