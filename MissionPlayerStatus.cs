/*
 * Mission that checks one player statistic against a configured threshold, in an at-least or
 * at-most direction. The statistics are HP ratio, hit precision, max combo, move distance, elapsed
 * time, protected item HP and boss damage. LoadConfig reads the type, target, direction flag and
 * an always flag from this mission's table row. LevelStart records the start time or resets the
 * distance. CheckIfComplete runs on each poll while the state is NORMAL. Its first part can fail
 * or succeed the mission during the level. Its second part, guarded by MissionManager reporting
 * the main mission finished, judges the final values.
 */
using System;
using UnityEngine;

public class MissionPlayerStatus : Mission
{
	private MissionPlayerStatusType mType;

	private int mTargetAmount;

	/// <summary>
	/// True means the measured value must reach the target. False means it must stay at or under
	/// it.
	/// </summary>
	private bool mNeedLarger;

	/// <summary>
	/// When set, HP, precision and protected-item checks fail the mission as soon as the condition
	/// is broken. When clear, combo, distance, time and boss-damage checks may end the mission
	/// early instead.
	/// </summary>
	private bool mNeedAlways;

	private Vector3 mLastPosition;

	/// <summary>
	/// Copied from the player's running total on each poll. Only GetProgressPercentage reads it.
	/// </summary>
	private float mTotalMoveDistance;

