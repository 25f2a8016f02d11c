/*
 * Mission that counts kills and, once the count reaches the target, hands the game over to a boss
 * level. Kills are the local player's in single play and the world's total otherwise. The handover
 * stores the local and remote players in GlobalData and marks their objects to survive scene
 * loading. It keeps the HUD's remaining items, picks the boss level name, sets the mode and game
 * state, and saves. mProcess is never changed here, so the SwitchBossLevel state check keeps the
 * handover from repeating. Below the target, TriggerAction fires at steps of one eighth of the
 * target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionPreBoss : Mission
{
	private int mTargetAmount;

	public override void LoadConfig(int i)
	{
		base.LoadConfig(i);
		GameDataTable dataTable = base.GetDataTable();
		this.mTargetAmount = 0;
		for (int row = 0; row < dataTable.Count; row++)
		{
			int missionId = dataTable.GetInt(row, 0);
			if (missionId == this.ID)
			{
				this.mTargetAmount = dataTable.GetInt(row, 1);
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
		if (this.mProcess == EMissionProcess.NORMAL && GameApp.GetInstance().GetGameWorld().State != GameState.SwitchBossLevel)
		{
			if (this.GetKilledCount() >= this.mTargetAmount)
			{
				LocalPlayer localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
				GlobalData.GetInstance().mPlayer = localPlayer;
				UnityEngine.Object.DontDestroyOnLoad(localPlayer.GetObject());
				List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
				GlobalData.GetInstance().RemotePlayerList = remotePlayers;
				foreach (RemotePlayer current in remotePlayers)
				{
					if (current != null)
					{
						if (current.InPlayingState())
						{
							current.OnSwitchToBoss();
						}
						UnityEngine.Object.DontDestroyOnLoad(current.GetObject());
					}
				}
				if (HUDBase.instance != null && HUDBase.instance.m_StateItem != null)
				{
					GlobalData.GetInstance().ItemArray = HUDBase.instance.m_StateItem.GetRemainedItemArray();
				}
				string bossLevelName;
				if (GameApp.GetInstance().GetGameMode().IsSingle())
				{
					// In single play the sub-stage index goes up by one, and the boss level is
					// that next sub-stage's level name.
					GameApp.GetInstance().GetUserState().SetSelectedSubStageIndex((byte)(GameApp.GetInstance().GetUserState().GetSelectedSubStageIndex() + 1));
					bossLevelName = GameApp.GetInstance().GetUserState().GetLevelConfig(GameApp.GetInstance().GetUserState().GetSelectedStageIndex(), GameApp.GetInstance().GetUserState().GetSelectedSubStageIndex()).levelName;
				}
				else if (GameApp.GetInstance().GetUserState().Boss1Type != EnemyType.NA)
				{
					// Outside single play, a fixed level name is used whenever a first boss type
					// is set.
					bossLevelName = "Campaign01_boss_test";
				}
				else
				{
					bossLevelName = GameApp.GetInstance().GetUserState().GetLevelConfig(GameApp.GetInstance().GetUserState().GetSelectedNetIndex(), Global.BOSS_FINAL_SUB_STAGE_ID).levelName;
				}
				GlobalData.GetInstance().BossLevelName = bossLevelName;
				GameApp.GetInstance().GetGameMode().ModePlay = Mode.BOSS_FINAL;
				// The state change happens before the local player's switch and the save, and it
				// is what the guard at the top of this method checks.
				GameApp.GetInstance().GetGameWorld().SetGameState(GameState.SwitchBossLevel);
				localPlayer.OnSwitchToBoss();
				GameApp.GetInstance().Save();
			}
			else if (this.GetKilledCount() > this.mActionCounter * this.mTargetAmount / 8)
			{
				this.TriggerAction();
			}
		}
		return this.mProcess;
	}

	public override float GetProgressPercentage()
	{
		return (float)this.GetKilledCount() / (float)this.mTargetAmount;
	}

	public override string GetProgressText()
	{
		// Example result: the summary text followed by " [e4ce00](12 / 40)[-]".
		return string.Concat(new object[]
		{
			this.SummaryText,
			" [e4ce00](",
			this.GetKilledCount(),
			" / ",
			this.mTargetAmount,
			")[-]"
		});
	}

	private int GetKilledCount()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld != null)
		{
			// Returns 0 when there is no world, or in single play when there is no local player.
			if (GameApp.GetInstance().GetGameMode().IsSingle())
			{
				Player localPlayer = gameWorld.GetLocalPlayer();
				if (localPlayer != null)
				{
					return localPlayer.Kills;
				}
			}
			else
			{
				return gameWorld.TotalEnemyKilled;
			}
		}
		return 0;
	}
}
