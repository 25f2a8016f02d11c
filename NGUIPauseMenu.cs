/*
 * Fills the pause menu's mission list from the current stage's missions, once in Awake and again
 * each time the menu is enabled.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class NGUIPauseMenu : MonoBehaviour
{
    public UILabel[] m_MissionSummaryArray;
    public UISprite[] m_MissionProgressArray;
    private Mission[] mMissionArray;

    private void Awake()
    {
        this.mMissionArray = new Mission[this.m_MissionSummaryArray.Length];
        this.SetMissionDescription();
        return;
    }

    private void OnEnable()
    {
        this.SetMissionDescription();
        // After the refresh, the main mission line is replaced by its progress text on one line,
        // which drops any COMPLETE suffix just added.
        this.m_MissionSummaryArray[0].text = Regex.Replace(this.mMissionArray[0].GetProgressText(), @"[\n\r]", String.Empty);
        return;
    }

    public void SetMissionDescription()
    {
        for (int i = 0; i < this.mMissionArray.Length; i++)
        {
            // Slots at or beyond Global.MISSION_SIZE stay null and keep their label text.
            if (i >= Global.MISSION_SIZE)
            {
                continue;
            }
            this.mMissionArray[i] = MissionManager.GetInstance().GetCurrentStageMission(i);
            if (this.mMissionArray[i] != null)
            {
                this.m_MissionSummaryArray[i].text = this.mMissionArray[i].SummaryText;
                if (this.mMissionArray[i].IsComplete())
                {
                    // Completed missions get the suffix appended to their summary.
                    this.m_MissionSummaryArray[i].text = this.m_MissionSummaryArray[i].text + " COMPLETE";
                }
                this.m_MissionProgressArray[i].fillAmount = this.mMissionArray[i].GetProgressPercentage();
            }
            else
            {
                Debug.LogError("Mission is NULL, mission id = " + (i + 1));
            }
        }
    }
}
