/*
 * Spawns queued event enemies around the local player, one at a time. SpawnEventEnemy expands a
 * SpawnConfig into one queue item per enemy, each tagged with its round index. Update pops the
 * front item once spawning is allowed, the spawn interval has passed and the world holds fewer
 * than MaxEnemyCount enemies, then places that enemy at a random bearing from the player. When the
 * next queued item belongs to another round, spawning pauses for the finished round's
 * intermission.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySpawnScript : MonoBehaviour
{
	/// <summary>
	/// Awake sets this and OnDestroy clears it only if it still points here, so a newer instance's
	/// registration survives.
	/// </summary>
	public static EnemySpawnScript Instance;

	public SpawnParam SpawnParameters = new SpawnParam();

	protected List<EnemySpawnItem> mEventQueue = new List<EnemySpawnItem>();
	protected float mLastSpawnTime;
	protected float mNextRoundTime;
	/// <summary>
	/// Increments after each spawn; being a short, it continues at -32768 after 32767.
	/// </summary>
	protected short mSpawnID;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void ClearEventEnemy()
	{
		mEventQueue.Clear();
	}

	public void SpawnEventEnemy(SpawnConfig spawnConfig)
	{
		if (spawnConfig == null || spawnConfig.Rounds == null)
		{
			return;
		}
		for (int i = 0; i < spawnConfig.Rounds.Count; i++)
		{
			Round round = spawnConfig.Rounds[i];
			if (round.EnemyInfos == null)
			{
				continue;
			}
			foreach (EnemySpawnInfo info in round.EnemyInfos)
			{
				// Items keep config order, e.g. Count 3 of one type and 2 of another give five
				// consecutive items with the same Round.
				for (int n = 0; n < info.Count; n++)
				{
					EnemySpawnItem item = new EnemySpawnItem();
					item.EType = info.EType;
					item.From = info.From;
					item.Round = i;
					item.intermission = round.intermission;
					item.EliteProbability = info.EliteProbability;
					mEventQueue.Add(item);
				}
			}
		}
	}

	void Update()
	{
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		if (world == null || mEventQueue.Count == 0 || !GameWorld.sCanSpawnEnemy || Time.time < mNextRoundTime)
		{
			return;
		}
		if (Time.time - mLastSpawnTime < SpawnParameters.SpawnInterval || world.GetEnemies().Count >= SpawnParameters.MaxEnemyCount)
		{
			return;
		}
		LocalPlayer player = world.GetLocalPlayer();
		if (player == null || player.GetTransform() == null)
		{
			return;
		}
		EnemySpawnItem item = mEventQueue[0];
		mEventQueue.RemoveAt(0);
		float angle = Random.Range(0.0f, 360.0f);
		// NEAR1 and NEAR2 use their own radii; every other From value uses MoveSpawnDistance.
		float distance = item.From == SpawnFromType.NEAR1 ? SpawnParameters.ActionSpawnRadiusNear1
			: item.From == SpawnFromType.NEAR2 ? SpawnParameters.ActionSpawnRadiusNear2 : SpawnParameters.MoveSpawnDistance;
		Vector3 position = player.GetPosition() + Quaternion.Euler(0, angle, 0) * Vector3.forward * distance;
		// The int overload excludes 100, so EliteProbability 25 matches 25 of the 100 rolls, and
		// 100 or more makes every spawn elite.
		bool elite = Random.Range(0, 100) < item.EliteProbability;
		world.SpawnEnemy(item.EType, mSpawnID++, position, elite, false, 1, world.DifficultyLevel);
		mLastSpawnTime = Time.time;
		// The pause starts only at a round boundary, so enemies within one round are paced by
		// SpawnInterval alone.
		if (mEventQueue.Count > 0 && mEventQueue[0].Round != item.Round)
		{
			mNextRoundTime = Time.time + item.intermission;
		}
	}
}
