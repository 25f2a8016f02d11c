/*
 * Shows the player's cash and mithril, each plus its pending main-mission reward, refreshing on
 * enable and then about every 0.2 seconds while auto-update is on.
 */
using UnityEngine;

public class UIMoneyStatus : MonoBehaviour
{
    public UILabel Label_Cash;
    public UILabel Label_Mithril;

    private float mLastUpdateTime;
    private float mUpdateMoneyTime = 0.2f;
    private bool mNeedAutoUpdate = true;

    void OnEnable()
    {
        mLastUpdateTime = Time.time;
        // Re-enabling always turns auto-update back on, even after SetUpdate(false).
        mNeedAutoUpdate = true;
        Refresh();
    }

    void Update()
    {
        // The check is strictly greater-than, so a refresh runs on the first frame after more than
        // 0.2 seconds have passed, not exactly every 0.2 seconds.
        if (mNeedAutoUpdate && Time.time - mLastUpdateTime > mUpdateMoneyTime)
        {
            mLastUpdateTime = Time.time;
            Refresh();
        }
    }

    public void SetUpdate(bool needUpdate)
    {
        mNeedAutoUpdate = needUpdate;
    }

    public void Refresh()
    {
        UserState user = GameApp.GetInstance().GetUserState();
        if (user != null)
        {
            Label_Cash.text = (user.GetCash() + user.MainMissionRewardGold).ToString();
			Label_Mithril.text = (user.GetMithril() + user.MainMissionRewardMithril).ToString();
        }
    }

    private void OnClick()
    {
        if (IapScript.mInstance != null)
            IapScript.mInstance.OpenPage(IapScript.IapType.Mithril);
    }

}
