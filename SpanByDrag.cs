/*
 * Tilts a menu camera, or a target transform, around a base rotation using drag input or the
 * gyroscope. When the intermission page changes, Update takes that page's camera rotation as the
 * new base, snaps to it, and holds off tilting for a short wait. After the wait, an offset mRot
 * eases each frame toward the drag delta (non-iPhone) or the weighted gyro rate (iPhone). The
 * offset is clamped and applied as pitch and yaw on top of the base. With the gravity setting read
 * in Start turned off, neither input is taken and the offset only eases back to zero.
 */
using UnityEngine;

public class SpanByDrag : MonoBehaviour
{
	private Transform mTrans;
	private Quaternion mStart;
	private Vector2 mRot = Vector2.zero;
	public Vector2 degrees = new Vector2(2f, 1f);
	public float rangeX = 1f;
	public float rangeY = 1f;
	private Vector2 mDelta = Vector2.zero;
	
	// 陀螺儀控制的參數
	public float GyroScope_RangeX = 5f;
	public float GyroScope_RangeY = 5f;
	public float StaticTolerenceX = 0.3f;
	public float StaticTolerenceY = 0.3f;
	
	/// <summary>
	/// Set by OnPress; while false, Update clears the drag delta.
	/// </summary>
	private bool mIsDragging;
	
	// 是否啟重力
	private bool mEnableGravity = true;
	
	// 上個頁面
	private InterMissionPageType mLastPage;
	
	// 換頁時間
	private float mChangePageTime;
	
	// 等待幾秒後才開啟旋轉功能
	private float mWaitForChangePageTime = 0.7f;
	
	// 這個會執行到讓物件的順向量為物件的 z 方向
	public Transform target;

	// Use this for initialization
	void Start()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
		mIsDragging = false;
		
		// 最後頁面亂設定一個
		mLastPage = InterMissionPageType.Shop;
		
		// 取得是否啟重力
		mEnableGravity = GameApp.GetInstance().GetUserState().GetGravity();
	}

	// 拖拉
	void OnDrag(Vector2 delta)
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer && mEnableGravity) {
			mDelta = delta;
			// Lerp with the frame time moves mRot only part of the way each call; at 60 fps about
			// one sixtieth of the gap.
			mRot = Vector2.Lerp(mRot, new Vector2(delta.x, delta.y), RealTime.deltaTime);
			mRot.x = Mathf.Clamp(mRot.x, -rangeX, rangeX);
			mRot.y = Mathf.Clamp(mRot.y, -rangeY, rangeY);
		}
	}

	// 按壓
	void OnPress(bool isPressed)
	{
		mIsDragging = isPressed;
	}

	// 更新
	void Update()
	{
		if(InterMissionScript.GetInstance() != null)
		{
			// 跳轉頁面時需要有動畫
			if (mLastPage != InterMissionScript.GetInstance().CurrentPage)
			{
				// Recording the change time restarts the wait checked below.
				mChangePageTime = Time.time;
				mLastPage = InterMissionScript.GetInstance().CurrentPage;
				
				// Pages other than these three keep the previous base rotation.
				switch (mLastPage)
				{
				case InterMissionPageType.Mission:
					mStart = InterMissionScript.GetInstance().MissionCameraPosition.localRotation;
					break;
					
				case InterMissionPageType.Custom:
					mStart = InterMissionScript.GetInstance().CustomCameraPosition.localRotation;
					break;
					
				case InterMissionPageType.Shop:
					mStart = InterMissionScript.GetInstance().ShopCameraPosition.localRotation;
					break;
				}

				// Snaps this object even when a separate target is set.
				transform.localRotation = mStart;
			}
		}

		// 要等到跳轉頁面快要到達時才開始
		if(Time.time - mChangePageTime > mWaitForChangePageTime)
		{

			// Outside a press the delta is dropped, so the offset eases back to zero.
			if (!mIsDragging)
			{
				mDelta = Vector2.zero;
			}

			if (Application.platform == RuntimePlatform.IPhonePlayer && mEnableGravity)
			{
				// The rate around the device's Y axis drives yaw, and the rate around its X axis
				// drives pitch.
				float XGyroscope_rotationRate = Input.gyro.rotationRate.y;
				float YGyroscope_rotationRate = Input.gyro.rotationRate.x;

				// Rates within both tolerances count as holding still, and the offset drifts back
				// to zero.
				if ((Mathf.Abs(XGyroscope_rotationRate) > StaticTolerenceX ||	// X 動搖範圍超過容忍值
					Mathf.Abs(YGyroscope_rotationRate) > StaticTolerenceY	// Y 動搖範圍超過容忍值
					))
				{
					// 一些處理會讓玩家舒服許多
					mRot = Vector2.Lerp(mRot,
									    new Vector2((XGyroscope_rotationRate) * 40, YGyroscope_rotationRate * 15),
						                RealTime.deltaTime);

					// Yaw rate is weighted 40 and pitch rate 15 before easing; a yaw rate of 0.5
					// aims at 20, but the result is clamped to the range of 5.
					mRot.x = Mathf.Clamp(mRot.x, -GyroScope_RangeX, GyroScope_RangeX);
					mRot.y = Mathf.Clamp(mRot.y, -GyroScope_RangeY, GyroScope_RangeY);
				}
				else
				{
					// 一些處理會讓玩家舒服許多
					mRot = Vector2.Lerp(mRot, Vector2.zero, RealTime.deltaTime);

					mRot.x = Mathf.Clamp(mRot.x, -GyroScope_RangeX, GyroScope_RangeX);
					mRot.y = Mathf.Clamp(mRot.y, -GyroScope_RangeY, GyroScope_RangeY);
				}
			}
			else
			{
				// 一些處理會讓玩家舒服許多
				mRot = Vector2.Lerp(mRot, new Vector2(mDelta.x, mDelta.y), RealTime.deltaTime);
				mRot.x = Mathf.Clamp(mRot.x, -rangeX, rangeX);
				mRot.y = Mathf.Clamp(mRot.y, -rangeY, rangeY);
			}

			// 這個會執行到讓物件的順向量為物件的 z 方向
			if (target != null)
			{
				// With mRot (1, 0.5) and degrees (2, 1), the base is followed by Euler(-0.5, 2,
				// 0).
				target.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0);
			}
			else
			{
				mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0);
			}
		}
	}
}
