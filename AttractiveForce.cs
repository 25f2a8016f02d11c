/*
 * Pulls the enemies and the opposing local player within radius toward the object it sits on,
 * at enemySpeed and playerSpeed, each time Attract is called while it is enabled.
 */
using UnityEngine;

public class AttractiveForce : MonoBehaviour {

	public float radius;
	public float enemySpeed;
	public float playerSpeed;
	public Player owner;

	public void Attract(){
		if(!enabled){
			return;
		}
		GameWorld world=GameApp.GetInstance().GetGameWorld();
		if(world==null){
			return;
		}
		foreach(Enemy enemy in world.GetEnemies().Values){
			if(enemy.InPlayingState()){
				Pull(enemy.GetTransform(),enemySpeed);
			}
		}
		Player player=world.GetLocalPlayer();
		if(player!=null&&player!=owner&&owner!=null&&!owner.IsSameTeam(player)&&player.InPlayingState()){
			Pull(player.GetTransform(),playerSpeed);
		}
	}

	private void Pull(Transform target,float speed){
		Vector3 dir=transform.position-target.position;
		dir.y=0;
		float distance=dir.magnitude;
		if(distance>radius||distance<0.01f){
			return;
		}
		target.position+=dir.normalized*Mathf.Min(speed*Time.deltaTime,distance);
	}
}
