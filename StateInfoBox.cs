/*
 * Each frame takes at most one queued message from the shared HUD info box and adds it to the
 * on-screen box for its type, so a backlog drains one message per frame. Kill messages pass two
 * strings and an icon. Private achievements pass a number as text or an empty string, and the
 * other types pass only their first string. A popped message whose type matches no branch is
 * dropped.
 */
using System;
using UnityEngine;

public class StateInfoBox : MonoBehaviour
{
    public UIInfoBox m_UIInfoBox;
    public UIInfoBox m_UIPrivateAchieveBox;
    public UIInfoBox m_UIBroadcastingBox;
    public UIInfoBox m_UIWarningBox;
    public UIInfoBox m_UIChangeTeamBox;
    public UIInfoBox m_UIMutantBox;

    void Update()
    {
        UserStateHUD.InfoBoxHUD.InfoHUD info = UserStateHUD.GetInstance().InfoBox.PopInfo();
        if (info != null)
        {
            if(info.GetType == UserStateHUD.InfoBoxHUD.InfoHUD.InfoType.KillSomebody)
            {
                m_UIInfoBox.AddInfo(info.StrInfo1, info.StrInfo2, info.IconString);
            }
            else if (info.GetType == UserStateHUD.InfoBoxHUD.InfoHUD.InfoType.PrivateAchieve)
            {
                // The number is passed to the box as its decimal string.
                m_UIPrivateAchieveBox.AddInfo(info.StrInfo1, info.NumberInfo.ToString());
            }
            else if (info.GetType == UserStateHUD.InfoBoxHUD.InfoHUD.InfoType.PrivateAchieveWithoutNum)
            {
                m_UIPrivateAchieveBox.AddInfo(info.StrInfo1, String.Empty);
            }
            else if (info.GetType == UserStateHUD.InfoBoxHUD.InfoHUD.InfoType.Broadcasting)
            {
                m_UIBroadcastingBox.AddInfo(info.StrInfo1, string.Empty);
            }
            else if (info.GetType == UserStateHUD.InfoBoxHUD.InfoHUD.InfoType.Warning)
            {
                m_UIWarningBox.AddInfo(info.StrInfo1, string.Empty);
            }
            else if (info.GetType == UserStateHUD.InfoBoxHUD.InfoHUD.InfoType.ChangeTeam)
            {
                m_UIChangeTeamBox.AddInfo(info.StrInfo1, string.Empty);
            }
            else if (info.GetType == UserStateHUD.InfoBoxHUD.InfoHUD.InfoType.Mutant)
            {
                m_UIMutantBox.AddInfo(info.StrInfo1, string.Empty);
            }
        }
    }
}
