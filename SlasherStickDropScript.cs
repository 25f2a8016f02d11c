/*
 * A spinning stick that bounces off the floor and hits the local player once with damage and
 * knock-back. When it reaches a wall it stops and becomes a solid obstacle. Once stopped, both
 * movement and all trigger handling end.
 */
using UnityEngine;

public class SlasherStickDropScript : BaseLaserScript {

	private const float OFFSET = -2;
	
	public NavMeshObstacle Obstacle;
	public float KnockSpeed;
	public Vector3 MoveSpeed;
	public float RotateSpeed;
	
	private bool mIsStop;
	private bool mHitPlayer;
	
	// Use this for initialization
	void Start () {
		mIsStop = false;
		mHitPlayer = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!mIsStop){
			
			transform.Translate(MoveSpeed * Time.deltaTime, Space.World);
			transform.Rotate(Vector3.right, RotateSpeed*Time.deltaTime);
			
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(!mIsStop){
		
		if(other.gameObject.layer==PhysicsLayer.WALL_AGAINST_BULLET){
			// Switching to the wall layer, a solid collider and an enabled nav obstacle lets the
			// stick block movement and pathing like a wall.
			mIsStop = true;
			gameObject.layer = PhysicsLayer.WALL_AGAINST_BULLET;
			collider.isTrigger = false;
			Obstacle.enabled = true;
			AudioManager.GetInstance().StopSound(AudioName.SLASHER_WEAPON_SPIN,gameObject);
			AudioManager.GetInstance().PlaySoundAt(AudioName.SLASHER_WEAPON_HIT,transform.position);
		} else if(other.gameObject.layer==PhysicsLayer.FLOOR){
			// Flips only the vertical speed, so the stick bounces and keeps its horizontal travel.
			MoveSpeed = new Vector3(MoveSpeed.x, -MoveSpeed.y, MoveSpeed.z);
		} else if(other.gameObject.layer == PhysicsLayer.PLAYER && !mHitPlayer){
			// This flag limits the stick to one player hit in its lifetime.
			mHitPlayer = true;
			Player player=GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
			if(player != null){
				player.OnHit(new DamageProperty(Attacker,Damage,PlayerDamageType));
				
				Vector3 flatFacing, flatTravel;
				flatFacing = new Vector3(player.GetTransform().forward.x, 0, player.GetTransform().forward.z);
				flatTravel = new Vector3(MoveSpeed.x, 0, MoveSpeed.z);
				// Vector3.Angle returns 0 to 180 degrees between the player's flat facing and the
				// stick's flat travel.
				float angle = Vector3.Angle(flatFacing,flatTravel);
				
				float knockSpeed = KnockSpeed;
				// Above 90 degrees the stick is coming toward the player's front, so the knock
				// speed is negated. For example, a head-on hit gives 180 degrees and a negative
				// speed.
				if(Mathf.Abs(angle)>90) knockSpeed = - knockSpeed;
				
				player.OnKnocked(knockSpeed);
				// In multiplayer, the same knock speed is also sent to the network so other
				// clients see it.
				if(GameApp.GetInstance().GetGameMode().IsMultiPlayer()){
						
						PlayerOnKnockedRequest updatestateReq =
								new PlayerOnKnockedRequest(knockSpeed,player.GetChannelID());
						GameApp.GetInstance().GetNetworkManager().SendRequest(updatestateReq);	
				}
			}
		}
		
		}
	}
}
