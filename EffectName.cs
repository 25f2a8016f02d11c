/*
 * Maps named fields to slash-separated asset paths for visual effects and a few related prefabs,
 * so other code can name an effect by field instead of by a literal path. Every member is a public
 * static string with no readonly, so any code can reassign a path at runtime and every later
 * reader sees the new value. Paths carry no file extension and repeat their folder literally, so
 * moving a folder means editing each string that names it. A few entries hold bare names with no
 * folder part.
 */
using System;

public class EffectName
{
    #region Effect directory and assets bundle name
    /// <summary>
    /// There is no instance state because every field is static, so an EffectName instance gives
    /// nothing that the class name alone does not.
    /// </summary>
    public EffectName() { }
    //_Effect/update_effect
    public static string PLASMA_FIRE_LINE = "_Old/_Effect/update_effect/effect_elc_gun_001";
    public static string PLASMA_SPARK = "_Old/_Effect/update_effect/effect_elc_gun_002";


    /// <summary>
    /// The asset names are numbered rather than coloured: DEAD_BLOOD_GREEN resolves to
    /// BugDeadBlood3, so look up a variant by its number and not by its colour.
    /// </summary>
    public static string DEAD_BLOOD_RED = "SW2_Effect/BugDeadBlood";
    public static string DEAD_BLOOD_RED2 = "SW2_Effect/BugDeadBlood2";
    public static string DEAD_BLOOD_GREEN = "SW2_Effect/BugDeadBlood3";

    public static string ATV_MINI_GUN_FIRE = "SW2_Effect/SW2_guns_01";
    public static string MISSION_FAILED = "SW2_Effect/vfx_portal";
    public static string MISSION_FAILED_END = "SW2_Effect/vfx_portal_off";
    public static string MENU_LIGHTING = "SW2_Effect/Menu_Lighting1";


    #region 全新武器名稱資訊

    /// <summary>
    /// Weapon groups follow a Wn_ asset naming, but field order is not numeric (W5 comes before
    /// W4), and a field's number does not always match its asset's number, so search by value as
    /// well as by field name.
    /// </summary>
    public static string W1_SHOOT_MARK = "SW2_Effect/W1_ShootMark";
    public static string W1_SPARK = "SW2_Effect/W1_Spark";
    public static string W1_TRAJECTORY = "SW2_Effect/W1_Trajectory";

    public static string W2_SHOOT_MARK = "SW2_Effect/W2_ShootMark";
    public static string W2_SPARK = "SW2_Effect/W2_Spark";
    public static string W2_TRAJECTORY = "SW2_Effect/W2_Trajectory";

    public static string W3_ROCKET = "SW2_Effect/W3_Rocket";
    public static string W3_ROCKET_BOOM_5 = "SW2_Effect/W3_Rocket_Boom5";
    public static string W3_ROCKET_BOOM_7 = "SW2_Effect/W3_Rocket_Boom7";
    public static string W3_ROCKET_BOOM_9 = "SW2_Effect/W3_Rocket_Boom9";

    public static string W5_SHOOT_MARK = "SW2_Effect/W5_ShootMark";
    public static string W5_SPARK = "SW2_Effect/W5_Spark";
    public static string W5_TRAJECTORY = "SW2_Effect/W5_Trajectory";
    public static string W5_LIGHT_IDLE = "SW2_Effect/W5_Light_idle";
    public static string W5_LIGHT_FIRE = "SW2_Effect/W5_Light_shoot";

    public static string W4_SHOOT_MARK = "SW2_Effect/W4_ShootMark";
    public static string W4_SPARK = "SW2_Effect/W4_Spark";
    public static string W4_TRAJECTORY = "SW2_Effect/W4_Trajectory";

    public static string W6_SPARK = "SW2_Effect/W6_Spark";
    public static string W6_TRAJECTORY = "SW2_Effect/W6_Trajectory";

    public static string W7_SHOOT_MARK = "SW2_Effect/W7_ShootMark";
    public static string W7_TRAJECTORY = "SW2_Effect/W7_Trajectory";

