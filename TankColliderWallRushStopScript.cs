/*
 * When the trigger is entered, the master or single-player client finds the tank named by its
 * parent and ends its wall rush if it is dashing.
 */
using UnityEngine;

public class TankColliderWallRushStopScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter() {
		if(Lobby.GetInstance().IsMasterPlayer || GameApp.GetInstance().GetGameMode().IsSingle()) {
			// The parent object's name is used as the enemy ID for lookup.
			string tankID =  transform.parent.name;
			Tank tank =GameApp.GetInstance().GetGameWorld().GetEnemyByID(tankID) as Tank;
			
			// A missing tank, or a tank that is not dashing, is ignored.
			if(tank != null && tank.GetState() == Tank.TANK_DASH_STATE){
				tank.RushCollidesWall();
			}
		}
	}
}
