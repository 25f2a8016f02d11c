/*
 * Handles the reply to a daily login reward claim. A leading result code decides whether the
 * reward data follows. On success, the parsed reward list goes to DailyBonusManager. On failure,
 * the error message for that code is shown.
 */
using System.Collections.Generic;

using UnityEngine;

public class TryGetDailyLoginRewardResponse : Response {
    protected int result;

    protected byte days;
    protected byte hasRecievedReward;
    protected byte loginRewardSize;
    protected List<SwDailyReward> loginRewardList;

    public TryGetDailyLoginRewardResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        // The result code comes first, and the remaining fields exist only when it equals SUCCESS.
        result = buffer.ReadInt();
        // On failure nothing more is read, so the bytes fields stay 0 and loginRewardList stays
        // null.
        if (result == SwErrorCode.SUCCESS) {
            days = buffer.ReadByte();
            hasRecievedReward = buffer.ReadByte();
            loginRewardSize = buffer.ReadByte();
            loginRewardList = new List<SwDailyReward>();
            for (int i = 0; i < loginRewardSize; i++) {
                SwDailyReward _reward = new SwDailyReward();
                _reward.ReadData(buffer);
                loginRewardList.Add(_reward);
                Debug.Log(_reward.GetRewardType() + " " + _reward.GetRewardId());
            }
        }
    }

    public override void ProcessLogic() {
        // The same check as in ReadData keeps the null list from reaching the manager.
        if (result == SwErrorCode.SUCCESS) {
            DailyBonusManager.GetInstance().ReceivedLoginReward(loginRewardList);
        } else {
            UIMsgBox.instance.ShowErrorCodeMessage(result);
        }
    }
}
