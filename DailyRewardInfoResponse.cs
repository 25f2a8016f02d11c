/*
 * Parses the daily bonus state: login day, whether today's reward is claimed, the login reward
 * list and the quest list. ProcessLogic pushes all of it into DailyBonusManager and updates the
 * lobby's daily bonus marker.
 */
using System.Collections.Generic;

using UnityEngine;

public class DailyRewardInfoResponse : Response {
    protected byte days;
    protected byte hasRecievedReward;
    protected byte loginRewardSize;
    protected List<SwDailyReward> loginRewardList;
    protected byte dailyQuestSize;
    protected List<DailyQuestData> dailyQuestDataList;

    public DailyRewardInfoResponse() {
    }

    /// <summary>
    /// The order of reads matches the wire layout. Each reward and quest reads its own bytes from
    /// the shared buffer, so a misread entry shifts everything after it.
    /// </summary>
    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        days = buffer.ReadByte();
        hasRecievedReward = buffer.ReadByte();
        loginRewardSize = buffer.ReadByte();
        loginRewardList = new List<SwDailyReward>();
        // The counts are single bytes, so each list holds at most 255 entries. A count of zero
        // gives an empty list, not null.
        for (int i = 0; i < loginRewardSize; i++) {
            SwDailyReward _reward = new SwDailyReward();
            _reward.ReadData(buffer);
            loginRewardList.Add(_reward);
        }

        // The quest count can only be read once every reward entry has consumed its bytes.
        dailyQuestSize = buffer.ReadByte();
        dailyQuestDataList = new List<DailyQuestData>();
        for (int i = 0; i < dailyQuestSize; i++) {
            DailyQuestData _questData = new DailyQuestData();
            _questData.ReadData(buffer);
            dailyQuestDataList.Add(_questData);
        }
    }

    public override void ProcessLogic() {
        DailyBonusManager.GetInstance().SetLoginDays(days);
        DailyBonusManager.GetInstance().SetHasRecievedReward(hasRecievedReward);
        DailyBonusManager.GetInstance().SetLoginRewardList(loginRewardList);
        DailyBonusManager.GetInstance().SetQuestList(dailyQuestDataList);
        // The lobby may not exist, for example outside the lobby scene, so the marker is only
        // touched when it does.
        if (LobbyScript.mInstance != null) {
            // Only a value of 1 hides DailyBonusAlpha. Any other value shows it.
            if (hasRecievedReward == 1) {
                LobbyScript.mInstance.DailyBonusAlpha.enabled = false;
            } else {
                LobbyScript.mInstance.DailyBonusAlpha.enabled = true;
            }
        }
    }
}
