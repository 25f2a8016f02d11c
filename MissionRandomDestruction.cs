/*
 * Mission with no config or condition of its own: it resets to NORMAL at level start and
 * CheckIfComplete only reports the state it holds.
 */
using UnityEngine;

public class MissionRandomDestruction : Mission
{
	public override void LoadConfig(int i)
	{
		base.LoadConfig(i);
	}

	public override void LevelStart()
	{
		base.LevelStart();
		this.mProcess = EMissionProcess.NORMAL;
	}

	public override EMissionProcess CheckIfComplete()
	{
		return this.mProcess;
	}
}
