/*
 * Keeps the live instance of the boss skill joystick panel and mirrors its x position when the
 * user's change-side setting is on. ChangeSide reads the setting again, so call it after the
 * setting changes.
 */
using UnityEngine;

public class BossStickManager : MonoBehaviour
{
	private static BossStickManager mInstance;

	public GameObject[] m_SkillJoysticks;

	private float mOriginalX;

	public static BossStickManager GetInstance()
	{
		return mInstance;
	}

	void Awake()
	{
		mInstance = this;
		mOriginalX = transform.localPosition.x;
		ChangeSide();
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	public void ChangeSide()
	{
		Vector3 position = transform.localPosition;
		position.x = GameApp.GetInstance().GetUserState().GetChangeSide() ? -mOriginalX : mOriginalX;
		transform.localPosition = position;
	}
}
