/*
 * Holds one kill-streak button with its advanced skill and id. A click activates the skill when it
 * can be activated, sends a used request through the network manager, tells the player's skills
 * and removes the button from the kill-streak HUD.
 */
using UnityEngine;

public class StateKillStreak : MonoBehaviour
{
    public UISprite m_Icon;
    public GameObject m_Background;

    int mKillStreakId;
    AdvancedSkill mSkill;

    Player mLocalPlayer;
    UserState mUserState;

    public void SetAdvancedSkill(AdvancedSkill skill)
    {
        mSkill = skill;
        m_Icon.spriteName = mSkill.GetIconName();
    }

    public AdvancedSkill GetAdvancedSkill()
    {
        return mSkill;
    }

    public void SetKillStreakId(int id)
    {
        mKillStreakId = id;
    }

    public int GetKillStreakId()
    {
        return mKillStreakId;
    }

    void Awake()
    {
        // Caches the player and user state at creation for use when clicked.
        mLocalPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        mUserState = GameApp.GetInstance().GetUserState();
    }

    public void OnClick()
    {
        // All four steps happen only when a skill is set and CanActive allows it; otherwise the
        // click is ignored.
        if (mSkill != null && mSkill.CanActive())
        {
            mSkill.Active();
            KillStreakUsedRequest request = new KillStreakUsedRequest(mKillStreakId, false);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            mLocalPlayer.GetSkills().PlayerUseActiveSkill();
            HUDBase.instance.m_KillStreakHUDManager.RemoveSkill(this);
        }
    }
}