    /// <summary>
    /// The W8_ fields load W6-named assets, and W8_FIST_BOOM is the bare SW2_Effect/W6, so renaming
    /// any W6 asset changes what both the W6_ and the W8_ fields resolve to.
    /// </summary>
    public static string W8_FIST = "SW2_Effect/W6_Bullet";    
    public static string W8_FIST_EXP = "SW2_Effect/W6_Bullet_Explosion";
    public static string W8_FIST_BOOM = "SW2_Effect/W6";
    public static string W8_FIST_BOOM_EXPLOSION = "SW2_Effect/W6_Explosion";

    //新增15號武器的火箭彈57
    public static string W15_ROCKET = "SW2_Effect/W15_Bullet";

    //9HK461
    public static string W9_BULLET = "SW2_Effect/W9_Bullet";
    public static string W9_EXPLOSION = "SW2_Effect/W9_BulletExplosion";
    public static string W9_SPARK = "SW2_Effect/W9_Spark";

    //24HK416
    public static string W24 = "SW2_Effect/W24";
    public static string W24_SPARK = "SW2_Effect/W24_Spark";
    public static string W24_SHOOTMARK = "SW2_Effect/W24_ShootMark";

    //17 Q53A2
    public static string W17 = "SW2_Effect/W17_Trajectory";
    public static string W17_SHOOTMARK = "SW2_Effect/W17_ShootMark";
    public static string W17_SPARK = "SW2_Effect/W17_Spark";

    //25 45_WA2000
    public static string W25_SPARK = "SW2_Effect/W25_Spark";
    public static string W25_BULLET = "SW2_Effect/W25_Bullet";
    public static string W25_SHOOTMARK = "SW2_Effect/W25_ShootMark";

    //27 SV98
    public static string W27_BULLET = "SW2_Effect/W27_Trajectory";

    /// <summary>
    /// BOW_ROCKET reuses the W25 naming through W25s_Bullet, which is a separate path from
    /// W25_BULLET.
    /// </summary>
    public static string BOW_ROCKET = "SW2_Effect/W25s_Bullet";

    //29 D4LR_AOE
    public static string W29_BULLET = "SW2_Effect/W29_Trajectory";

    //28  SMAW
    public static string W28_ROCKET = "SW2_Effect/w28_trajectory";
    public static string W28_ROCKET1 = "SW2_Effect/W28_Trajectory1";
    public static string W28_ROCKET2 = "SW2_Effect/W28_Trajectory2";

    //31 SW3
    public static string W31_ROCKET = "SW2_Effect/OutSourcing/prefabs/SW3_path";
    /// <summary>
    /// W31_ROCKET sits deeper, under OutSourcing/prefabs, while this explosion spells its root
    /// Sw2_Effect rather than SW2_Effect, so a search for SW2_Effect will not find it.
    /// </summary>
    public static string W31_ROCKET_BOOM = "Sw2_Effect/W31_TrajectoryExp";

    //30 rlmmg
    public static string W30_TRAJECTORY = "SW2_Effect/W30_Trajectory";

    //32 PULSETRI
    public static string W32_TRAJECTORY_01 = "Sw2_Effect/W32_Trajectory_01";
    public static string W32_TRAJECTORY_02 = "Sw2_Effect/W32_Trajectory_02";
    /// <summary>
    /// These shoot marks come from an Sw3_Effect root, while the trajectories above use Sw2_Effect,
    /// so this weapon's effects span two folders.
    /// </summary>
    public static string W32_SHOOT_MARK = "Sw3_Effect/W32_ShootMark";
    public static string W32_SHOOT_MARK02 = "Sw3_Effect/W32_ShootMark02";

    /// <summary>
    /// Both hold name fragments with no folder part, unlike the full paths above, so neither works
    /// as a path on its own.
    /// </summary>
    public static string W32_CHARGE_PRE = "W32_EnergySlice";
    public static string W32_CHARGE_END = "_TX";

