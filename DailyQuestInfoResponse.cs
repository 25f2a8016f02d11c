/*
 * Reads one daily quest record from the payload and gives it to DailyBonusManager.
 */
using UnityEngine;

public class DailyQuestInfoResponse : Response {
    protected DailyQuestData questData;

    public DailyQuestInfoResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);

        questData = new DailyQuestData();
        questData.ReadData(buffer);
    }

    public override void ProcessLogic() {
        DailyBonusManager.GetInstance().SetQuestInfo(questData);
    }
}
