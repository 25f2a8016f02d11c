/*
 * Each frame, checks the legacy Animation component and cross-fades to the run clip once the hurt
 * clip has played its full length, and to idle once the attack clip has.
 */
using UnityEngine;

public class EnemyAnimationScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (animation.IsPlaying(AnimationScript.Hurt) && 
			animation[AnimationScript.Hurt].time >= animation[AnimationScript.Hurt].clip.length)
		{
			animation.CrossFade(AnimationScript.Run);
		}
		
		if (animation.IsPlaying(AnimationScript.Attack) && 
			animation[AnimationScript.Attack].time >= animation[AnimationScript.Attack].clip.length)
		{
			animation.CrossFade(AnimationScript.Idle);
		}
	}
}
