/*
 * Turns button input into per-frame movement, camera turn and fire state for a player.
 * ProcessInput first copies the last frame's values into previousInputInfo and then fills
 * inputInfo and CameraRotation, so other code can compare the two to spot changes. Any movement
 * resets the timer that NeedShowContorlTip checks.
 */
using UnityEngine;

public class InputController
{
	public const float CONTROL_TIP_TIME = 30.0f;
	public const float TURN_SPEED = 90.0f;

	public InputInfo inputInfo = new InputInfo();
	public InputInfo previousInputInfo = new InputInfo();
	public Vector2 CameraRotation = Vector2.zero;
	public bool fire;

	protected float mSensitivity = 1.0f;
	protected float mLastJoystickControlTime;

	public InputController()
	{
		mLastJoystickControlTime = Time.time;
	}

	public void ResetSensitivity(byte touchInputSensitivity)
	{
		ResetSensitivity(touchInputSensitivity, true);
	}

	public void ResetSensitivity(byte touchInputSensitivity, bool resetRotation)
	{
		// Maps the byte setting linearly: 0 gives 0.2, 4 gives 1.0 and 9 gives 2.0.
		mSensitivity = 0.2f + touchInputSensitivity * 0.2f;
		if (resetRotation)
		{
			CameraRotation = Vector2.zero;
		}
	}

	public void ResetJoystickControlTime()
	{
		mLastJoystickControlTime = Time.time;
	}

	public bool NeedShowContorlTip()
	{
		return Time.time - mLastJoystickControlTime > CONTROL_TIP_TIME;
	}

	public void ProcessInput(float deltaTime, Player player)
	{
		previousInputInfo.fire = inputInfo.fire;
		previousInputInfo.moveDirection = inputInfo.moveDirection;
		previousInputInfo.dir = inputInfo.dir;

		Vector3 move = Vector3.zero;
		// Each held button adds its vector, and the last one checked decides dir. For example,
		// Forward plus Right gives move (0.707, 0, 0.707) after normalizing, with dir set to
		// Right.
		if (Input.GetButton("Forward"))
		{
			move += Vector3.forward;
			inputInfo.dir = MoveDirection.Forward;
		}
		if (Input.GetButton("Backward"))
		{
			move += Vector3.back;
			inputInfo.dir = MoveDirection.Backward;
		}
		if (Input.GetButton("Left"))
		{
			move += Vector3.left;
			inputInfo.dir = MoveDirection.Left;
		}
		if (Input.GetButton("Right"))
		{
			move += Vector3.right;
			inputInfo.dir = MoveDirection.Right;
		}
		inputInfo.moveDirection = move.normalized;
		if (move != Vector3.zero)
		{
			ResetJoystickControlTime();
		}
		float turn = 0.0f;
		if (Input.GetButton("TurnLeft"))
		{
			turn -= 1.0f;
		}
		if (Input.GetButton("TurnRight"))
		{
			turn += 1.0f;
		}
		float tilt = 0.0f;
		if (Input.GetButton("TurnUp"))
		{
			tilt -= 1.0f;
		}
		if (Input.GetButton("TurnDown"))
		{
			tilt += 1.0f;
		}
		// Example: with TurnRight held, sensitivity 1 and deltaTime 0.02, the result is (90 *
		// 0.02, 0) = (1.8, 0). Opposite buttons cancel to zero.
		CameraRotation = new Vector2(turn, tilt) * TURN_SPEED * mSensitivity * deltaTime;
		inputInfo.fire = fire || Input.GetButton("Fire");
		// Firing only moves the player from idle to attack; any other state is left alone.
		if (inputInfo.fire && player.State == Player.IDLE_STATE)
		{
			player.SetState(Player.ATTACK_STATE);
		}
	}
}
