/// <summary>
/// Decodes the answer to a daily-quest gold claim. On SUCCESS the payload holds the gold amount and
/// then the updated quest data. ProcessLogic stores that quest data, credits the gold through
/// ReceivedReward, and refreshes the daily-bonus window only if it is open. Any other result shows
/// the error code.
/// </summary>
public class TryGetQuestGoldResponse : Response {
    protected int			result;
	protected int			rewardGold;
	protected DailyQuestData	questData;
	
	public TryGetQuestGoldResponse() {}
	
	public override void ReadData(byte[] data) {
        BytesBuffer buffer		= new BytesBuffer(data);
        result					= buffer.ReadInt();
		if (result == SwErrorCode.SUCCESS) {
			rewardGold		= buffer.ReadInt();
            questData			= new DailyQuestData();
            questData.ReadData(buffer);
		}
	}
	
	public override void ProcessLogic () {
		if (result == SwErrorCode.SUCCESS) {
			DailyBonusManager.GetInstance().SetQuestInfo(questData);
			DailyBonusManager.GetInstance().ReceivedReward(1, 0, rewardGold);
			if (UIDailyBonus.mInstance != null) {
				UIDailyBonus.mInstance.RefreshQuestInfo(questData.index);
			}
		}
		else {
			UIMsgBox.instance.ShowErrorCodeMessage(result);
		}
	}
}
