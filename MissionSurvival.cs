/*
 * Mission that succeeds once a configured number of seconds has passed since LevelStart, and fires
 * TriggerAction at eighths of that time before then. The time also goes to the base class's
 * TimeLimitation.
 */
using UnityEngine;

public class MissionSurvival : Mission
{
	private int mSurvivalTime;

	private float mStartTime;

	public override void LoadConfig(int i)
	{
		base.LoadConfig(i);
		GameDataTable dataTable = base.GetDataTable();
		for (int row = 0; row < dataTable.Count; row++)
		{
			int missionId = dataTable.GetInt(row, 0);
			if (missionId == this.ID)
			{
				this.mSurvivalTime = dataTable.GetInt(row, 1);
				this.TimeLimitation = this.mSurvivalTime;
				break;
			}
		}
	}

	public override void LevelStart()
	{
		base.LevelStart();
		this.mProcess = EMissionProcess.NORMAL;
		this.mStartTime = Time.time;
	}

	public override EMissionProcess CheckIfComplete()
	{
		if (this.mProcess == EMissionProcess.NORMAL)
		{
			// Example: 60 seconds with mActionCounter 2 gives an action threshold of 120 / 8 = 15
			// seconds. Success comes after 60 seconds.
			if (Time.time - this.mStartTime > (float)this.mSurvivalTime)
			{
				this.mProcess = EMissionProcess.SUCCESS;
			}
			else if (Time.time - this.mStartTime > (float)(this.mActionCounter * this.mSurvivalTime / 8))
			{
				this.TriggerAction();
			}
		}
		return this.mProcess;
	}

	public override float GetProgressPercentage()
	{
		// Keeps rising past 1 after success because it reads the live clock.
		return (Time.time - this.mStartTime) / (float)this.mSurvivalTime;
	}
}