    #endregion

    #region 舊武器名稱資訊

    public static string V1_SPARK = "SW2_Effect/V1_Spark";
    public static string V1_TRAJECTORY = "SW2_Effect/V1_Trajectory";
    public static string V1_SPIN = "SW2_Effect/V1_Spin";

    public static string V2_SHOOT_MARK = "SW2_Effect/V2_ShootMark";
    public static string V2_SPARK = "SW2_Effect/V2_Spark";
    public static string V2_TRAJECTORY = "SW2_Effect/V2_Trajectory";

    public static string WB_EXPLODE = "SW2_Effect/WB_VoidGrenade";
    public static string WB_EXPLODELINE = "SW2_Effect/WB_VoidGrenadeLine";

    public static string VD1_SPARK = "SW2_Effect/VD1_Spark";
    public static string VD1_TRAJECTORY = "SW2_Effect/VD1_Trajectory";

    public static string VD4_IDLE = "SW2_Effect/VD4_HealingIdle";
    public static string VD4_HEAL = "SW2_Effect/VD4_HealingActive";

    public static string VD5_FLASH = "SW2_Effect/VD5_Flash";
    public static string VD5_RUSH = "SW2_Effect/VD5_Rush";

    public static string VD6_SHIELD = "SW2_Effect/VOID_SHIELD";
    public static string VD6_SHIELD_EXP = "SW2_Effect/VOID_SHIELD_explode";



    public static string SLASHER_TRACE = "SW2_Effect/B1_Trace";
    public static string SLASHER_WAVE_ROUND = "SW2_Effect/B1_WaveRound";
    public static string SLASHER_WAVE_DIRECT = "SW2_Effect/B1_WaveDirect2";
    public static string SLASHER_ARROW = "SW2_Effect/B1_Arrow";
    public static string SLASHER_WAVE_STONE = "SW2_Effect/B1_WaveStone";
    /// <summary>
    /// Unlike its neighbours, this path points into Enemy/L1/Boss/Weapon rather than into an effect
    /// folder.
    /// </summary>
    public static string SLASHER_STICK_DROP = "Enemy/L1/Boss/Weapon/SlasherStickDrop";
    public static string SLASHER_SWORD_WIND = "SW2_Effect/B1_Swordwind";

    /// <summary>
    /// These five share the _Old/_Effect root, which is outside SW2_Effect.
    /// </summary>
    public static string E_Yan = "_Old/_Effect/Yan";
    public static string E_GraveRock1 = "_Old/_Effect/GraveRock1";
    public static string E_GraveSmoke = "_Old/_Effect/grave_smoke";
    public static string E_GraveGround = "_Old/_Effect/Grave_Ground";
    public static string E_GraveRock2 = "_Old/_Effect/GraveRock2";

    public static string E3_Stick = "SW2_Effect/E3_Stick";
    public static string E3_StickExp = "SW2_Effect/E3_StickExplosion";

    public static string E4_Ball = "SW2_Effect/E4_Ball";
    public static string E4_BallExp = "SW2_Effect/E4_BallExplosion";

    public static string E5_BigBall = "SW2_Effect/E5_BigBall";
    public static string E5_BigBallExp = "SW2_Effect/E5_BigBall_Explosion";
    /// <summary>
    /// E5_Shield has no folder part, while E6_Shield below includes SW2_Effect/.
    /// </summary>
    public static string E5_Shield = "E5_Shield";

    public static string E6_Shield = "SW2_Effect/E6_Shield";
    public static string E6_Wind = "SW2_Effect/E6_Wind";

    public static string E8_Boom = "SW2_Effect/E8_Boom";

    public static string E7_Earthquake = "SW2_Effect/E7_Earthquake";

    public static string Boss_Shield = "SW2_Effect/doubleboss_shield";
    public static string Boss_Born_Shield = "SW2_Effect/sboss_sheild_large";

    //L1 Monster feet
    public static string MONSTER_FOOT_PARTICLE = "SW2_Effect/NV_Ground";
    #endregion

