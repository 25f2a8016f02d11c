/*
 * Keeps a marker on screen at the spot of a world point two units above a given position, drawn
 * through TargetCamera. The marker bobs and shrinks once the local player is more than 8 units
 * away.
 */
using UnityEngine;

public class IndicationEffect : MonoBehaviour
{
	public Camera TargetCamera;
	public string mKey = string.Empty;
	
	protected Vector3 mTargetPositionInScene;
	
	private float startTime;
	
	public void Init(string key, Vector3 position)
	{
		mKey = key;
		
		mTargetPositionInScene = position + new Vector3(0.0f, 2.0f, 0.0f);

		startTime = Time.time;
		
		// Update is called at once so the marker is placed before its first frame.
		Update();
	}
	
	void Update()
	{
		float distance = Vector3.Distance(GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetPosition(), mTargetPositionInScene);
		
		Vector3 pos = Camera.main.WorldToViewportPoint(mTargetPositionInScene);
		pos.x = Mathf.Clamp(pos.x, 0.0f, 1.0f);
		pos.y = Mathf.Clamp(pos.y, 0.0f, 1.0f);
		pos.z = Mathf.Clamp(pos.z, 0.0f, 1.0f);
	
		transform.position = TargetCamera.ViewportToWorldPoint(pos);	
		
		transform.Translate(0.0f, (Mathf.Sin((Time.time - startTime) * 3.0f)) / 50.0f, 0.0f, transform);
		
		// The scale is 8 divided by the distance, so at 16 units the marker is at half size.
		if(distance > 8.0f)
			transform.localScale = Vector3.one/distance * 8.0f;
		else
			transform.localScale = Vector3.one;
	}
	
	public void SelfDestroy()
	{
		Destroy(gameObject);
	}	
}
