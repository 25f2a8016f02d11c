/*
 * Plain data holders for online matches. EnemyInfo names an enemy by type, id and position.
 * PlayerInfo gathers one player's seat, loadout, appearance, PvP customizing, health, social
 * record and transform. All fields are public and set from outside, and the arrays start with
 * fixed sizes.
 */
using UnityEngine;

public class EnemyInfo {
    public EnemyType		eType;
    public short			enemyID;
    public Vector3			pos;
}

public class PlayerInfo {
    public int				channelID		= 0;
    public int				accountID		= 0;
    public byte				seatID			= 0;
    public bool				isRegisted		= false;
    public string			playerName		= "";
    /// <summary>
    /// There are three weapon slots and three item slots, and armors has one byte per avatar part
    /// as given by Global.AVATAR_PART_NUM.
    /// </summary>
    public byte[]			battleWeaponList= new byte[3];
    public byte[]			battleItemList	= new byte[3];
    public byte[]			armors			= new byte[Global.AVATAR_PART_NUM];
    public byte				bagIdOfWeapon	= 0;
	
	public OnlineCustomizeData			coopCustomize = null;
	
    public bool				        pvpSpawned				= false;
    public int						pvpCustomizeSize		= 0;
	public byte						pvpSkillGridSize		= 0;
    public byte						currentPvpCustomizeID	= 0;
    
    public OnlineCustomizeData[]	pvpCustomizeDataArray	= null;
    public int						maxHP					= 0;
    public int						hp						= 0;

    public SocialPlayerData			SocialPlayerData;
    public int						Exp						= 0;
    public byte						TitleId					= 0;
    public byte						HeadFrame				= 0;
	public byte						Prestige				= 0;
    public int						MissionNum				= 0;
    public int						WeaponNum				= 0;
    public int						EquipNum				= 0;
    public int						SwVoidNum				= 0;
    public int						TotalPlayTime			= 0;
    /// <summary>
    /// LastLoginTime has no initializer, so it starts at the DateTime default value.
    /// </summary>
    public System.DateTime			LastLoginTime;
    public Vector3					Position				= new Vector3();
    public float 					RotationY				= 0;
}
