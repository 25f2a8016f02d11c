/*
 * Drives a falling bomb. Reset records the start time and finds a landing height below the bomb.
 * Update drops the bomb at a fixed speed until it reaches that height. A timeout in Update, or a
 * touch from a player, robot or void shield, calls Explode. Explode hides the object, spawns a
 * pooled effect and sound, damages local players and robots in playing state within the blast
 * radius, and knocks back the local player, sending the knock over the network in multiplayer.
 * Reset must run before Update, since the timeout is measured from mStartTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CrimsonQueenBomb : BaseLaserScript
{
    [NonSerialized] public Vector3 EndPosition;

    private bool mIsMoving;
    private float mStartTime;

    /// <summary>
    /// Scratch list shared by every bomb; Explode clears it first, so it only holds the targets of
    /// the current explosion.
    /// </summary>
    private static List<GameUnit> mTempList = new List<GameUnit>();

    public void Reset()
    {
        mIsMoving = true;
        mStartTime = Time.time;
        
        Ray checkFloorRay = new Ray(transform.position, Vector3.down);
        RaycastHit hit;
        // Casts straight down against the floor layer only, reaching twice the move-up height.
        if (Physics.Raycast(checkFloorRay, out hit, CrimsonQueenParameter.EXPLOSION_SPAWN_MOVE_UP_HEIGHT * 2f, (1 << PhysicsLayer.FLOOR)))
        {
            EndPosition = hit.point;
        }
        else
        {
            // With no floor hit, the bomb lands one move-up height below where it started.
            EndPosition = transform.position - new Vector3(0, CrimsonQueenParameter.EXPLOSION_SPAWN_MOVE_UP_HEIGHT);
            Debug.LogError("No floor for CrimsonQueenBomb");
        }
    }

    public void Update()
    {
        if (mIsMoving)
        {
            transform.Translate(0, -CrimsonQueenParameter.EXPLOSION_SPAWN_BOMB_SPEED * Time.deltaTime, 0);
            // Once past the landing height, the bomb is snapped onto it so it never rests below
            // that height.
            if (transform.position.y < EndPosition.y)
            {
                Vector3 pos = transform.position;
                pos.y = EndPosition.y;
                transform.position = pos;
                mIsMoving = false;
                AudioManager.GetInstance().PlaySoundAt(AudioName.CRIMSONQUEEN_BOMB_LAND, transform.position);
            }
        }

        // The timeout is counted from Reset, not from landing.
        if (Time.time - mStartTime > CrimsonQueenParameter.EXPLOSION_SPAWN_BOMB_DURATION)
        {
            Explode();
            DestructibleObjectScript script = gameObject.GetComponent<DestructibleObjectScript>();
            script.Destroy();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        int layer = other.gameObject.layer;
        if (layer == PhysicsLayer.PLAYER || layer == PhysicsLayer.REMOTE_PLAYER ||
            layer == PhysicsLayer.ROBOT || layer == PhysicsLayer.VOID_SHIELD)
        {
            Explode();
        }
    }

    public void Explode()
    {
        gameObject.SetActive(false);
        GameObject preFab = Pool.sGetInstance().Allocate("SW2_Effect/B5_explode", transform.position);
        AutoDestroyScript destroyScript = GameWorld.GetComponent<AutoDestroyScript>(preFab);
        destroyScript.type = AutoDestroyType.UNABLE;
        destroyScript.life = 4;
        AudioManager.GetInstance().PlaySoundAt("_Old/_Audio/rpg/rpg-21_boom", transform.position);

        mTempList.Clear();
        Player p = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        if (p != null && p.InPlayingState())
        {
            mTempList.Add(p);
        }
        foreach (Robot r in GameApp.GetInstance().GetGameWorld().GetRobotList())
        {
            if (r.InPlayingState())
            {
                mTempList.Add(r);
            }
        }

		foreach(GameUnit player in mTempList){
			Vector3 toPlayerVec = player.GetPosition() - transform.position;
            // Squared distances avoid a square root; with radius 3, a target counts when its
            // squared distance is under 9.
            if (toPlayerVec.sqrMagnitude < CrimsonQueenParameter.EXPLOSION_SPAWN_BOMB_RADIUS * CrimsonQueenParameter.EXPLOSION_SPAWN_BOMB_RADIUS)
            {
                player.OnHit(new DamageProperty(Attacker, Damage, PlayerDamageType));
                if (player.GameUnitType == EGameUnitType.LOCAL_PLAYER && KnockSpeed > 0)
                {
                    Vector3 fakeForward = p.GetTransform().forward;
                    fakeForward = new Vector3(fakeForward.x, 0, p.GetTransform().forward.z);
                    Vector3 dir = p.GetPosition() - transform.position;
                    float ret = Vector3.Angle(fakeForward, dir);
                    float knockSpeed = KnockSpeed;
                    // dir points from the bomb to the player, so an angle above 90 degrees means
                    // the player faces the bomb and the knock speed is negated.
                    if (Mathf.Abs(ret) > 90)
                    {
                        knockSpeed = -knockSpeed;
                    }
                    p.OnKnocked(knockSpeed);
                    if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                    {
                        PlayerOnKnockedRequest request = new PlayerOnKnockedRequest (knockSpeed,p.GetChannelID ());
						GameApp.GetInstance().GetNetworkManager().SendRequest(request );
                    }
                }
			}
		}
    }
}
