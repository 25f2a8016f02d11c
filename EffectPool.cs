/*
 * Builds a fixed table of 60 ObjectPool slots for visual effects, fills it in Start from prefabs
 * loaded through Resources, and hands pools to other code by enum lookup. Each pool's name comes
 * from an EffectPoolType member's ToString, while its prefab comes from an EffectName path, so a
 * pool's name and its asset path are set independently. Every frame, Update forwards to Loop,
 * which asks each pool to run AutoDestruct. Callers reach the shared instance through GetInstance.
 * GetEffectPool must not be called before Start has filled the array.
 */
using UnityEngine;

//效果物件池管理中心
public class EffectPool : MonoBehaviour 
{

    /// <summary>
    /// Indexed by the numeric value of EffectPoolType. It stays null until Start runs, and Start
    /// uses that null to tell whether it has already built the table.
    /// </summary>
    ObjectPool[] mEffectPools;


    /// <summary>
    /// Shared instance cache. Start never assigns it, so it is filled only by GetInstance or by
    /// code that writes this public field.
    /// </summary>
    static public EffectPool mInstance  = null;

    /// <summary>
    /// Searches the scene for the object named _EffectRoot only while the cache is null, then
    /// caches its EffectPool component. If no such object exists, GameObject.Find returns null and
    /// the GetComponent call throws NullReferenceException. If the object exists without an
    /// EffectPool, the cache stays null and the scene search repeats on every call.
    /// </summary>
    static public EffectPool GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = GameObject.Find("_EffectRoot").GetComponent<EffectPool>();
        }
        return mInstance;
    }

    public void Start()
    {
        // Start is public and can be called by hand, so this guard makes a second call return
        // without replacing pools that may already hold spawned objects.
        if ( this.mEffectPools != null )
        {
            return;
        }

        // The size is fixed and 59 is the highest slot used below, so adding an effect needs both
        // a larger array and a matching EffectPoolType value.
        this.mEffectPools = new ObjectPool[60];

        // Every slot gets a constructed pool, including slot 15, which receives no Init call
        // below. This keeps the later loops and lookups from meeting a null entry.
        for ( int i = 0; i < this.mEffectPools.Length; i++ )
        {
            this.mEffectPools[i] = new ObjectPool();
        }



        // Resources.Load returns null for a missing path, and the as cast also yields null if the
        // asset is not a GameObject. In either case Init receives a null prefab.
        GameObject gunEffect1 = Resources.Load(EffectName.W1_SHOOT_MARK) as GameObject;
        // The slot index is written by hand and has to equal the int value of the EffectPoolType
        // used for the name, because GetEffectPool finds pools by that value; for example,
        // W1_SHOOT_MARK must be 0. The last two arguments, 1 and a per-effect float, go straight
        // to ObjectPool.Init.
        this.mEffectPools[0].Init(EffectPoolType.W1_SHOOT_MARK.ToString(), gunEffect1, 1, 0.22f);

        
        GameObject bulletEffext = Resources.Load(EffectName.W1_TRAJECTORY) as GameObject;
        this.mEffectPools[1].Init(EffectPoolType.W1_TRAJECTORY.ToString(), bulletEffext, 1, 0.8f);


        // Reassigning gunEffect1 does not change the earlier Init call, which already received its
        // own copy of the reference.
        gunEffect1 = Resources.Load(EffectName.W4_SHOOT_MARK) as GameObject;
        this.mEffectPools[16].Init(EffectPoolType.W4_SHOOT_MARK.ToString(), gunEffect1, 1, 0.72f);

        bulletEffext = Resources.Load(EffectName.W4_TRAJECTORY) as GameObject;
        this.mEffectPools[17].Init(EffectPoolType.W4_TRAJECTORY.ToString(), bulletEffext, 1, 0.8f);




        GameObject gunEffect2 = Resources.Load(EffectName.W2_SPARK) as GameObject;
        this.mEffectPools[2].Init(EffectPoolType.W2_SPARK.ToString(), gunEffect2, 1, 1.2f);

        GameObject gunEffect3 = Resources.Load(EffectName.W2_SHOOT_MARK) as GameObject;
        this.mEffectPools[3].Init(EffectPoolType.W2_SHOOT_MARK.ToString(), gunEffect3, 1, 0.8f);


        GameObject bulletEffext2 = Resources.Load(EffectName.W2_TRAJECTORY) as GameObject;
        this.mEffectPools[4].Init(EffectPoolType.W2_TRAJECTORY.ToString(), bulletEffext2, 1, 1.2f);



        GameObject gunEffect5 = Resources.Load(EffectName.W3_ROCKET) as GameObject;
        this.mEffectPools[5].Init(EffectPoolType.W3_ROCKET.ToString(), gunEffect5, 1, 10f);
        // Recycle is cleared after Init on slots 5, 21, 22, 28, 45, 46, 47, 49, 50, 51 and 53.
        // Keep that order, Init first and then the flag, when adding similar pools.
        this.mEffectPools[5].Recycle = false;

        GameObject boomEffect5 = Resources.Load(EffectName.W3_ROCKET_BOOM_5) as GameObject;
        this.mEffectPools[6].Init(EffectPoolType.W3_ROCKET_BOOM_5.ToString(), boomEffect5, 1, 5f);

        GameObject boomEffect7 = Resources.Load(EffectName.W3_ROCKET_BOOM_7) as GameObject;
        this.mEffectPools[7].Init(EffectPoolType.W3_ROCKET_BOOM_7.ToString(), boomEffect7, 1, 5f);

        GameObject boomEffect9 = Resources.Load(EffectName.W3_ROCKET_BOOM_9) as GameObject;
        this.mEffectPools[8].Init(EffectPoolType.W3_ROCKET_BOOM_9.ToString(), boomEffect9, 1, 5f);


        GameObject EVTeffectPrefab = Resources.Load(EffectName.W5_SPARK) as GameObject;
        this.mEffectPools[12].Init(EffectPoolType.W5_SPARK.ToString(), EVTeffectPrefab, 1, 1.2f);

        GameObject EVTShootMarkPrefab = Resources.Load(EffectName.W5_SHOOT_MARK) as GameObject;
        this.mEffectPools[13].Init(EffectPoolType.W5_SHOOT_MARK.ToString(), EVTShootMarkPrefab, 1, 0.8f);

        GameObject bulletEffect5 = Resources.Load(EffectName.W5_TRAJECTORY) as GameObject;
        this.mEffectPools[14].Init(EffectPoolType.W5_TRAJECTORY.ToString(), bulletEffect5, 1, 2f);


        GameObject bulletEffect29 = Resources.Load(EffectName.W29_BULLET) as GameObject;
        // Slot 48 is filled out of sequence. It takes its prefab from EffectName.W29_BULLET while
        // its name comes from EffectPoolType.W29_TRAJECTORY, so the two identifiers need not
        // match.
        this.mEffectPools[48].Init(EffectPoolType.W29_TRAJECTORY.ToString(), bulletEffect29, 1, 2f);

        GameObject effectPrefab6 = Resources.Load(EffectName.W6_TRAJECTORY) as GameObject;
        this.mEffectPools[19].Init(EffectPoolType.W6_TRAJECTORY.ToString(), effectPrefab6, 1, 0.8f);




        GameObject bulletEffect8 = Resources.Load(EffectName.W8_FIST) as GameObject;
        this.mEffectPools[21].Init(EffectPoolType.W8_FIST.ToString(), bulletEffect8, 1, 10f);
        this.mEffectPools[21].Recycle = false;

        GameObject bulletEffect8_exp = Resources.Load(EffectName.W8_FIST_EXP) as GameObject;
        this.mEffectPools[22].Init(EffectPoolType.W8_FIST_EXP.ToString(), bulletEffect8_exp, 1, 10f);
        this.mEffectPools[22].Recycle = false;

        GameObject effect2w8 = Resources.Load(EffectName.W8_FIST_BOOM) as GameObject;
        this.mEffectPools[23].Init(EffectPoolType.W8_FIST_BOOM.ToString(), effect2w8, 1, 2f);

        GameObject effectw8boom = Resources.Load(EffectName.W8_FIST_BOOM_EXPLOSION) as GameObject;
        this.mEffectPools[24].Init(EffectPoolType.W8_FIST_BOOM_EXP.ToString(), effectw8boom, 1, 2f);



        GameObject effectV1bullet = Resources.Load(EffectName.V1_TRAJECTORY) as GameObject;
        this.mEffectPools[9].Init(EffectPoolType.V1_TRAJECTORY.ToString(), effectV1bullet, 1, 0.8f);

        GameObject gunEffectV2Mark = Resources.Load(EffectName.V2_SHOOT_MARK) as GameObject;
        this.mEffectPools[10].Init(EffectPoolType.V2_SHOOT_MARK.ToString(), gunEffectV2Mark, 1, 0.22f);


        GameObject bulletEffectV2 = Resources.Load(EffectName.V2_TRAJECTORY) as GameObject;
        this.mEffectPools[11].Init(EffectPoolType.V2_TRAJECTORY.ToString(), bulletEffectV2, 1, 0.8f);


        GameObject effectpVW8 = Resources.Load(EffectName.WB_EXPLODE) as GameObject;
        this.mEffectPools[18].Init(EffectPoolType.WB_VOIDGRENADE.ToString(), effectpVW8, 1, 5f);



        GameObject gunEffect2W7 = Resources.Load(EffectName.W7_SHOOT_MARK) as GameObject;
        this.mEffectPools[20].Init(EffectPoolType.W7_SHOOT_MARK.ToString(), gunEffect2W7, 1, 1f);



        GameObject VD5Flash = Resources.Load(EffectName.VD5_FLASH) as GameObject;
        this.mEffectPools[25].Init(EffectPoolType.VD5_FLASH.ToString(), VD5Flash, 1, 2f);

        GameObject VD5FlashSmall = Resources.Load(EffectName.VOID_SHOP_FLASH) as GameObject;
        this.mEffectPools[26].Init(EffectPoolType.VD5_FLASH_SMALL.ToString(), VD5FlashSmall, 1, 2f);

        GameObject bulletEffect = Resources.Load(EffectName.W7_TRAJECTORY) as GameObject;
        this.mEffectPools[27].Init(EffectPoolType.W7_TRAJECTORY.ToString(), bulletEffect, 1, 1f);




        GameObject gunEffect15 = Resources.Load(EffectName.W15_ROCKET) as GameObject;
        this.mEffectPools[28].Init(EffectPoolType.W15_ROCKET.ToString(), gunEffect15, 1, 10f);
        this.mEffectPools[28].Recycle = false;


        GameObject bulletEffect9 = Resources.Load(EffectName.W9_BULLET) as GameObject;
        this.mEffectPools[29].Init(EffectPoolType.W9_BULLET.ToString(), bulletEffect9, 1, 2f);

        GameObject gunEffect9 = Resources.Load(EffectName.W9_SPARK) as GameObject;
        this.mEffectPools[31].Init(EffectPoolType.W9_SPARK.ToString(), gunEffect9, 1, 1f);


        GameObject gunEffect24 = Resources.Load(EffectName.W24) as GameObject;
        this.mEffectPools[32].Init(EffectPoolType.W24.ToString(), gunEffect24, 1, 2f);

        GameObject gunEffect24Spark = Resources.Load(EffectName.W24_SPARK) as GameObject;
        this.mEffectPools[33].Init(EffectPoolType.W24_SPARK.ToString(), gunEffect24Spark, 1, 1f);

        GameObject gunEffect24ShootMark = Resources.Load(EffectName.W24_SHOOTMARK) as GameObject;
        this.mEffectPools[34].Init(EffectPoolType.W24_SHOOTMARK.ToString(), gunEffect24ShootMark, 1, 1f);





        GameObject gunEffect9Exp = Resources.Load(EffectName.W9_EXPLOSION) as GameObject;
        this.mEffectPools[30].Init(EffectPoolType.W9_EXPLOSION.ToString(), gunEffect9Exp, 1, 1f);



        GameObject gunEffect35 = Resources.Load(EffectName.W17) as GameObject;
        this.mEffectPools[35].Init(EffectPoolType.W17_TRAJECTORY.ToString(), gunEffect35, 1, 1f);

        GameObject gunEffect36 = Resources.Load(EffectName.W17_SHOOTMARK) as GameObject;
        this.mEffectPools[36].Init(EffectPoolType.W17_SHOOTMARK.ToString(), gunEffect36, 1, 1f);



        GameObject shopEffect = Resources.Load(EffectName.SHOP_GLOW) as GameObject;
        this.mEffectPools[37].Init(EffectPoolType.SHOP_GLOW.ToString(), shopEffect, 1, 1f);

        GameObject effectmissionFailed = Resources.Load(EffectName.MISSION_FAILED_END) as GameObject;
        // Slot 40 is named PORTAL_OFF but loads the MISSION_FAILED_END asset, so callers ask for
        // EffectPoolType.PORTAL_OFF to get this effect.
        this.mEffectPools[40].Init(EffectPoolType.PORTAL_OFF.ToString(), effectmissionFailed, 1, 2f);


        GameObject effectRespawn1 = Resources.Load(EffectName.Respawn1) as GameObject;
        this.mEffectPools[38].Init(EffectPoolType.RESPAWN_1.ToString(), effectRespawn1, 1, 3f);

        GameObject effectRespawn2 = Resources.Load(EffectName.Respawn2) as GameObject;
        this.mEffectPools[39].Init(EffectPoolType.RESPAWN_2.ToString(), effectRespawn2, 1, 3f);





        GameObject bullet4258 = Resources.Load(EffectName.W25_BULLET) as GameObject;
        this.mEffectPools[41].Init(EffectPoolType.W25_BULLET.ToString(), bullet4258, 1, 0.8f);


        GameObject bullet4259 = Resources.Load(EffectName.W25_SHOOTMARK) as GameObject;
        this.mEffectPools[42].Init(EffectPoolType.W25_SHOOTMARK.ToString(), bullet4259, 1, 0.22f);


        GameObject bullet4268 = Resources.Load(EffectName.W27_BULLET) as GameObject;
        this.mEffectPools[43].Init(EffectPoolType.W27_BULLET.ToString(), bullet4268, 1, 2f);


        GameObject effect = Resources.Load(EffectName.VD6_SHIELD_EXP) as GameObject;
        this.mEffectPools[44].Init(EffectPoolType.VOID_SHIELD_EXP.ToString(), effect, 1, 3f);



        GameObject bulletEffect3 = Resources.Load(EffectName.BOW_ROCKET) as GameObject;
        this.mEffectPools[45].Init(EffectPoolType.BOW_ROCKET.ToString(), bulletEffect3, 1, 10f);
        this.mEffectPools[45].Recycle = false;

        GameObject bulletEffect28 = Resources.Load(EffectName.W28_ROCKET) as GameObject;
        this.mEffectPools[49].Init(EffectPoolType.W28_ROCKET.ToString(), bulletEffect28, 1, 10f);
        this.mEffectPools[49].Recycle = false;

        GameObject bulletEffect28_1 = Resources.Load(EffectName.W28_ROCKET1) as GameObject;
        this.mEffectPools[50].Init(EffectPoolType.W28_ROCKET1.ToString(), bulletEffect28_1, 1, 10f);
        this.mEffectPools[50].Recycle = false;

        GameObject bulletEffect28_2 = Resources.Load(EffectName.W28_ROCKET2) as GameObject;
        this.mEffectPools[51].Init(EffectPoolType.W28_ROCKET2.ToString(), bulletEffect28_2, 1, 10f);
        this.mEffectPools[51].Recycle = false;


        bulletEffect = Resources.Load(EffectName.MINE) as GameObject;
        // The mine pool passes 0 as the float argument, sets doNotDestruct and clears Recycle.
        // Slots 46 and 57 are the only pools with doNotDestruct set.
        this.mEffectPools[46].Init(EffectPoolType.MINE.ToString(), bulletEffect, 1, 0f);
        this.mEffectPools[46].doNotDestruct = true;
		this.mEffectPools[46].Recycle = false;

		bulletEffect = Resources.Load(EffectName.MINEPROJECTILE) as GameObject;
        this.mEffectPools[47].Init(EffectPoolType.MINE_PROJECTILE.ToString(), bulletEffect, 1, 10f);
		this.mEffectPools[47].Recycle = false;

        GameObject effectStunEffect = Resources.Load(EffectName.STUN_EFFECT) as GameObject;
        this.mEffectPools[52].Init(EffectPoolType.STUN_EFFECT.ToString(), effectStunEffect, 1, 10f);



        bulletEffect = Resources.Load(EffectName.W31_ROCKET) as GameObject;
        this.mEffectPools[53].Init(EffectPoolType.W31_ROCKET.ToString(), bulletEffect, 1, 10f);
        this.mEffectPools[53].Recycle = false;

        GameObject boomEffect31 = Resources.Load(EffectName.W31_ROCKET_BOOM) as GameObject;
        this.mEffectPools[54].Init(EffectPoolType.W31_ROCKET_BOOM.ToString(), boomEffect31, 1, 5f);


        GameObject w30 = Resources.Load(EffectName.W30_TRAJECTORY) as GameObject;
        this.mEffectPools[55].Init(EffectPoolType.W30_TRAJECTORY.ToString(), w30, 1, 0.8f);



        GameObject w32_1 = Resources.Load(EffectName.W32_TRAJECTORY_01) as GameObject;
        this.mEffectPools[56].Init(EffectPoolType.W32_TRAJECTORY_01.ToString(), w32_1, 1, 0.8f);


        GameObject w32_2 = Resources.Load(EffectName.W32_TRAJECTORY_02) as GameObject;
        // Slot 57 passes 100 as the float, far above the 0 to 10 used elsewhere. It is also the
        // only pool with CanUseFirstOne set to false.
        this.mEffectPools[57].Init(EffectPoolType.W32_TRAJECTORY_02.ToString(), w32_2, 1, 100f);

        this.mEffectPools[57].doNotDestruct = true;
        this.mEffectPools[57].CanUseFirstOne = false;

        GameObject gunEffect1_w32 = Resources.Load(EffectName.W32_SHOOT_MARK) as GameObject;
        this.mEffectPools[58].Init(EffectPoolType.W32_SHOOT_MARK.ToString(), gunEffect1_w32, 1, 0.72f);

        GameObject gunEffect2_w32 = Resources.Load(EffectName.W32_SHOOT_MARK02) as GameObject;
        this.mEffectPools[59].Init(EffectPoolType.W32_SHOOT_MARK02.ToString(), gunEffect2_w32, 1, 0.72f);

        // Runs after all Init calls and covers all 60 slots, slot 15 included, giving each pool
        // this component's GameObject as its root.
        for (int i = 0; i < this.mEffectPools.Length; i++)
        {
            this.mEffectPools[i].SetRoot(gameObject);
        }
       
    }

    //每frame，用来管理自己的物件
    void Update()
    {
        // Unity calls Start before this object's first Update, so the array is already built
        // whenever Loop runs from here.
        Loop(UnityEngine.Time.deltaTime);
    }

    /// <summary>
    /// Converts the enum to an index with no range check. A value outside 0 to 59 throws
    /// IndexOutOfRangeException, and a call before Start throws NullReferenceException on the null
    /// array.
    /// </summary>
    public ObjectPool GetEffectPool(EffectPoolType type)
    {
        return this.mEffectPools[(int)type];
    }

    //回圈
    public void Loop(float deltaTime)
    {
        //自动消灭
        foreach (ObjectPool pool in this.mEffectPools)
        {
            // After Start every slot holds a pool, so in the shown code this check never skips
            // one. Calling Loop directly before Start still throws, because foreach over the null
            // array fails.
            if (pool != null)
            {
                pool.AutoDestruct();
            }
        }
    }
}
