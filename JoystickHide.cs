/*
 * Fades the joystick's inner and outer parts with two-second alpha tweens. Releasing plays them
 * forward. With auto-hide on, a press starts a one-second timer, and when it is ready Update plays
 * the tweens in reverse and pauses the timer. Fresh re-reads the auto-hide setting through the
 * static instance.
 */
using UnityEngine;

public class JoystickHide : MonoBehaviour {

	public GameObject inner;
	public GameObject outer;
	private TweenAlpha innerAlpha;
	private TweenAlpha outerAlpha;
	private Timer pressTimer = new Timer();
    private UserState state;
    private bool enableHide = false;

    private static JoystickHide mInstance;

    void Awake()
    {
        mInstance = this;
    }

    public static JoystickHide GetInstance()
    {
        return mInstance;
    }
    void OnDestroy()
    {
        mInstance = null;
    }

	// Use this for initialization
	void Start () {
		innerAlpha = inner.GetComponent<TweenAlpha>();
		outerAlpha = outer.GetComponent<TweenAlpha>();
		innerAlpha.duration = 2f;
		outerAlpha.duration = 2f;
		pressTimer.SetTimer(1f,false);
		// Stays paused here; only a press with auto-hide on calls Do on it.
		pressTimer.Pause();
        state = GameApp.GetInstance().GetUserState();
        enableHide = state.GetAutoHide();
	}
	
	void OnPress (bool isPressed) {
		if(!isPressed)
		{
			innerAlpha.PlayForward();
			outerAlpha.PlayForward();
		}
        else if (enableHide)
		{
			pressTimer.Do();
		}
	}

    public void Fresh()
    {
        enableHide = state.GetAutoHide();
    }

	void Update () {
        if (pressTimer.Ready() && innerAlpha != null && outerAlpha != null && enableHide)
		{
			innerAlpha.PlayReverse();
			outerAlpha.PlayReverse();
			pressTimer.Pause();
		}
	}
}