	/// <summary>
	/// Time.time at LevelStart. TIME goals measure elapsed seconds from here.
	/// </summary>
	private float mStartTime;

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
				string statusTypeName = dataTable.GetString(row, 1);
				// An unknown name leaves NO_MISSION, which matches no branch in CheckIfComplete,
				// so the mission then stays NORMAL.
				this.mType = MissionPlayerStatusType.NO_MISSION;
				if (Enum.IsDefined(typeof(MissionPlayerStatusType), statusTypeName))
				{
					this.mType = (MissionPlayerStatusType)((int)Enum.Parse(typeof(MissionPlayerStatusType), statusTypeName, true));
				}
				else
				{
					UnityEngine.Debug.LogError("Invalid Player Status Type: " + statusTypeName);
				}
				this.mTargetAmount = dataTable.GetInt(row, 2);
				this.mNeedLarger = dataTable.GetBoolean(row, 3);
				this.mNeedAlways = dataTable.GetBoolean(row, 4);
				break;
			}
		}
	}

	public override void LevelStart()
	{
		base.LevelStart();
		this.mProcess = EMissionProcess.NORMAL;
		if (this.mType == MissionPlayerStatusType.MOVE_DISTANCE)
		{
			GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
			if (gameWorld != null)
			{
				Player localPlayer = gameWorld.GetLocalPlayer();
				if (localPlayer != null)
				{
					this.mLastPosition = localPlayer.GetTransform().position;
				}
			}
			// Reset so progress reads 0 until the first poll copies the player's total.
			this.mTotalMoveDistance = 0f;
		}
		else if (this.mType == MissionPlayerStatusType.TIME)
		{
			this.mStartTime = Time.time;
		}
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
					if (this.mType == MissionPlayerStatusType.MOVE_DISTANCE)
					{
						this.mTotalMoveDistance = localPlayer.GetTotalMoveDistance();
					}
					if (this.mNeedAlways)
					{
						if (this.mType == MissionPlayerStatusType.HP)
						{
							if (this.mNeedLarger)
							{
								// Target is a percent. Example: target 50 fails when Hp/MaxHp
								// drops below 0.5, such as 40/100 = 0.4.
								if ((float)localPlayer.Hp / (float)localPlayer.MaxHp < (float)this.mTargetAmount / 100f)
								{
									this.mProcess = EMissionProcess.FAIL;
								}
							}
						}
						else if (this.mType == MissionPlayerStatusType.PRECISION)
						{
							// Skipped until the first attack, which avoids dividing by zero. With
							// no attacks, precision is never judged.
							if (localPlayer.GetAttackCount() > 0)
							{
								if (this.mNeedLarger)
								{
									// Example: 30 hits from 40 attacks gives 75, so a target of 80
									// fails an at-least goal.
									if (localPlayer.GetHitEnemyCount() * 100f / (float)localPlayer.GetAttackCount() < (float)this.mTargetAmount)
									{
										this.mProcess = EMissionProcess.FAIL;
									}
								}
								else if (localPlayer.GetHitEnemyCount() * 100f / (float)localPlayer.GetAttackCount() > (float)this.mTargetAmount)
								{
									this.mProcess = EMissionProcess.FAIL;
								}
							}
						}
						else if (this.mType == MissionPlayerStatusType.PROTECTED_ITEM_HP && this.mNeedLarger && MissionManager.GetInstance().ProtectedItemHpPercentage < this.mTargetAmount)
						{
							this.mProcess = EMissionProcess.FAIL;
						}
					}
					else if (this.mType == MissionPlayerStatusType.COMBO)
					{
						// Reaching an at-least combo target succeeds at once, and passing an
						// at-most target fails at once. At-most success waits for the main
						// mission's end.
						if (this.mNeedLarger)
						{
							if (localPlayer.GetMaxCombo() >= this.mTargetAmount)
							{
								this.mProcess = EMissionProcess.SUCCESS;
							}
						}
						else if (localPlayer.GetMaxCombo() > this.mTargetAmount)
						{
							this.mProcess = EMissionProcess.FAIL;
						}
					}
					else if (this.mType == MissionPlayerStatusType.MOVE_DISTANCE)
					{
						if (this.mNeedLarger)
						{
							if (localPlayer.GetTotalMoveDistance() >= (float)this.mTargetAmount)
							{
								this.mProcess = EMissionProcess.SUCCESS;
							}
						}
						else if (localPlayer.GetTotalMoveDistance() > (float)this.mTargetAmount)
						{
							this.mProcess = EMissionProcess.FAIL;
						}
					}
					else if (this.mType == MissionPlayerStatusType.TIME)
					{
						// An at-most time goal fails once elapsed seconds pass the target.
						// At-least time is judged only at the main mission's end.
						if (!this.mNeedLarger && Time.time - this.mStartTime > (float)this.mTargetAmount)
						{
							this.mProcess = EMissionProcess.FAIL;
						}
					}
					else if (this.mType == MissionPlayerStatusType.DAMAGE_TO_BOSS && this.mNeedLarger && MissionManager.GetInstance().DamageToSpecialEnemy >= this.mTargetAmount)
					{
						this.mProcess = EMissionProcess.SUCCESS;
					}
					// Checked on the same poll after the tests above. Where a failure test exists,
					// the matching success test here is its complement, so one poll cannot meet
					// both.
					if (MissionManager.GetInstance().MainMissionFinished)
					{
						if (this.mType == MissionPlayerStatusType.HP)
						{
							if (this.mNeedLarger)
							{
								// Example: target 30 with 45/100 HP gives 0.45 >= 0.3, so the
								// mission succeeds.
								if ((float)localPlayer.Hp / (float)localPlayer.MaxHp >= (float)this.mTargetAmount / 100f)
								{
									this.mProcess = EMissionProcess.SUCCESS;
								}
							}
							else if ((float)localPlayer.Hp / (float)localPlayer.MaxHp <= (float)this.mTargetAmount / 100f)
							{
								this.mProcess = EMissionProcess.SUCCESS;
							}
						}
						else if (this.mType == MissionPlayerStatusType.COMBO)
						{
							if (!this.mNeedLarger && localPlayer.GetMaxCombo() <= this.mTargetAmount)
							{
								this.mProcess = EMissionProcess.SUCCESS;
							}
						}
						else if (this.mType == MissionPlayerStatusType.MOVE_DISTANCE && !this.mNeedLarger && localPlayer.GetTotalMoveDistance() <= (float)this.mTargetAmount)
						{
							this.mProcess = EMissionProcess.SUCCESS;
						}
						// This is a plain if rather than else-if, but mType holds one value, so
						// only one of these blocks applies.
						if (this.mType == MissionPlayerStatusType.PRECISION)
						{
							if (localPlayer.GetAttackCount() > 0)
							{
								if (this.mNeedLarger)
								{
									if (localPlayer.GetHitEnemyCount() * 100f / (float)localPlayer.GetAttackCount() >= (float)this.mTargetAmount)
									{
										this.mProcess = EMissionProcess.SUCCESS;
									}
								}
								else if (localPlayer.GetHitEnemyCount() * 100f / (float)localPlayer.GetAttackCount() <= (float)this.mTargetAmount)
								{
									this.mProcess = EMissionProcess.SUCCESS;
								}
							}
						}
						else if (this.mType == MissionPlayerStatusType.TIME)
						{
							if (this.mNeedLarger)
							{
								if (Time.time - this.mStartTime >= (float)this.mTargetAmount)
								{
									this.mProcess = EMissionProcess.SUCCESS;
								}
							}
							else if (Time.time - this.mStartTime <= (float)this.mTargetAmount)
							{
								this.mProcess = EMissionProcess.SUCCESS;
							}
						}
						if (this.mType == MissionPlayerStatusType.PROTECTED_ITEM_HP)
						{
							if (this.mNeedLarger)
							{
								if (MissionManager.GetInstance().ProtectedItemHpPercentage >= this.mTargetAmount)
								{
									this.mProcess = EMissionProcess.SUCCESS;
								}
							}
						}
					}
				}
			}
		}
		return this.mProcess;
	}

	public override float GetProgressPercentage()
	{
		if (this.mType == MissionPlayerStatusType.MOVE_DISTANCE)
		{
			// Uses the value cached by the last CheckIfComplete poll. Every type other than these
			// two reports 0.
			return this.mTotalMoveDistance / (float)this.mTargetAmount;
		}
		if (this.mType == MissionPlayerStatusType.DAMAGE_TO_BOSS)
		{
			return (float)MissionManager.GetInstance().DamageToSpecialEnemy / (float)this.mTargetAmount;
		}
		return 0f;
	}
}
