/*
 * Decodes the answer to a final daily-quest reward claim. ReadData fills the reward list only on
 * SUCCESS, and ProcessLogic either hands that list to DailyBonusManager or shows the error code.
 */
using System.Collections.Generic;

public class TryGetQuestFinalResponse : Response {
    protected int					result;
	protected byte					size;
	protected List<SwDailyReward>	rewardList;
	
	public TryGetQuestFinalResponse() {}
	
	public override void ReadData(byte[] data) {
        BytesBuffer buffer			= new BytesBuffer(data);
        result						= buffer.ReadInt();
		if (result == SwErrorCode.SUCCESS) {
			// The count is a single byte, so one reply carries at most 255 rewards.
			size					= buffer.ReadByte();	
			rewardList				= new List<SwDailyReward>();
			for (int i = 0; i < size; i++) {
				SwDailyReward reward= new SwDailyReward();
				reward.ReadData(buffer);
				rewardList.Add(reward);
			}
		}
	}
	
	public override void ProcessLogic () {
		if (result == SwErrorCode.SUCCESS) {
			DailyBonusManager.GetInstance().RecievedQuestFinalRewards(rewardList);
		}
		else {
			UIMsgBox.instance.ShowErrorCodeMessage(result);
		}
	}
}
