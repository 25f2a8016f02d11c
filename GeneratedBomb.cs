/*
 * Runs the timed effect of a spawned skill object. Start picks a blast radius and fuse length from
 * type and caches the local player and the remote players. Update waits for the fuse, applies the
 * effect for that type, then destroys the object. Every client runs the visual parts, but branches
 * guarded by owner == player let only the thrower's client send hit, buff, stun or spawn requests
 * to the network manager, so each effect is reported once. SetSkill should be called before the
 * fuse ends, since the slow and triple-missile branches send SkillId.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class GeneratedBomb : MonoBehaviour {
	/// <summary>
	/// Public so the spawner or inspector can set it before Start reads it; the default is BOMB.
	/// </summary>
	public ESpawnObjectType type = ESpawnObjectType.BOMB;
	/// <summary>
	/// Set in Start; stays 0 for NUCLEAR, SMALL_MISSLE and TRIPPLE_MISSLE, whose branches never
	/// read it.
	/// </summary>
	private float radius;
	public Timer timer;
	/// <summary>
	/// The thrower; compared by reference with player to decide whether this client sends network
	/// requests.
	/// </summary>
	public Player owner;
	public Player player;
    List<RemotePlayer> playerList;
    private short SkillId;
    /// <summary>
    /// Counts missile requests sent by a TRIPPLE_MISSLE object; on the owner's client the object is
    /// destroyed after the third.
    /// </summary>
    private int missleLaunched = 0;
    Timer nuclearMissleTimer;
    /// <summary>
    /// Number of small missiles the NUCLEAR object has spawned so far, capped at 5 by the check in
    /// Update.
    /// </summary>
    int smallMissleLaunchNum;

	// Use this for initialization
	void Start () {
        // Created for every type but read only when type is NUCLEAR: the first small missile comes
        // after 3, then one per 0.4 timer.
        nuclearMissleTimer = new Timer(3);
		if(type == ESpawnObjectType.BOMB)
			radius = 7f;
		else if(type == ESpawnObjectType.SLOW_BOMB)
			radius = 8f;
		else if(type == ESpawnObjectType.FLASH)
			radius = 20f;
		else if(type == ESpawnObjectType.MISSLE)
			radius = 10f;
		else if(type == ESpawnObjectType.SLOW_AREA)
			radius = 20f;

		// Fuse length per type, 1.0 for BOMB, FLASH and SLOW_BOMB up to 5 for NUCLEAR.
		if(type == ESpawnObjectType.BOMB || type == ESpawnObjectType.FLASH || type == ESpawnObjectType.SLOW_BOMB)
		timer = new Timer(1.0f);
		else if(type == ESpawnObjectType.MISSLE || type == ESpawnObjectType.SLOW_AREA || type == ESpawnObjectType.SMALL_MISSLE)
			timer = new Timer(1.5f);
        else if (type == ESpawnObjectType.NUCLEAR)
            timer = new Timer(5f);
		else if(type == ESpawnObjectType.TRIPPLE_MISSLE)
			timer = new Timer(3.0f);

        // Cached once so Update can compare owner with the local player and loop over remote
        // players on the frame the fuse fires.
        player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        playerList = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();

	}
	
	// Update is called once per frame
	void Update () {
        // NUCLEAR only: rings five small missiles around the local player before the main blast.
        if (nuclearMissleTimer.Ready() && type == ESpawnObjectType.NUCLEAR && smallMissleLaunchNum < 5)
        {
            UnityEngine.Object effect = Resources.Load(EffectName.SMALL_MISSLE);
            // Steps 72 degrees per missile so the five spread over a full turn; the offset (5,0,5)
            // has length about 7.07, so missile 0 lands at (5,0,5) from the player and missile 1
            // at that point turned 72 degrees about the y axis.
            Quaternion q = Quaternion.Euler(0, 72 * smallMissleLaunchNum, 0);
            Vector3 vec = q * new Vector3(5f, 0, 5f);
            // Placed relative to the local player's position, not the bomb's.
            GameObject tempMissle = Instantiate(effect, player.GetPosition() + vec, Quaternion.identity) as GameObject;
            smallMissleLaunchNum++;
            // Replacing the timer sets the gap to the next missile; if both timers count the same
            // units from Start, the fifth comes at 3 + 4 × 0.4 = 4.6, before the NUCLEAR fuse of
            // 5.
            nuclearMissleTimer = new Timer(0.4f);
        }
        
        // The branch for the type runs once the fuse is ready; the check at the end then destroys
        // the object or, for the triple missile owner, rearms it.
        if(timer.Ready()){
			// The flash blinds the local player only if someone on an opposing team threw it
			// outside coop mode, and only when the local player is in range with a clear ray to
			// the bomb.
			if(type == ESpawnObjectType.FLASH && owner != player && !owner.IsSameTeam(player) && !GameApp.GetInstance().GetGameMode().IsCoopMode()) {
                if(player.InPlayingState() && Vector3.Distance(transform.position, player.GetPosition()) < radius && player.UnitCanBeHitByRay(transform.position, radius)) {
	                // The angle between where the player faces and the direction to the bomb sets
	                // the strength: under 45 degrees gives 1, under 135 gives 0.75, and anything
	                // else, such as a bomb straight behind at 180 degrees, gives 0.5.
	                float forward = Vector3.Angle(player.GetTransform().forward, transform.position - player.GetPosition());
	                if(forward < 45)
	                    Camera.main.gameObject.GetComponentInChildren<ScreenFlashScript>().Flash(1f);
	                else if(forward < 135)
	                    Camera.main.gameObject.GetComponentInChildren<ScreenFlashScript>().Flash(0.75f);
	                else
	                    Camera.main.gameObject.GetComponentInChildren<ScreenFlashScript>().Flash(0.5f);
	            } 
	        }else if(type == ESpawnObjectType.FLASH && owner == player) {
	        	Hashtable hashtable = GameApp.GetInstance().GetGameWorld().GetEnemies();
    			Enemy enemy;
    			foreach(Enemy enemyInHash in hashtable.Values) 
    			{
    				enemy = enemyInHash;
					Vector3 vec = player.GetPosition() - enemy.GetPosition();
					// Height is dropped so the 20-unit range is measured on the ground plane.
					vec.y = 0;
    			    // Skips tanks, bosses, enemies not in play and enemies already stunned or in
    			    // the black hole state.
    			    if( enemy != null && enemy.EnemyType != EnemyType.TANK && !enemy.IsBoss() && vec.magnitude <= 20 && enemy.InPlayingState() && enemy.GetState() != Enemy.STUN_STATE && enemy.GetState() != Enemy.BLACK_HOLE_STATE) {
    					enemy.SetState(Enemy.STUN_STATE, true);
    			        // The stun is sent to the network only in multiplayer coop, so other
    			        // clients see it.
    			        if(GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
    			        {
    			            EnemyStateRequest request = new EnemyStateRequest(enemy.EnemyID, enemy.GetID(EEnemyStateID.STUN), enemy.GetPosition());
    			            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
    			        }
    			    }
    			}
	        }
            else if(type == ESpawnObjectType.BOMB && owner == player) {
                // Damages each remote player in play on an opposing team, inside the radius and
                // reachable by a ray; each hit goes out as its own request.
                foreach (RemotePlayer remote in playerList)
                {
                    if (remote != null && remote.InPlayingState() && !remote.IsSameTeam(player) && Vector3.Distance(transform.position, remote.GetPosition()) < radius && remote.UnitCanBeHitByRay(transform.position, radius))
			        {
						DamageProperty damage = new DamageProperty(player);
						damage.mAttackerType = AttackerType.PLAYER_SPECIAL_SKILL;
						damage.weaponid = 17;
						// No request is sent for a target that a shield covers against this
						// damage.
						if(!remote.IsInAnyShields(damage))
						{
                            PlayerHitPlayerRequest request = new PlayerHitPlayerRequest(damage, remote.GetChannelID(), (byte)0);
                            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                        }
			        }
            	}
            }
            else if (type == ESpawnObjectType.SLOW_BOMB && owner == player) {
                // Collects channel IDs of remote opponents in range and reachable by a ray; one
                // buff request is sent with SkillId even when the list is empty.
                List<int> enemyIds = new List<int>();
                foreach (RemotePlayer remote in playerList)
                {
                    if (remote != null && remote.InPlayingState() && !remote.IsSameTeam(player) && Vector3.Distance(transform.position, remote.GetPosition()) < radius && remote.UnitCanBeHitByRay(transform.position, radius))
			        {
			            enemyIds.Add(remote.GetChannelID());
			        }
            	}
            	
            	PlayerBuffRequest request = new PlayerBuffRequest(enemyIds, SkillId);
            	GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
            else if (type == ESpawnObjectType.MISSLE)
            {
                // Unlike BOMB, the missile checks distance without the ray test; only the owner's
                // client sends the hits.
                if (owner == player)
                {
                    foreach (RemotePlayer remote in playerList)
                    {
                        if (remote != null && remote.InPlayingState() && !remote.IsSameTeam(player) && Vector3.Distance(transform.position, remote.GetPosition()) < radius)
                        {
							DamageProperty damage = new DamageProperty(player);
							damage.mAttackerType = AttackerType.PLAYER_SPECIAL_SKILL;
							damage.weaponid = (byte)13;
							damage.isActiveSkill = true;
							if(!remote.IsInAnyShields(damage))
							{
                                PlayerHitPlayerRequest request = new PlayerHitPlayerRequest(damage, remote.GetChannelID(), (byte)0);
                                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                            }
                        }
                    }
                }
                // The explosion effect is spawned on every client, owner or not.
                UnityEngine.Object effect = Resources.Load(EffectName.SKILL_MISSLE_BOOM);
                GameObject slowMisslePrefab = Instantiate(effect, transform.position, Quaternion.identity) as GameObject;
            }
            else if (type == ESpawnObjectType.SMALL_MISSLE)
            {
                UnityEngine.Object effect = Resources.Load(EffectName.SMALL_MISSLE_BOOM);
                GameObject slowMisslePrefab = Instantiate(effect, transform.position, Quaternion.identity) as GameObject;
            }
            else if (type == ESpawnObjectType.SLOW_AREA)
            {
                UnityEngine.Object effect = Resources.Load(EffectName.SKILL_SLOW_MISSLE_BOOM);
                GameObject slowMisslePrefab = Instantiate(effect, transform.position, Quaternion.identity) as GameObject;
                // The slow area takes over from here: the bomb's owner, SkillId and radius are
                // handed to it before Init, and this object is destroyed below on the same frame.
                slowMisslePrefab.GetComponent<SlowAreaScript>().owner = owner;
                slowMisslePrefab.GetComponent<SlowAreaScript>().SkillId = SkillId;
                slowMisslePrefab.GetComponent<SlowAreaScript>().radius = radius;
                slowMisslePrefab.GetComponent<SlowAreaScript>().Init();
            }
            else if (type == ESpawnObjectType.NUCLEAR)
            {
                if (owner == player)
                {
                    foreach (RemotePlayer remote in playerList)
                    {
                        // Hits every remote player in play, with no team or range check.
                        if (remote != null && remote.InPlayingState())
                        {
                            PlayerHitPlayerRequest request = new PlayerHitPlayerRequest(remote.GetChannelID(), AttackerType.PLAYER_SPECIAL_SKILL, 16, 0, 0);
                            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                        }
                    }
                    //Don't forget to hurt myself
                    PlayerHitPlayerRequest request1 = new PlayerHitPlayerRequest(player.GetChannelID(), AttackerType.PLAYER_SPECIAL_SKILL, 16, 0, 0);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request1);

                    PlayerPutNuclearRequest request2 = new PlayerPutNuclearRequest();
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request2);
                }
                // Every client shows the full flash when the nuclear blast goes off.
                Camera.main.gameObject.GetComponentInChildren<ScreenFlashScript>().Flash(1f);
            }
			else if (type == ESpawnObjectType.TRIPPLE_MISSLE && owner == player)
			{
                // Each ready fuse asks the network to spawn one MISSLE here with SkillId, then
                // rearms with a 6.0 timer, so launches come after 3.0 and then after each 6.0.
                SpawnObjectRequest request = new SpawnObjectRequest((byte)ESpawnObjectType.MISSLE, transform.position, SkillId);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
				timer = new Timer(6.0f);
				missleLaunched ++;
			}
            // Other types end after one firing; a TRIPPLE_MISSLE ends at once on clients that
            // don't own it, and on the owner's client once missleLaunched reaches 3.
            if (type != ESpawnObjectType.TRIPPLE_MISSLE || (type == ESpawnObjectType.TRIPPLE_MISSLE && (owner != player || missleLaunched == 3)))
                Destroy(gameObject);
        }
    
    }
	
	/// <summary>
	/// Stores the skill ID sent by the slow bomb, slow area and triple missile branches; it stays 0
	/// if never called.
	/// </summary>
	public void SetSkill(short skillID)
	{
		SkillId = skillID;
	}
}
