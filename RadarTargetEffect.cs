/*
 * Shows an icon at the screen edge that points toward a world position, then flies it onto the
 * minimap sprite registered under its key and destroys it. While the local player faces 40 degrees
 * or more away from the target, the icon is pinned to the left or right edge and the one-second
 * timer keeps restarting. Once the player faces within 40 degrees, the icon tracks the target's
 * clamped screen spot and moves to the radar after a second.
 */
using UnityEngine;

public class RadarTargetEffect : MonoBehaviour
{
	public Camera TargetCamera;
	public UISprite Icon;
	
	protected Vector3 mTargetPositionInScene;
	protected Transform mTargetTransformOnRadar;
	
	private bool mIsMoving;
	private float mStartTime;
	private float mStartMoveTime = 1.0f;
	
	protected string mKey = string.Empty;
	
	public void Init(string key, Vector3 position)
	{
		mIsMoving = false;
		
		mKey = key;
		mTargetPositionInScene = position;

		mStartTime = Time.time;
		
		Update();
	}
	
	void Update()
	{
		if(!mIsMoving)
		{
			Vector3 pos = Camera.main.WorldToViewportPoint(mTargetPositionInScene);
			pos.x = Mathf.Clamp(pos.x, 0.0f, 1.0f);
			pos.y = Mathf.Clamp(pos.y, 0.0f, 1.0f);
			// A fixed depth of 2 puts the icon two units in front of TargetCamera, whatever the
			// target's real distance.
			pos.z = 2.0f;				
		
			if(IsTimeToMove() == false)
			{
				mStartTime = Time.time;
				
				if(RelativeAngle() <= 70.0f)
				{
					if(pos.x >= 0.5f)
						pos.x = 1.0f;
					else
						pos.x = 0.0f;							
						
					transform.position = TargetCamera.ViewportToWorldPoint(pos);						
				}
				else if(RelativeAngle() > 70.0f && RelativeAngle() <= 91.75f)
				{
					if(pos.x >= 0.5f)
						pos.x = 1.0f;
					else
						pos.x = 0.0f;	
						
					pos.y = 0.5f;
					
					transform.position = TargetCamera.ViewportToWorldPoint(pos);						
				}
				else
				{
					if(pos.x >= 0.5f)
						pos.x = 0.0f;
					else
						pos.x = 1.0f;
						
					pos.y = 0.5f;
					
					transform.position = TargetCamera.ViewportToWorldPoint(pos);					
				}
			}
			else
			{
				transform.position = TargetCamera.ViewportToWorldPoint(pos);	
			}
						
			if(Time.time - mStartTime >= mStartMoveTime) // <<<<<<<<<<<<<<< 1.0초 뒤에 MoveToRadar();
			{
				MoveToRadar();
			}
		}
	}

	public void MoveToRadar()
	{
		mIsMoving = true;
		
		mTargetTransformOnRadar = UIRadar.mInstance.m_UIMiniMap.GetSpriteWorldPosition(mKey);
		
		TweenTransform tw = TweenTransform.Begin(gameObject, 1.0f , mTargetTransformOnRadar);
		tw.ignoreTimeScale = false;
		// SelfDestroy is called by name when the one-second tween ends.
		tw.onFinished.Add(new EventDelegate(this, "SelfDestroy"));
	}
	
	private bool IsTimeToMove()
	{
		float angle = RelativeAngle();
		return angle < 40.0f;
	}
	
	private float RelativeAngle()
	{
		Transform targetTransform = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetTransform();
		
		Vector3 forward = targetTransform.forward;
		Vector3 toOther = this.mTargetPositionInScene - targetTransform.position;
		
		float angle = Vector3.Angle(forward, toOther); // 사이각 구하기
		
		return angle;
	}

	public void SelfDestroy()
	{
		Destroy(gameObject);
	}	
}
