/*
 * Third-person orbit camera. Every LateUpdate it adds the local player's camera rotation input to
 * a horizontal and a vertical angle. It then places itself Distance behind a point above its
 * target, looking along those angles. The target is the one set by ChangeTarget or, when none is
 * set, the local player, whose yaw is turned to the camera's. The ZoomTo helpers ease Distance
 * toward a fixed distance for each state on every frame they are called.
 */
using UnityEngine;

public class ThirdPersonStandardCameraScript : MonoBehaviour
{
	public const float DISTANCE_NORMAL = 4.0f;
	public const float DISTANCE_RPG = 6.0f;
	public const float DISTANCE_VEHICLE = 9.0f;
	public const float DISTANCE_CANNON = 7.0f;
	public const float DISTANCE_KNOCKED = 5.0f;
	public const float DISTANCE_LONG_SWORD_MAIN = 12.0f;
	public const float DISTANCE_LONG_SWORD_SUB = 10.0f;
	public const float ZOOM_SPEED = 5.0f;

	public Vector2 ReticlePosition;
	public bool Enable = true;
	public float AngelH;
	public float AngelV;
	public float cannonTurn;
	public float smoothSpeed = 100.0f;
	public float CameraHeight = 1.8f;
	public float Distance = DISTANCE_NORMAL;

	protected Transform mTarget;
	protected float mHorizontalLimitAngle = 360.0f;
	protected float mTargetDistance = DISTANCE_NORMAL;

	public Transform CameraTransform
	{
		get
		{
			return transform;
		}
	}

	void Awake()
	{
		// The reticle starts at the screen centre; on a 1920x1080 screen that is (960, 540).
		ReticlePosition = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
	}

	public void ChangeTarget(Transform target)
	{
		ChangeTarget(target, 360.0f);
	}

	public void ChangeTarget(Transform target, float horizontalLimitAngle)
	{
		mTarget = target;
		mHorizontalLimitAngle = horizontalLimitAngle;
	}

	public void ResetAngleV()
	{
		AngelV = 0.0f;
	}

	protected void ZoomTo(float distance, float deltaTime)
	{
		mTargetDistance = distance;
		// Each call covers deltaTime*5 of the remaining gap, clamped to 1. At 60 fps, Distance 4
		// heading for 6 becomes about 4.17. It must be called every frame to keep closing in.
		Distance = Mathf.Lerp(Distance, mTargetDistance, Mathf.Clamp01(deltaTime * ZOOM_SPEED));
	}

	public void ZoomToRPG(float deltaTime)
	{
		ZoomTo(DISTANCE_RPG, deltaTime);
	}

	public void ZoomToVehicle(float deltaTime)
	{
		ZoomTo(DISTANCE_VEHICLE, deltaTime);
	}

	public void ZoomToCannonAttack(float deltaTime)
	{
		ZoomTo(DISTANCE_CANNON, deltaTime);
	}

	public void ZoomToKnockedView(float deltaTime)
	{
		ZoomTo(DISTANCE_KNOCKED, deltaTime);
	}

	public void ZoomToLongSwordMain(float deltaTime)
	{
		ZoomTo(DISTANCE_LONG_SWORD_MAIN, deltaTime);
	}

	public void ZoomToLongSwordSub(float deltaTime)
	{
		ZoomTo(DISTANCE_LONG_SWORD_SUB, deltaTime);
	}

	void LateUpdate()
	{
		if (!Enable)
		{
			return;
		}
		Transform target = mTarget;
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		LocalPlayer player = world != null ? world.GetLocalPlayer() : null;
		if (player != null)
		{
			AngelH += player.inputController.CameraRotation.x;
			// Pitch is clamped to plus or minus 60 degrees, while yaw accumulates without
			// wrapping.
			AngelV = Mathf.Clamp(AngelV + player.inputController.CameraRotation.y, -60.0f, 60.0f);
			if (target == null)
			{
				target = player.GetTransform();
				target.rotation = Quaternion.Euler(0.0f, AngelH, 0.0f);
			}
		}
		if (target != null)
		{
			Place(target);
		}
	}

	protected void Place(Transform target)
	{
		Quaternion rotation = Quaternion.Euler(AngelV, AngelH, 0.0f);
		Vector3 lookAt = target.position + Vector3.up * CameraHeight;
		// At zero angles with Distance 4, the camera sits 4 units toward world -Z from a point 1.8
		// above the target.
		transform.position = lookAt - rotation * Vector3.forward * Distance;
		transform.rotation = rotation;
	}
}
