/*
 * Keeps a static reference to the live joystick manager. When it wakes, or when ChangeSide is
 * called, it places the move and fire joysticks on opposite sides according to the user's
 * change-side setting.
 */
using UnityEngine;

public class JoystickManager : MonoBehaviour
{
	private static JoystickManager mInstance;

	public GameObject m_MoveJoystick;
	public GameObject m_FireJoystick;

	public static JoystickManager GetInstance()
	{
		return mInstance;
	}

	void Awake()
	{
		mInstance = this;
		ChangeSide();
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void ChangeSide()
	{
		if (m_MoveJoystick == null || m_FireJoystick == null)
		{
			return;
		}
		bool leftFire = GameApp.GetInstance().GetUserState().GetChangeSide();
		Vector3 move = m_MoveJoystick.transform.localPosition;
		Vector3 fire = m_FireJoystick.transform.localPosition;
		// Abs makes the flip repeatable whatever the current signs are. With the setting on,
		// move.x of -100 becomes 100 and fire.x of 100 becomes -100.
		move.x = leftFire ? Mathf.Abs(move.x) : -Mathf.Abs(move.x);
		fire.x = leftFire ? -Mathf.Abs(fire.x) : Mathf.Abs(fire.x);
		m_MoveJoystick.transform.localPosition = move;
		m_FireJoystick.transform.localPosition = fire;
	}
}
