/*
 * Deals repeated area damage to hostile units near the player. Every half second CheckNewEnemy
 * scans the enemies, plus opposing remote players in VS mode, and gives each one inside the
 * squared range its own one-second timer in timerDictionary. Loop walks that dictionary on each
 * call. Whenever a unit's timer is ready and the unit is still in range, MakeDamage hits it once:
 * in multiplayer this goes out as a network request, and offline it calls OnHit directly. Units
 * stay tracked while out of range and are dropped only when they stop playing or lose their
 * transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerSkillRangeFire : PlayerSpecialSkill
{
    public Player player;
    /// <summary>
    /// Compared against squared distances, so it holds the range squared: a range of 5 is stored as
    /// 25.
    /// </summary>
    public float rangeSqr;
    /// <summary>
    /// Applied once per timeInterval, so with the one-second interval it works as damage per
    /// second. It is cast to int when used, so 12.7 deals 12.
    /// </summary>
    public float damagePerSecond;
    private float timeInterval = 1f;
    private Timer checkNewEnemyTimer = new Timer(0.5f);
    /// <summary>
    /// One repeating timer per tracked unit, so each unit is hit on its own schedule, counted from
    /// when it was first found in range.
    /// </summary>
    private Dictionary<GameUnit, Timer> timerDictionary = new Dictionary<GameUnit, Timer>();
    
    private void MakeDamage(GameUnit gameUnit)
    {
        // In multiplayer, damage is requested from the server rather than applied locally. Remote
        // players are only ever added to the dictionary in VS mode.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            if (gameUnit.GameUnitType == EGameUnitType.ENEMY) //打怪物
            {
                Enemy enemy = gameUnit as Enemy;

                EnemyOnHitRequest request = new EnemyOnHitRequest(enemy.EnemyID, (int)damagePerSecond, 0, false, 0);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
            else if (gameUnit.GameUnitType == EGameUnitType.REMOTE_PLAYER
                && ((Player)gameUnit).InPlayingState())
            {
                // Remote players get a zero-damage property marked as special-skill damage, and
                // both the shield check and the hit request use it.
                DamageProperty damageProperty = new DamageProperty(player, 0);
                damageProperty.mAttackerType = AttackerType.PLAYER_SPECIAL_SKILL;
                damageProperty.weaponid = 4;

                if (!((Player)gameUnit).IsInAnyShields(damageProperty))
                {
                    player.HitTargetShowCrossHit(false);
                    PlayerHitPlayerRequest request = new PlayerHitPlayerRequest(damageProperty, ((Player)gameUnit).GetChannelID(), 0);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
            }
        }
        else
        {
            // Offline, damage is applied straight to the unit.
            gameUnit.OnHit(new DamageProperty(player, (int)damagePerSecond));
        }
    }

    public override void Loop()
    {
        if (checkNewEnemyTimer.Ready())
        {
            checkNewEnemyTimer.Do();
            CheckNewEnemy();
        }

        foreach (var pair in timerDictionary)
        {
            if (pair.Key != null && pair.Key.InPlayingState())
            {
                if (pair.Value.Ready())
                {
                    if (player.GetTransform() != null && pair.Key.GetTransform() != null)
                    {
                        // Worked: a player at (0,0,0) and an enemy at (3,0,4) give sqrDistance 25,
                        // which is not below a rangeSqr of 25, so no damage is dealt but the timer
                        // still restarts.
                        float sqrDistance = (player.GetTransform().position - pair.Key.GetTransform().position).sqrMagnitude;
                        if (sqrDistance < rangeSqr)
                        {
                            MakeDamage(pair.Key);
                        }
                        
                        // The timer restarts even when the unit is out of range, so a unit coming
                        // back into range waits for its next tick.
                        pair.Value.Do();
                    }
                    else
                    {
                        // Removing an entry while foreach runs invalidates the enumerator, so the
                        // loop stops after one removal. Any other stale entries are removed on
                        // later calls, one per call.
                        timerDictionary.Remove(pair.Key);
                        break;
                    }
                }
            }
            else
            {
                timerDictionary.Remove(pair.Key);
                break;
            }
        }
    }

    private void CheckNewEnemy()
    {
        Hashtable enemyList = GameApp.GetInstance().GetGameWorld().GetEnemies();
        foreach (Enemy enemy in enemyList.Values)
        {
            // Units already tracked are skipped so each keeps a single timer, and only units
            // inside range at scan time are added.
            if (!timerDictionary.ContainsKey(enemy) 
                && player.GetTransform() != null && enemy.GetTransform() != null)
            {
                Vector3 offset = player.GetTransform().position - enemy.GetTransform().position;
                float sqrDistance = offset.sqrMagnitude;
                if (sqrDistance < rangeSqr)
                {
                    Timer timer = new Timer();
                    timer.SetTimer(timeInterval, true);
                    timerDictionary.Add(enemy, timer);
                }
            }
        }

        if (GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            foreach (RemotePlayer remotePlayer in GameApp.GetInstance().GetGameWorld().GetRemotePlayers())
            {
                if (!remotePlayer.IsSameTeam(player) 
                    && !timerDictionary.ContainsKey(remotePlayer)
                    && remotePlayer != null && remotePlayer.InPlayingState() 
                    && player.GetTransform() != null && remotePlayer.GetTransform() != null)
                {
                    float sqrDistance = (player.GetTransform().position - remotePlayer.GetTransform().position).sqrMagnitude;
                    if (sqrDistance < rangeSqr)
                    {
                        Timer timer = new Timer();
                        timer.SetTimer(timeInterval, true);
                        timerDictionary.Add(remotePlayer, timer);
                    }
                }
            }
        }
    }
    
}
