/*
 * Enemy base that the local player destroys in stages. While idle it polls every half second like
 * the bomb sites: staying within Distance for longer than Time fills the HUD progress bar and arms
 * the base, which turns on BombFlash and starts a countdown. After ExplodeDelay seconds it
 * explodes, hurting the local player and every enemy in range. Each blast either releases the next
 * bomb from BombList or, when the mission's bomb count has reached the list length, plays the
 * final explosion and sets Destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionEnemyBaseScript : MonoBehaviour
{
    /*
     * 基地的Prefab丟進去即可
    **********************/
    public List<GameObject> BombList;
    public Transform NormalExplostion; // 一般爆炸位置
    public Transform FinalExplostion; // 最後爆炸位置
    public GameObject BombFlash;

    public int Distance = 5; // this.transform.position 到要檢查的物件(NPC, Player)的距離
    public float Time = 3.0f; // 停留時間
    public int ExplodeDamageForPlayer = 200; // 對 player 造成的傷害
    public int ExplodeDamageForEnemy = 10000; // 對 enemy 造成的傷害
    public float ExplodeRadiusForPlayer = 5f; // 對 player 造成傷害的半徑
    public float ExplodeRadiusForEnemy = 20f; // 對 enemy 造成傷害的半徑
    /// <summary>
    /// Seconds between arming and exploding, measured from mStartExplodeTime.
    /// </summary>
    public float ExplodeDelay = 3.0f;

    private bool mStay;
    private float mStayTime;
    private MissionBaseDestruction mMissionBaseDestruction;
    /// <summary>
    /// True from the end of a completed stay until the delayed explosion runs; while it is set, the
    /// proximity check is skipped.
    /// </summary>
    private bool mReadyToExplode;
    private float mStartExplodeTime;

    #region public properties

    /// <summary>
    /// Set true only by the final explosion.
    /// </summary>
    public bool Destroyed { get; set; }

    #endregion

    // Use this for initialization
    void Start()
    {
        Debug.Log("MissionEnemyBaseScript Start");
        this.mCheckTimer.SetTimer(0.5f, false);

        this.mStay = false;
        this.mStayTime = 0.0f;
        this.Destroyed = false;
        this.mReadyToExplode = false;
    }

    /// <summary>
    /// Field initializers run at construction, so the timer exists before Start even though it is
    /// declared after it.
    /// </summary>
    private Timer mCheckTimer = new Timer();

    // Update is called once per frame
    void Update()
    {
        // Armed: each frame plays the countdown sound and checks whether the delay has passed.
        if (this.mReadyToExplode)
        {
            AudioManager.GetInstance().PlaySoundSingle("_Old/_Audio/demo/TMX_grenade03");

            // Qualified with UnityEngine because the float field Time hides Unity's Time class
            // inside this class.
            if (UnityEngine.Time.time - this.mStartExplodeTime > this.ExplodeDelay)
            {
                // Cleared first so the explosion runs only once.
                this.mReadyToExplode = false;

                if (null != this.BombFlash)
                {
                    this.BombFlash.SetActive(false);
                }
                Debug.Log("mCurrentBombId = " + this.mMissionBaseDestruction.GetBombNumber());
                // Example with three bombs: while the bomb count is 0, 1 or 2, the blast releases
                // BombList at that index; at 3 the blast is final.
                if (this.mMissionBaseDestruction.GetBombNumber() >= this.BombList.Count)
                {
                    this.Destroyed = true;

                    GameObject ExplostionEffect = Resources.Load("_Old/_Effect/Demo/Base_Final_Fire") as GameObject;
                    GameObject.Instantiate(ExplostionEffect, this.FinalExplostion.position, Quaternion.identity);
                    GameObject ExplostionEffect2 = Resources.Load("_Old/_Effect/Demo/Base_Final_Smoke") as GameObject;
                    GameObject.Instantiate(ExplostionEffect2, this.FinalExplostion.position, Quaternion.identity);
                    AudioManager.GetInstance().PlaySound("_Old/_Audio/rpg/rpg-21_boom");

                    GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
                    if (null != gameWorld)
                    {
                        Player walkera = gameWorld.GetLocalPlayer();

                        if (null != walkera && walkera.InPlayingState() && null != walkera.GetTransform())
                        {
                            // 原本用racewalk之類的碰撞體半徑，要求xz平面距離。但基地並沒有那個碰撞體。
                            // 改用施暴著與基地爆炸點的距離計算
                            Vector3 pos = walkera.GetTransform().position - this.transform.position;
                            if (pos.sqrMagnitude < this.ExplodeRadiusForPlayer * this.ExplodeRadiusForPlayer)
                            {
                                // Capped at one below the player's current Hp: with Hp 150 the
                                // damage is 149, and with Hp 500 it stays 200.
                                var damage = Mathf.Clamp(ExplodeDamageForPlayer, 0, walkera.Hp - 1);
                                walkera.OnHit(new DamageProperty(null, damage));
                            }
                        }
                    }

                    //敵人死亡程式參考 Player.cs 642行傷害判定方法
                    DamageProperty dmgProp = new DamageProperty(null, ExplodeDamageForEnemy);
                    dmgProp.criticalAttack = true;
                    dmgProp.isLocal = true;
                    dmgProp.wType = GameDef.WeaponType.NoGun;
                    dmgProp.damageType = PlayerDamageType.EXPLOSION;

                    // Several colliders can belong to one enemy, so this set makes each enemy take
                    // the blast only once.
                    HashSet<Enemy> hitedFilter = new HashSet<Enemy>();
                    // The mask limits the overlap test to the ENEMY layer, and the layer check
                    // below repeats that test for each collider.
                    Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, this.ExplodeRadiusForEnemy, 1 << PhysicsLayer.ENEMY);
                    foreach (Collider col in hitColliders)
                    {
                        if (col.gameObject.layer == PhysicsLayer.ENEMY)
                        {
                            GameObject enemyGo = GameDef.Enemy.GetRootObjectByCollider(col);
                            // Only colliders whose root object carries the enemy-root tag are
                            // looked up, by the root's name, as game-world enemies.
                            if (enemyGo.tag == TagName.ENEMY_ROOT)
                            {
                                Enemy hit = GameApp.GetInstance().GetGameWorld().GetEnemyByID(enemyGo.name);
                                if (hit != null && !hitedFilter.Contains(hit))
                                {
                                    // The shared damage object gets a hit point two units above
                                    // each target before it is passed on.
                                    dmgProp.hitpoint = hit.GetTransform().position + Vector3.up * 2f;

                                    hit.HitEnemy(gameWorld.GetLocalPlayer(), dmgProp);
                                    hitedFilter.Add(hit);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // notify mission to release new bomb
                    if (null != this.BombList[this.mMissionBaseDestruction.GetBombNumber()])
                    {
                        // In this branch the bomb count is below BombList.Count, so the index is
                        // in range. The bomb is activated, added to the mission's points and
                        // becomes the effect position.
                        MissionManager.SetMissionGameObjectState(BombList[this.mMissionBaseDestruction.GetBombNumber()], true);  
                        this.mMissionBaseDestruction.AddMissionBombPoint(BombList[this.mMissionBaseDestruction.GetBombNumber()]);
                        this.mMissionBaseDestruction.mEffectPosition =
                            BombList[this.mMissionBaseDestruction.GetBombNumber()].transform.position;
                    }

                    GameObject ExplostionEffect = Resources.Load("_Old/_Effect/Demo/Base_Normal_Exp") as GameObject;
                    // The normal blast effect appears at NormalExplostion, while the smoke still
                    // uses FinalExplostion.
                    GameObject.Instantiate(ExplostionEffect, this.NormalExplostion.position, Quaternion.identity);
                    GameObject ExplostionEffect2 = Resources.Load("_Old/_Effect/Demo/Base_Final_Smoke") as GameObject;
                    GameObject.Instantiate(ExplostionEffect2, this.FinalExplostion.position, Quaternion.identity);
                    AudioManager.GetInstance().PlaySound("_Old/_Audio/rpg/rpg-21_boom");

                    GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
                    if (null != gameWorld)
                    {
                        Player walkera = gameWorld.GetLocalPlayer();

                        if (null != walkera && walkera.InPlayingState() && null != walkera.GetTransform())
                        {
                            // 原本用racewalk之類的碰撞體半徑，要求xz平面距離。但基地並沒有那個碰撞體。
                            // 改用施暴著與基地爆炸點的距離計算
                            Vector3 pos = walkera.GetTransform().position - this.transform.position;
                            if (pos.sqrMagnitude < this.ExplodeRadiusForPlayer * this.ExplodeRadiusForPlayer)
                            {
                                // Unlike the final blast, intermediate blasts apply the full
                                // ExplodeDamageForPlayer with no cap.
                                walkera.OnHit(new DamageProperty(null, ExplodeDamageForPlayer));
                            }
                        }
                    }

                    //敵人死亡程式參考 Player.cs 642行傷害判定方法
                    DamageProperty dmgProp = new DamageProperty(null, ExplodeDamageForEnemy);
                    dmgProp.criticalAttack = true;
                    dmgProp.isLocal = true;
                    dmgProp.wType = GameDef.WeaponType.NoGun;
                    dmgProp.damageType = PlayerDamageType.EXPLOSION;

                    HashSet<Enemy> hitedFilter = new HashSet<Enemy>();
                    // Same enemy damage pass as the final blast, with ExplodeDamageForEnemy dealt
                    // as a critical explosion.
                    Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, this.ExplodeRadiusForEnemy, 1 << PhysicsLayer.ENEMY);
                    foreach (Collider col in hitColliders)
                    {
                        if (col.gameObject.layer == PhysicsLayer.ENEMY)
                        {
                            GameObject enemyGo = GameDef.Enemy.GetRootObjectByCollider(col);
                            if (enemyGo.tag == TagName.ENEMY_ROOT)
                            {
                                Enemy hit = GameApp.GetInstance().GetGameWorld().GetEnemyByID(enemyGo.name);
                                if (hit != null && !hitedFilter.Contains(hit))
                                {
                                    dmgProp.hitpoint = hit.GetTransform().position + Vector3.up * 2f;

                                    hit.HitEnemy(gameWorld.GetLocalPlayer(), dmgProp);
                                    hitedFilter.Add(hit);
                                }
                            }
                        }
                    }
                }
                // Runs after either branch, so every blast advances the base count, runs the
                // mission action and refreshes the mission before this base is shut and its radar
                // point removed.
                this.mMissionBaseDestruction.IncreaseBaseNumber();


                this.mMissionBaseDestruction.TriggerAction();

                MissionManager.GetInstance().SetLastRefreshTime();
                // 代表爆炸的物件，可以關閉了
                MissionManager.SetMissionGameObjectState(this.gameObject, false);
                GameApp.GetInstance().GetGameWorld().RemoveRadarPointByTransform(this.gameObject.transform);
            }
        }
        else
        {
            // Idle: the same half-second stay check the bomb sites use, except that completion
            // arms the countdown instead of acting at once.
            if (this.mCheckTimer.Ready())
            {
                this.mCheckTimer.Do();

                GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
                if (null != gameWorld)
                {
                    Player localPlayer = gameWorld.GetLocalPlayer();
                    if (null != localPlayer && localPlayer.InPlayingState() && null != localPlayer.GetTransform())
                    {
                        if ((localPlayer.GetTransform().position - this.gameObject.transform.position).sqrMagnitude < this.Distance * this.Distance)
                        {
                            if (this.mStay)
                            {
                                // If the interval stays at the 0.5 set in Start and Time is 3, the
                                // eighth in-range check, at a stay of 3.5, is the first to exceed
                                // Time.
                                this.mStayTime += this.mCheckTimer.GetInterval();
                                MissionDetailsHUD.m_Instance.SetProgressBar(this.mStayTime / this.Time);
                            }
                            else
                            {
                                this.mStay = true;
                                MissionDetailsHUD.m_Instance.SetProgressBarActive(true);
                                MissionDetailsHUD.m_Instance.SetProgressBar(0.0f);
                            }
                            if (this.mStayTime > this.Time)
                            {
                                // mStayTime is not reset here; from the next frame the armed
                                // branch takes over, so this check does not run again.
                                this.mReadyToExplode = true;
                                this.mStartExplodeTime = UnityEngine.Time.time;
                                MissionDetailsHUD.m_Instance.SetProgressBarActive(false);
                                if (null != this.BombFlash)
                                {
                                    this.BombFlash.SetActive(true);
                                }
                            }

                            // Skips the reset below so the stay keeps accumulating.
                            return;
                        }
                    }
                    // Reached when the player is missing, not playing or out of range.
                    this.mStay = false;
                    this.mStayTime = 0.0f;
                    MissionDetailsHUD.m_Instance.SetProgressBarActive(false);
                }
            }
        }        
    }

    /// <summary>
    /// Must be called before any blast, since every blast reads and updates this mission.
    /// </summary>
    public void SetMissionBaseDestruction(MissionBaseDestruction missionBaseDestruction)
    {
        this.mMissionBaseDestruction = missionBaseDestruction;
    }
}
