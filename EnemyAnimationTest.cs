/*
 * Loops the configured animation on this object and, every half second, sends its navigation agent
 * toward the local player whenever the player is more than 5 units away.
 */
using UnityEngine;

/// <summary>
/// 先鋒動作測試
/// </summary>
public class EnemyAnimationTest : MonoBehaviour
{
    public NavMeshAgent mAgent;
    public Animation mAnimation;
    public string mAnimationName;

    float mLastCheckTime;
    // Use this for initialization
    void Start()
    {
        mLastCheckTime = Time.time;
        // Setting the clip to loop once at start lets the CrossFade call made every frame keep it
        // playing, instead of it stopping after one pass.
        mAnimation[mAnimationName].wrapMode = WrapMode.Loop;
    }

    // Update is called once per frame
    void Update()
    {
        mAnimation.CrossFade(mAnimationName);
        if (Time.time - mLastCheckTime > 0.5f)
        {
            mLastCheckTime = Time.time;

            Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            // Squared distances are compared against 25, which avoids a square root; a player 4
            // units away gives 16, so no new destination is set.
            if ((transform.position - player.GetTransform().position).sqrMagnitude > 5f * 5f)
            {
                mAgent.SetDestination(player.GetTransform().position);
            }
        }
    }
}
