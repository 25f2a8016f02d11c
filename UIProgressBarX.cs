/*
 * After each enable, drains the sprite's fill from full to empty over the set seconds, then sends
 * the named message to the target object once.
 */
using UnityEngine;

public class UIProgressBarX : MonoBehaviour 
{
	
	public    UISprite    upper;
	public    float       time = 15.0f;
	public GameObject 	call; 
	public string 		fuctionName;
	
	private float    startTime;
	private bool     bOverTime;
	
	void OnEnable()
	{
		startTime = Time.time;
		bOverTime = false;
	}
	
	void Update()
	{
		if ( !bOverTime )
		{
			// This is the fraction of time left: with time 15 and 6 seconds elapsed it is 0.6, and
			// it goes negative once time is past.
			float step = (time - (Time.time - startTime ) ) / time;
			upper.fillAmount = ( step >= 0.0f )? step : 0.0f;
			
			if ( upper.fillAmount == 0.0f )
			{
				if( call != null ) call.SendMessage( fuctionName , SendMessageOptions.DontRequireReceiver );
				bOverTime = true;
			}
		}
	}
}
