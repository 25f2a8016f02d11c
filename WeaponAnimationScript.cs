/*
 * Cycles one animation clip open and shut. Start plays it forward once and begins a random wait
 * between minRandomTime and maxRandomTime. When the timer is ready, Update plays the clip backward
 * and waits closeTime, then forward again, alternating indefinitely. isCurrentStatusOpen records
 * which direction ran last.
 */
using UnityEngine;

public class WeaponAnimationScript : MonoBehaviour {
	public float minRandomTime = 3.0F;
	public float maxRandomTime = 5.0F;
	public float closeTime = 1.0F;
	public string animationName = "open";

	private bool isCurrentStatusOpen;
	private Timer animationTimer;

	void Start () {
		// A missing clip leaves animationTimer null, so Update never acts and the cycle never
		// starts.
		if( animation[animationName] != null){
			animation[animationName].wrapMode = WrapMode.ClampForever;
			animation[animationName].speed = 1.0F;
			animation[animationName].normalizedTime = 0.0F;
			animation.Play(animationName);
			isCurrentStatusOpen = true;
			animationTimer = new Timer (Random.Range (minRandomTime, maxRandomTime));
		}
	}
	
	void Update () {
		if( animation != null && animationTimer != null && animationTimer.Ready()){
			if(isCurrentStatusOpen){
				animation[animationName].wrapMode = WrapMode.ClampForever;
				// Speed -1 from normalized time 1 plays the same clip backward, and ClampForever
				// holds the end pose.
				animation[animationName].speed = -1.0F;
				animation[animationName].normalizedTime = 1.0F;
				animation.Play(animationName);
				isCurrentStatusOpen = false;
				animationTimer = new Timer (closeTime);
			}else{
				animation[animationName].wrapMode = WrapMode.ClampForever;
				animation[animationName].speed = 1.0F;
				animation[animationName].normalizedTime = 0.0F;
				animation.Play(animationName);
				isCurrentStatusOpen = true;
				animationTimer = new Timer (Random.Range (minRandomTime, maxRandomTime));
			}	
		}
	}
}
