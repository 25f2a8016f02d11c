/*
 * Pulls a spawned effect to a point two units below the local player once StartAdsorbDelay has
 * passed, and destroys the effect when it gets within 0.1 units.
 */
using UnityEngine;

public class SwVoidEffectScript : MonoBehaviour
{
	public float StartAdsorbDelay = 1.5f;
	public float Accelerate = 0.5f;
	
	private float mStartTime;
	private Player mPlayer;
	
	// Use this for initialization
	void Start ()
	{
		mStartTime = Time.time;
		mPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The player may not exist at Start, so the lookup is retried each frame.
		if (mPlayer == null)
		{
			mPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		}
		else
		{
			if (Time.time - mStartTime >= StartAdsorbDelay)
			{
				// adsorb the effect to player
				Vector3 targetPos = mPlayer.GetPosition() - Vector3.up * 2;
				Vector3 direction = targetPos - transform.position;
				
				
				// Each frame closes a fraction of the gap that grows with the square of the time
				// since the delay. With Accelerate 0.5, one second in, each frame closes 25%.
				transform.position += direction * 0.5f * Accelerate * Mathf.Pow(Time.time - mStartTime - StartAdsorbDelay, 2.0f);
				
				if (Vector3.Distance(transform.position, targetPos) < 0.1f)
				{
					Destroy(gameObject);
				}
			}
		}
	}
}
