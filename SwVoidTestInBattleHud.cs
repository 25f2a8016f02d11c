/*
 * Debug control that alternates between spawning a guardian for the local player and destroying
 * it. Each press of the SwVoidChange button, throttled to once every 0.2 seconds, or a click,
 * triggers the next step.
 */
using UnityEngine;


/// <summary>
/// 畫面左/右側切換虛空守護者UI
/// </summary>
public class SwVoidTestInBattleHud : MonoBehaviour
{
    Player player;
    UserState userState;

    int index;
    Timer checkTimer;


    void Awake()
    {
        player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        userState = GameApp.GetInstance().GetUserState();
        if (userState.SwVoidIdInUsing != 0)
        {

        }

        else
        {
            this.gameObject.SetActive(false);
        }

        index = -1;

        checkTimer = new Timer();
        checkTimer.SetTimer(0.2f, true);


        this.gameObject.SetActive(false);
    }

    void OnClick()
    {
        // index cycles 0, 1, 0: starting from -1, the first press spawns, the second destroys, and
        // the third spawns again.
        index++;

        if (index > 1)
        {
            index = 0;
        }

        if (index != 1)
        {
            GameApp.GetInstance().GetGameWorld().TrySpawnSwVoid(player);
        }
        else
        {
            player.mSwVoid.Destroy();
        }
    }

    void Update()
    {
        // checkTimer.Do restarts the 0.2 second throttle so that holding the button does not
        // toggle every frame.
        if (Input.GetButton("SwVoidChange") && checkTimer.Ready() == true)
        {
            checkTimer.Do();
            this.OnClick();
        }
    }
}