    public static string SKILL_REVENGE_BOMB = "SW2_Effect/Skill_7";
    public static string SKILL_REVENGE_FALSH = "SW2_Effect/Skill_8";
    public static string SKILL_REVENGE_SLOW_BOMB = "SW2_Effect/Skill_7s";
    public static string SKILL_MISSLE = "SW2_Effect/PVP_KS1_GroundHint";
    public static string SKILL_MISSLE_BOOM = "SW2_Effect/PVP_KS1_SkyLaser";
    public static string SKILL_NUCLEAR = "SW2_Effect/Nuclear";
    /// <summary>
    /// SKILL_SLOW_MISSLE, SKILLL_TRIPLE_MISSLE and the SMALL_MISSLE pair load from a Skill/ root,
    /// while SKILL_SLOW_MISSLE_BOOM stays under SW2_Effect.
    /// </summary>
    public static string SKILL_SLOW_MISSLE = "Skill/SlowMissle";
    public static string SKILL_SLOW_MISSLE_BOOM = "SW2_Effect/Skill_9";
    public static string SKILLL_TRIPLE_MISSLE = "Skill/TrippleMissle";

    public static string CASH_LOOT = "SW2_Effect/Pickup1";
    public static string HP_LOOT = "SW2_Effect/Pickup2";

    public static string SKILL_1 = "SW2_Effect/Skill_1";

    public static string SMALL_MISSLE = "Skill/SmallMissle";
    public static string SMALL_MISSLE_BOOM = "Skill/SmallMissleBoom";

    /// <summary>
    /// MINE and MINEPROJECTILE point into Character/Weapon rather than into an effect folder.
    /// </summary>
    public static string MINE = "Character/Weapon/WidowMine";
    public static string IMPACT_WAVE = "SW2_Effect/Skill_11";

    public static string MINEPROJECTILE = "Character/Weapon/WidowMineProjectile";


    public static string HOOK = "SW2_Effect/Skill_Hook";

    /// <summary>
    /// Both bag names are bare and carry no folder part.
    /// </summary>
    public static string BagFloatMove = "Bag03_FloatMove";
    public static string BagFloat = "Bag03_Float";

    //Respawn animator
    public static string Respawn1 = "SW2_Effect/player_respawn1";
    public static string Respawn2 = "SW2_Effect/player_respawn2";


    //loot

    public static string ENERGY_LOOT = "_Old/_Effect/update_effect/effect_pick_energy_001";

    public static string PVP_POINT = "SW2_Effect/PVP_Point";
    public static string SHOP_GLOW = "SW2_Effect/Shop_Glow";
    /// <summary>
    /// The _small suffix makes this a separate asset from VD5_FLASH, so changing one leaves the
    /// other as it is.
    /// </summary>
    public static string VOID_SHOP_FLASH = "SW2_Effect/VD5_Flash_small";

    public static string PICKUP_SUPPORT = "SW2_Effect/pickup_support";
    public static string CTF_HIGH_TOWER = "SW2_Effect/ctf_hightower_a";
    /// <summary>
    /// FLAG_ON_PLAYER loads from Pickup/, while FLAG_ON_ENEMY stays under SW2_Effect.
    /// </summary>
    public static string FLAG_ON_PLAYER = "Pickup/NewFlagOnPlayer";
    public static string FLAG_ON_ENEMY = "SW2_Effect/M_EnemyTop";

    /// <summary>
    /// PORTAL_OBJECT and ENEMY_HP_BAR point into Mission/ subfolders, and MISSION_INSTRUCTION
    /// between them is an SW2_Effect asset.
    /// </summary>
    public static string PORTAL_OBJECT = "Mission/Object/PortalObject";
    public static string MISSION_INSTRUCTION = "SW2_Effect/Arrow_3D";
    public static string ENEMY_HP_BAR = "Mission/Protected/ShiftHPBar";

    public static string STUN_EFFECT = "SW2_Effect/pickup16a";

    #endregion
}
