/*
 * Mission that succeeds once the local player has picked up enough of one loot type, with the
 * target and type read from this mission's data table row. LoadConfig finds the row whose first
 * column equals ID. LevelStart resets the state to NORMAL. CheckIfComplete polls the player on
 * each call and keeps SUCCESS once it is reached. GetProgressPercentage reports the same measure
 * as a fraction of the target. For money, the picked-up cash is first scaled up by a skill value
 * and then truncated to an int.
 */
using System;
using UnityEngine;

public class MissionPickup : Mission
{
	private int mTargetAmount;

	private LootType mType;

	public override void LoadConfig(int i)
	{
		base.LoadConfig(i);
		GameDataTable dataTable = base.GetDataTable();
		// Stays 0 when no row matches ID.
		this.mTargetAmount = 0;
		for (int row = 0; row < dataTable.Count; row++)
		{
			int missionId = dataTable.GetInt(row, 0);
			if (missionId == this.ID)
			{
				this.mTargetAmount = dataTable.GetInt(row, 1);
				string lootTypeName = dataTable.GetString(row, 2);
				this.mType = LootType.NONE;
				// IsDefined is case-sensitive, so only exact-case names get here even though Parse
				// below ignores case. Any other name leaves the type as NONE.
				if (Enum.IsDefined(typeof(LootType), lootTypeName))
				{
					this.mType = (LootType)((int)Enum.Parse(typeof(LootType), lootTypeName, true));
				}
				else
				{
					UnityEngine.Debug.LogError("Invalid Pickup Type: " + lootTypeName);
				}
				break;
			}
		}
	}

	public override void LevelStart()
	{
		base.LevelStart();
		this.mProcess = EMissionProcess.NORMAL;
	}

	public override EMissionProcess CheckIfComplete()
	{
		if (this.mProcess == EMissionProcess.NORMAL)
		{
			GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
			if (gameWorld != null)
			{
				Player localPlayer = gameWorld.GetLocalPlayer();
				if (localPlayer != null)
				{
					if (this.mType == LootType.MONEY)
					{
						// Example: 200 cash with a skill value of 0.25 gives (int)(200 * 1.25) =
						// 250, which meets a target of 250.
						if ((int)((float)localPlayer.GetPickupCash() * (1f + localPlayer.GetSkills().GetSkill(SkillsType.MONEY_BOOTH))) >= this.mTargetAmount)
						{
							this.mProcess = EMissionProcess.SUCCESS;
						}
					}
					else if (localPlayer.GetPickNum(this.mType) >= this.mTargetAmount)
					{
						this.mProcess = EMissionProcess.SUCCESS;
					}
				}
			}
		}
		return this.mProcess;
	}

	public override float GetProgressPercentage()
	{
		int pickedAmount = 0;
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld != null)
		{
			Player localPlayer = gameWorld.GetLocalPlayer();
			if (localPlayer != null)
			{
				if (this.mType == LootType.MONEY)
				{
					// Uses the same scaled-cash formula as CheckIfComplete, so the progress shown
					// matches the success test.
					pickedAmount = (int)((float)localPlayer.GetPickupCash() * (1f + localPlayer.GetSkills().GetSkill(SkillsType.MONEY_BOOTH)));
				}
				else
				{
					pickedAmount = localPlayer.GetPickNum(this.mType);
				}
			}
		}
		return (float)pickedAmount / (float)this.mTargetAmount;
	}
}
